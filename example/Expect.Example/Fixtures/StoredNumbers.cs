using Expect.Core;
using Expect.Core.Fixtures;

namespace Expect.Example.Fixtures
{
    /// <summary>
    /// An object feed fixture: each row's Number goes into the calculator's memory.
    /// </summary>
    public class StoredNumbers : ObjectFeedFixture
    {
        public int Number;

        public override bool? Feed(FixtureRow row)
        {
            ((Calculator)Context["Calculator"]).Memory = Number;
            return true;
        }
    }
}
