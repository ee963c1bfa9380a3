using Expect.Core.Helpers;
using Expect.Core.Interfaces;

namespace Expect.Core.Fixtures
{
    /// <summary>
    /// A table whose first row is a header naming fields or properties of the fixture. Each
    /// later row sets them, then is handed to Feed, whose result is the row's.
    /// </summary>
    public abstract class ObjectFeedFixture : AbstractFixture, ITableFixtureFormat
    {
        public override bool? RunRow()
        {
            var header = Fixture.Rows[0];
            if (Row == header)
                return null;

            return ResolutionHelpers.RunRowMethod(Row, "Feed", GetType().FullName, 1, () =>
            {
                var inputs = TableFixtureHelpers.SetInputs(Context, this, header, Row);
                return inputs == true ? Feed(Row) : inputs;
            });
        }

        /// <summary>
        /// Takes the row whose values are set on the fixture.
        /// </summary>
        public virtual bool? Feed(FixtureRow row)
        {
            return true;
        }
    }
}
