/*
 * Fills a generated object feed fixture class. The header row's members come from the column
 * fixture's helper, which adds nothing when the fixture has under two rows. Then a public Feed
 * method is added, returning bool? and taking the FixtureRow.
 */
using EnvDTE;
using EnvDTE80;
using Expect.Core;
using Expect.Core.Fixtures;

namespace Expect.VisualStudio.Extensions.Commands.Handlers
{
    /// <summary>
    /// Creates an object feed fixture class, with the fields its header names and a Feed method.
    /// </summary>
    class CreateObjectFeedFixtureClass : CreateFixtureClass
    {
        public CreateObjectFeedFixtureClass(IExpectPackage pkg) : base(pkg, CommandIDs.cmdidCreateObjectFeedFixtureClass) { }

        public override string DisplayText { get { return "Fixture class => create object feed fixture class"; } }

        protected override System.Type GetClassType()
        {
            return typeof(ObjectFeedFixture);
        }

        protected override void ProcessClass(SelectionResolution resolution, CodeClass generatedclass)
        {
            CreateColumnFixtureClass.AddHeaderMembers(resolution, generatedclass);
            // The bool? return and single FixtureRow parameter match the Feed that StoredNumbers
            // overrides. Without the override kind set below, the generated Feed would not
            // override the base one.
            CodeFunction2 feed = (CodeFunction2)generatedclass.AddFunction("Feed", vsCMFunction.vsCMFunctionFunction, "bool?", -1, vsCMAccess.vsCMAccessPublic, System.Reflection.Missing.Value);
            // The full type name lets the parameter type resolve whatever usings the generated
            // file has.
            feed.AddParameter("row", typeof(FixtureRow).FullName, 0);
            feed.OverrideKind = vsCMOverrideKind.vsCMOverrideKindOverride;
        }
    }
}
