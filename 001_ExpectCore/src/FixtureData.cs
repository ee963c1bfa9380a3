using System.Collections.Generic;

namespace Expect.Core
{
    /// <summary>
    /// The rows of a table, handed to a method as its last parameter.
    /// </summary>
    public class FixtureData : List<RowData>
    {
    }
}
