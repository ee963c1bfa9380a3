using System.Linq;
using EnvDTE;
using Expect.Core;
using Expect.Core.Fixtures;

namespace Expect.VisualStudio.Extensions.Commands.Handlers
{
    /// <summary>
    /// Creates an actor fixture class, with a method for each row after the first.
    /// </summary>
    class CreateActorFixtureClass : CreateFixtureClass
    {
        public CreateActorFixtureClass(IExpectPackage pkg) : base(pkg, CommandIDs.cmdidCreateActorFixtureClass) { }

        public override string DisplayText { get { return "Fixture class => create actor fixture class"; } }

        protected override System.Type GetClassType()
        {
            return typeof(ActorFixture);
        }

        /// <summary>
        /// The rows run as calls on the fixture, so they become its methods rather than a RunRow.
        /// </summary>
        protected override void ProcessClass(SelectionResolution resolution, CodeClass generatedclass)
        {
            foreach (FixtureRow row in resolution.Fixture.Rows.Skip(1))
            {
                CreateContainerMethod.GetFixtureMethod(resolution, row, generatedclass);
            }
        }
    }
}
