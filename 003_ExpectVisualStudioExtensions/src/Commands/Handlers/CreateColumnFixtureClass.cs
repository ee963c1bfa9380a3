using System.Linq;
using EnvDTE;
using Expect.Core.Fixtures;

namespace Expect.VisualStudio.Extensions.Commands.Handlers
{
    /// <summary>
    /// Creates a column fixture class, with the members its header names.
    /// </summary>
    class CreateColumnFixtureClass : CreateFixtureClass
    {
        public CreateColumnFixtureClass(IExpectPackage pkg) : base(pkg, CommandIDs.cmdidCreateColumnFixtureClass) { }

        public override string DisplayText { get { return "Fixture class => create column fixture class"; } }

        protected override System.Type GetClassType()
        {
            return typeof(ColumnFixture);
        }

        /// <summary>
        /// The base class runs the rows, so no RunRow is added.
        /// </summary>
        protected override void ProcessClass(SelectionResolution resolution, CodeClass generatedclass)
        {
            AddHeaderMembers(resolution, generatedclass);
        }

        /// <summary>
        /// A public string field for each header cell (the fixture's second row), or a method for a
        /// cell ending in '?'.
        /// </summary>
        public static void AddHeaderMembers(SelectionResolution resolution, CodeClass generatedclass)
        {
            if (resolution.Fixture.Rows.Count < 2)
                return;

            foreach (string column in resolution.Fixture.Rows[1].Cells.Select(c => c.Text))
            {
                string name = resolution.NameProvider.ElementName(column);
                if (column.EndsWith("?"))
                    generatedclass.AddFunction(name, vsCMFunction.vsCMFunctionFunction, vsCMTypeRef.vsCMTypeRefString, -1, vsCMAccess.vsCMAccessPublic, System.Reflection.Missing.Value);
                else
                    generatedclass.AddVariable(name, vsCMTypeRef.vsCMTypeRefString, -1, vsCMAccess.vsCMAccessPublic, System.Reflection.Missing.Value);
            }
        }
    }
}
