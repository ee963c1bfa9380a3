using System;
using Expect.WatiN;

namespace Expect.Example.Fixtures
{
    /// <summary>
    /// A page fixture: its rows run as calls on the page, in the context's browser.
    /// </summary>
    public class ShopPage : ExpectPage
    {
        public ShopPage SearchFor(string text)
        {
            Browser.GoToNoWait(Browser.Url + "search?q=" + text);
            return this;
        }

        public void TheAddressIs(string url)
        {
            if (Browser.Url != url)
                throw new InvalidOperationException("The browser is at " + Browser.Url);
        }
    }
}
