/*
 * Runs each row as fluent method calls on the fixture instance itself, which is passed to the
 * helpers as the owner object.
 */
using Expect.Core.Errors;
using Expect.Core.Helpers;
using Expect.Core.Interfaces;
#pragma warning disable 0649
namespace Expect.Core.Fixtures
{
    public class ActorFixture : AbstractFixture, IActorFixtureFormat
    {
        public override bool? RunRow()
        {
            return ResolveFixtureAsFluentHelpers.RunAsFluentFixture(Context, Fixture, Row, this);
        }
    }
}
