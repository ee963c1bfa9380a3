using System.Linq;
using Expect.Core;

namespace Expect.VisualStudio.Extensions
{
    static class FixturesHelpers
    {
        /// <summary>
        /// The FixtureHint text of a row: its cells separated by '|', escaped for a C# string literal.
        /// </summary>
        public static string ToHint(FixtureRow row)
        {
            return string.Join("|", row.Cells.Select(c => c.Text)).Replace("\\", "\\\\").Replace("\"", "\\\"");
        }
    }
}
