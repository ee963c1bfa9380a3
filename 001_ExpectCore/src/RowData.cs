using System.Collections.Generic;

namespace Expect.Core
{
    /// <summary>
    /// One data row of a table: cell text by column header.
    /// </summary>
    public class RowData : Dictionary<string, string>
    {
    }
}
