namespace Expect.Core.Interfaces
{
    /// <summary>
    /// Marks fixtures whose rows are calls on the fixture itself.
    /// </summary>
    public interface IActorFixtureFormat : IFixtureImplementation
    {
    }
}
