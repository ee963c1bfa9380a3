// Stand-in for WatiN.Core's Internet Explorer browser: it keeps what was asked of it.
namespace WatiN.Core
{
    public class IE : Browser
    {
        public IE(bool createInNewProcess)
        {
            CreatedInNewProcess = createInNewProcess;
        }

        public bool CreatedInNewProcess { get; private set; }

        public bool AutoClose { get; set; }

        public bool CookiesCleared { get; private set; }

        public bool CacheCleared { get; private set; }

        public void ClearCookies()
        {
            CookiesCleared = true;
        }

        public void ClearCache()
        {
            CacheCleared = true;
        }
    }
}
