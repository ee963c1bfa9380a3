using System.IO;
using System.Linq;
using Expect.Core;
using Expect.Core.IO;

namespace Expect.VisualStudio.Extensions
{
    /// <summary>
    /// What the selected line of a .expect file is: a comment, a specification keyword, or a row
    /// of a fixture, and what that fixture resolves to among the project's classes.
    /// </summary>
    public class SelectionResolution
    {
        public SelectionResolution(IExpectPackage package, ExpectItemResolution context)
        {
            ExpectPackage = package;
            Context = context;
        }

        public IExpectPackage ExpectPackage { get; private set; }

        public ExpectItemResolution Context { get; private set; }

        public CurrentTextSelection Selection { get; set; }

        public INameProvider NameProvider
        {
            get { return Context.NameProvider; }
        }

        public SpecificationDefinition Specification { get; private set; }

        public FixtureDefinition Fixture { get; private set; }

        public FixtureRow ClickedRow { get; private set; }

        /// <summary>
        /// The fixture class that the fixture resolves to.
        /// </summary>
        public ClassMap FixtureMap { get; private set; }

        /// <summary>
        /// The class of the fixture's specification.
        /// </summary>
        public ClassMap SpecItem { get; private set; }

        public FixtureResolutionKind FixtureResKind { get; private set; }

        public bool IsFixture
        {
            get { return Fixture != null; }
        }

        public bool IsResolvedFixture
        {
            get
            {
                return FixtureResKind == FixtureResolutionKind.Class || FixtureResKind == FixtureResolutionKind.Method
                    || FixtureResKind == FixtureResolutionKind.MethodWithFixtureData;
            }
        }

        public bool IsSpecification { get; private set; }

        public bool IsComment { get; private set; }

        /// <summary>
        /// Parses the whole text of the selection's document and finds the fixture at the
        /// selected line (StartLine counts from 0, the parsed rows from 1).
        /// </summary>
        public void Resolve()
        {
            var line = (Selection.Text ?? string.Empty).Trim();
            IsComment = line.StartsWith("#");
            IsSpecification = NameProvider.IsAKeywordFor("specification", line);

            var parsed = new TextSpecificationReader().ReadSpecification(Path.GetFileNameWithoutExtension(Context.FileName), Selection.FullText ?? string.Empty);
            var lineNumber = Selection.StartLine + 1;
            Fixture = parsed.Specification.GetFixtureAtLine(line, lineNumber);
            if (Fixture == null)
            {
                FixtureResKind = FixtureResolutionKind.None;
                return;
            }

            Specification = Fixture.Parent;
            ClickedRow = Fixture.GetRowAtLine(lineNumber);
            var specificationName = NameProvider.ElementName(Specification.Name);
            SpecItem = Context.Classes.FirstOrDefault(c => c.IsSpecification && c.IsNamed(specificationName));
            FixtureResKind = ResolveFixture();
        }

        /// <summary>
        /// The first row names a description, a fixture class, or a method of the specification
        /// class or the container, which takes the table under it when the rows form one.
        /// </summary>
        private FixtureResolutionKind ResolveFixture()
        {
            var name = NameProvider.ElementName(Fixture.Rows[0].NamesForFluent().ToArray());
            if (Fixture.HasClass || name == "Description")
                return FixtureResolutionKind.Description;

            FixtureMap = Context.Classes.FirstOrDefault(c => c.IsFixture && c.IsNamed(name));
            if (FixtureMap != null)
                return FixtureResolutionKind.Class;

            if ((SpecItem != null && SpecItem.HasMethodNamed(name)) || (Context.Container != null && Context.Container.HasMethodNamed(name)))
            {
                return Fixture.Rows.Count > 2 && Fixture.RowsHaveSameNumberOfCells(1)
                    ? FixtureResolutionKind.MethodWithFixtureData
                    : FixtureResolutionKind.Method;
            }
            return FixtureResolutionKind.Unknown;
        }
    }
}
