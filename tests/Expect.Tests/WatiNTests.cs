/*
 * Tests of the WatiN integration. A container derived from WatiNSpecificationContainer opens a
 * browser in BeforeInit, exposes it through Context.Browser(), and disposes of it in
 * AfterTeardown. InitializeContext is called before BeforeInit, and BeforeInit before any page
 * fixture runs, because the page is bound to the browser held in the context.
 */
using Expect.Core;
using Expect.WatiN;
using WatiN.Core;
using Xunit;
using static Expect.Tests.SpecificationRunner;

namespace Expect.Tests
{
    public class ShopContainer : WatiNSpecificationContainer
    {
    }

    /// <summary>
    /// Browser is supplied by ExpectPage, and the tests expect it to be the context's browser;
    /// SearchFor adds a query to the current address.
    /// </summary>
    public class SearchPage : ExpectPage
    {
        public SearchPage SearchFor(string text)
        {
            Browser.GoToNoWait(Browser.Url + "search?q=" + text);
            return this;
        }
    }

    public class WatiNTests
    {
        [Fact]
        public void The_container_opens_the_configured_browser_and_disposes_of_it()
        {
            var container = new ShopContainer();
            container.InitializeContext();
            container.BeforeInit();
            // The default configuration is expected to open IE at the configured start address,
            // with cookies and cache cleared and AutoClose set.
            var browser = (IE)container.Context.Browser();
            Assert.Equal("http://localhost/shop/", browser.Url);
            Assert.True(browser.CookiesCleared && browser.CacheCleared && browser.AutoClose);

            container.AfterTeardown();
            Assert.True(browser.IsDisposed);
            Assert.Null(container.Context.Browser());

            // The browser name in the section picks the browser type that is created.
            Assert.IsType<FireFox>(container.GetBrowser(new ExpectWatiNSection { Browser = "FireFox" }));
        }

        [Fact]
        public void A_page_fixture_is_bound_to_the_browser_and_its_rows_run_on_it()
        {
            var container = new ShopContainer();
            container.InitializeContext();
            container.BeforeInit();
            var spec = new SpecificationDefinition();
            // "Search page" resolves to SearchPage, and the row "Search for pens" calls
            // SearchFor("pens") on that page.
            Fill(container, spec, "Searching", Fixture(Row("Search page"), Row("Search for", "pens")));
            spec.CalculateResult();

            Assert.True(spec.Status.Success);
            var page = (SearchPage)spec.Fixtures[0].Implementation;
            Assert.Same(container.Context.Browser(), page.Browser);
            Assert.Equal("http://localhost/shop/search?q=pens", page.Browser.Url);
        }
    }
}
