using System;
using Expect.Core;
using Expect.Core.Interfaces;
using WatiN.Core;

namespace Expect.WatiN
{
    /// <summary>
    /// <see cref="ISpecificationContainer"/> for running acceptance tests using WatiN
    /// against any html
    /// </summary>
    public class WatiNSpecificationContainer : AbstractSpecificationContainer
    {
        /// <summary>
        /// Gets the browser configured to run (IE or Firefox)
        /// </summary>
        /// <param name="configuration">The section to get browser configuration from</param>
        /// <returns>The instance of <see cref="Browser"/></returns>
        public virtual Browser GetBrowser(ExpectWatiNSection configuration)
        {
            // Only "firefox", in any letter case, selects Firefox. A missing browser attribute
            // makes ToLower throw NullReferenceException.
            if (configuration.Browser.ToLower() == "firefox")
                 return new FireFox();

            // Every other value falls back to IE, created in a new process.
            return new IE(true);
        }

        public override void BeforeInit()
        {
            base.BeforeInit();
            ExpectWatiNSection config = ExpectWatiNSection.Current;

            Browser browser = GetBrowser(config);

            // Cookie, cache and auto-close options apply only to IE and are ignored for Firefox.
            if (browser is IE)
            {
                if (config.ClearCookies)
                    (browser as IE).ClearCookies();
                if (config.ClearCache)
                    (browser as IE).ClearCache();
                if (config.AutoClose)
                    (browser as IE).AutoClose = true;
            }

            // The start address is opened without waiting for the page to load, so the first step
            // may begin while it is still loading.
            if (!String.IsNullOrEmpty(config.RootUrl))
            {
                browser.GoToNoWait(config.RootUrl);
            }

            // Stored last, so fixtures only ever see a browser that has already been configured.
            Context.SetBrowser(browser);
        }
        public override void AfterTeardown()
        {
            base.AfterTeardown();
            // Throws if no browser was stored, for example when BeforeInit failed before reaching
            // SetBrowser.
            Context.Browser().Dispose();
            // Cleared so a later run cannot reach the disposed browser.
            Context.SetBrowser(null);
        }
    }
}
