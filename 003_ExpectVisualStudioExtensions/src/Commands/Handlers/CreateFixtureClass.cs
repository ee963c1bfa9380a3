/*
 * Creates a new C# fixture class in the project from the first row of the fixture resolved in an
 * .expect selection. ExecuteCommand calls GenerateFixtureClass with the base type from
 * GetClassType, lets ProcessClass add members, and then opens the new file. GenerateFixtureClass
 * takes the class name and constructor arguments from the first row and makes sure a fixtures
 * folder exists. It stops with a message if the full class name or the target file already exists,
 * and otherwise writes the namespace, using directives, class, hint attribute and constructor.
 * Subclasses customise the result through the virtual GetClassType, ProcessClass and
 * GenerateConstructor.
 */
using System.Collections.Generic;
using System.Linq;
using Expect.Core;
using Expect.Core.BaseClasses;
using Expect.Core.Config;
using Expect.VisualStudio.Extensions.Services;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell.Interop;
using System.Reflection;
using System.IO;


namespace Expect.VisualStudio.Extensions.Commands.Handlers
{
    class CreateFixtureClass : UnresolvedFixtureCommand
    {
        /// <summary>
        /// The first constructor passes a fixed command id to the base class; the second lets
        /// subclasses supply their own id.
        /// </summary>
        public CreateFixtureClass(IExpectPackage pkg):base(pkg, 515) {}

        public CreateFixtureClass(IExpectPackage pkg, int id) : base(pkg, id){}
        public override string DisplayText { get { return "Fixture class => create fixture class"; } }



        /// <summary>
        /// Only affects the bases array that GenerateFixtureClass passes to AddClass.
        /// </summary>
        protected virtual System.Type GetClassType()
        {
            return typeof(AbstractFixture);
        }


        public override void ExecuteCommand(SelectionResolution resolution)
        {
            IExpectVSService srv = (IExpectVSService)base.GetVSService(typeof(SExpectVSService));
            DTE2 dte = (DTE2)GetVSService(typeof(SDTE));

            var nclass = GenerateFixtureClass(resolution, dte, this.GetClassType());
            // A null result means GenerateFixtureClass has already shown a message about a name
            // clash or an existing file, so nothing more runs.
            if (nclass == null)
                return;
            ProcessClass(resolution, nclass);
            // The file is opened after ProcessClass, so the editor already shows the members it
            // added.
            nclass.ProjectItem.Open(EnvDTE.Constants.vsViewKindPrimary).Activate();
        }

        protected virtual void ProcessClass(SelectionResolution resolution, CodeClass generatedclass)
        {
            // Position -1 appends the public RunRow method, returning bool?, at the end of the
            // class; the next line marks it as an override.
            CodeFunction2 func = (CodeFunction2)generatedclass.AddFunction("RunRow", EnvDTE.vsCMFunction.vsCMFunctionFunction, "bool?", -1, vsCMAccess.vsCMAccessPublic, System.Reflection.Missing.Value);
            func.OverrideKind = EnvDTE80.vsCMOverrideKind.vsCMOverrideKindOverride;
        }
        public EnvDTE.CodeClass GenerateFixtureClass(SelectionResolution resolution, DTE2 dte, System.Type baseType)
        {
            // Everything is derived from Rows[0], so the fixture must have at least one row.
            string fixtureClassName = resolution.NameProvider.ElementName(resolution.Fixture.Rows[0].NamesForFluent().ToArray());
            string[] fixtureClassArgs = resolution.Fixture.Rows[0].ArgsForFluent().ToArray();

            string rootNamespace = resolution.Context.Item.ContainingProject.Properties.Item("RootNamespace").Value.ToString();
            string rootdir = Path.GetDirectoryName(resolution.Context.Item.ContainingProject.FileName);
            // The path is the project directory, then fixtures, then the class name with .cs; for
            // example, class AddNumbers in a project under C:\p gives C:\p\fixtures\AddNumbers.cs.
            string filename = Path.Combine(Path.Combine(rootdir, "fixtures"), fixtureClassName + ".cs");

            Project proj = resolution.Context.Item.ContainingProject;

            if (!SolutionHelpers.HasFolder(proj.ProjectItems, "fixtures"))
            {
                proj.ProjectItems.AddFolder("Fixtures", "{6BB5F8EF-4483-11D3-8BCF-00C04F8EC28C}");
            }
            // For example, a root namespace of MyTests becomes MyTests.Fixtures, and this
            // namespace is the one used in the duplicate check.
            rootNamespace = rootNamespace + ".Fixtures";

            string fullname = rootNamespace + "." + fixtureClassName;
            Dictionary<string, List<ProjectItem>> existing = new Dictionary<string, List<ProjectItem>>();
            // existing collects project items that match the full name; any entry at all aborts
            // creation.
            SolutionHelpers.GetProjectItemForClassName(resolution.Context.Item.ContainingProject, existing, new string[] { fullname });

            if (existing.Count > 0)
            {
                ShowMessage("Enable to create the fixture class " + fullname + " because a class with this full name already exists");
                return null;
            }

            // A second guard: the class name may be free while the file path is already taken.
            if (File.Exists(filename))
            {
                ShowMessage("A file with path " + filename + " already exists");
                return null;
            }

            CodeModel cm = resolution.Context.Item.ContainingProject.CodeModel;
            // Adding the namespace with a file name creates that file in the project; -1 appends.
            CodeNamespace ns = cm.AddNamespace(rootNamespace, filename, -1);

            // The directives are inserted at the namespace's start point, so they land above the
            // namespace declaration, in the order inserted.
            EditPoint point = ns.GetStartPoint(EnvDTE.vsCMPart.vsCMPartWholeWithAttributes).CreateEditPoint();
            point.Insert("using System;\r\n");
            point.Insert("using Expect.Core;\r\n");

            // The base class is given by its full name, and no interfaces are added.
            object[] bases = new object[] { baseType.FullName };
            object[] impl = new object[] { };
            CodeClass clazz = ns.AddClass(fixtureClassName, -1, bases, impl, vsCMAccess.vsCMAccessPublic);

            // The attribute name drops its Attribute suffix, and its single argument is the row
            // hint wrapped in quotes as a string literal.
            clazz.AddAttribute(typeof(FixtureHintAttribute).Name.Replace("Attribute", ""),
                "\"" + FixturesHelpers.ToHint(resolution.Fixture.Rows[0]) + "\"",
                -1);

            this.GenerateConstructor(resolution, fixtureClassName, clazz, fixtureClassArgs);

            return clazz;

        }

        protected virtual void GenerateConstructor(SelectionResolution resolution, string fixtureClassName, CodeClass generatedClass, string[] fixtureClassArgs)
        {
            // A constructor is generated only when the first row has arguments.
            if (fixtureClassArgs.Length > 0)
            {
                CodeFunction2 constructor = (CodeFunction2)generatedClass.AddFunction(fixtureClassName, vsCMFunction.vsCMFunctionConstructor,
                                                                              null, -1, vsCMAccess.vsCMAccessPublic, System.Reflection.Missing.Value);
                foreach (string s in fixtureClassArgs)
                {
                    // Passing Parameters.Count as the position appends each string parameter in
                    // argument order, named param_for_ followed by the element name.
                    constructor.AddParameter("param_for_" + resolution.NameProvider.ElementName(s), "string", constructor.Parameters.Count);
                }

            }
        }
    }
}
