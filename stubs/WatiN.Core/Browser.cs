// Stand-in for WatiN.Core's Browser: no browser is driven here. It keeps what was asked of it
// and renders nothing.
using System;

namespace WatiN.Core
{
    public abstract class Browser : IDisposable
    {
        /// <summary>
        /// The address the browser was last sent to.
        /// </summary>
        public string Url { get; private set; }

        public bool IsDisposed { get; private set; }

        public void GoToNoWait(string url)
        {
            Url = url;
        }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }
}
