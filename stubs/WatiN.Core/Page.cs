// Stand-in for WatiN.Core's Page: a page bound to a browser, with no contents to map.
namespace WatiN.Core
{
    public class Page
    {
        /// <summary>
        /// The browser the page's contents were initialized with.
        /// </summary>
        public Browser Browser { get; private set; }

        public void InitializeContents(Browser browser)
        {
            Browser = browser;
        }
    }
}
