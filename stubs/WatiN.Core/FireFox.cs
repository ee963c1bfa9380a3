// Stand-in for WatiN.Core's Firefox browser: it keeps what was asked of it.
namespace WatiN.Core
{
    public class FireFox : Browser
    {
    }
}
