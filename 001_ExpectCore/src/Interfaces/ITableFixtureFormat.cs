namespace Expect.Core.Interfaces
{
    /// <summary>
    /// Marks fixtures whose rows form a table under a header row.
    /// </summary>
    public interface ITableFixtureFormat : IFixtureImplementation
    {
    }
}
