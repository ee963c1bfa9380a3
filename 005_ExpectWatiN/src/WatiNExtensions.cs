using Expect.Core.Interfaces;
using WatiN.Core;

namespace Expect.WatiN
{
    /// <summary>
    /// Extensions for easy interaction with a <see cref="IExecutionContext"/> and WatiN
    /// </summary>
    public static class WatiNExtensions
    {
        /// <summary>
        /// Gets the <see cref="Browser"/> from the specified <see cref="IExecutionContext"/> using the key "Browser"
        /// </summary>
        /// <param name="context">The <see cref="IExecutionContext"/> containing the <see cref="Browser"/></param>
        /// <returns>The <see cref="Browser"/> instance in the <see cref="IExecutionContext"/></returns>
        public static Browser Browser(this IExecutionContext context)
        {
            // The cast throws InvalidCastException if something other than a Browser is stored
            // under this key. The key is shared with SetBrowser, so both must change together.
            return (Browser)context.Data["Browser"];
        }

        /// <summary>
        /// Sets the browser into the <see cref="IExecutionContext"/> using the key "Browser"
        /// </summary>
        /// <param name="context">The <see cref="IExecutionContext"/></param>
        /// <param name="browser">The <see cref="Browser"/> instance to store in the <see cref="IExecutionContext"/></param>
        public static void SetBrowser(this IExecutionContext context, Browser browser)
        {
            // Storing null is allowed and is how teardown clears the shared browser, so Browser()
            // returns null afterwards.
            context.Data["Browser"] = browser;
        }
    }
}
