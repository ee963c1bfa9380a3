using System.Runtime.InteropServices;

namespace Expect.VisualStudio.Extensions
{
    /// <summary>
    /// The type under which the package registers the IExpectVSService service.
    /// </summary>
    [Guid("5C5B0E2B-3F4A-4C55-9D5E-0C8E4B8F2A61")]
    public interface SExpectVSService
    {
    }
}
