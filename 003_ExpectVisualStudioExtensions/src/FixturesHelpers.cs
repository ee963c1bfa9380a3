using System.Linq;
using Expect.Core;

namespace Expect.VisualStudio.Extensions
{
    static class FixturesHelpers
    {
        /// <summary>
        /// The FixtureHint text of a row: its cells separated by '|'.
        /// </summary>
        public static string ToHint(FixtureRow row)
        {
            return string.Join("|", row.Cells.Select(c => c.Text));
        }
    }
}
