/*
 * Context-menu command that adds a method to an actor fixture class for the fixture row the user
 * clicked, then jumps to it. ShowCommand decides visibility by checking the base rules, an actor
 * fixture map, a clicked row and that the class does not already have a matching method.
 * ExecuteCommand relies on those checks having passed, builds the method through
 * CreateContainerMethod.GetFixtureMethod, opens the class file and places the cursor at the method
 * body.
 */
using System.ComponentModel.Design;
using System.Linq;
using EnvDTE;
using EnvDTE80;
using Expect.Core;
using Expect.VisualStudio.Extensions.Services;
using Microsoft.VisualStudio.Shell.Interop;

namespace Expect.VisualStudio.Extensions.Commands.Handlers
{
    /// <summary>
    /// Command id 520 is passed to the base class along with the package.
    /// </summary>
    class CreateActorFixtureMethod: ResolvedFixtureCommand
    {
        /// <summary>
        /// Initalizes a new instance of the <see cref="CreateActorFixtureMethod"/> class.
        /// Adds our command handlers for menu (commands must exist in the command table file)
        /// </summary>
        /// <param name="pkg">Owner package, not null.</param>
        public CreateActorFixtureMethod(IExpectPackage pkg)
            : base(pkg, 520)
        {
        }

        public override string DisplayText
        {
            get { return "Fixture class => create actor fixture"; }
        }

        public override bool ShowCommand(SelectionResolution resolution)
        {
            if (!base.ShowCommand(resolution))
                return false;

            // Each check below guards the lookups that follow, so the command is simply hidden
            // instead of failing on a missing map or row.
            if (resolution.FixtureMap == null)
                return false;

            if (!resolution.FixtureMap.IsActorFixture)
                return false;

            if (resolution.ClickedRow == null)
                return false;

            var vs = (IExpectVSService)base.GetVSService(typeof(SExpectVSService));
            // Locates the fixture class by name inside the code model of the file the fixture map
            // points to.
            var fixtureClass = CodeModelHelpers.GetClass(resolution.FixtureMap.Item.FileCodeModel.CodeElements,
                                     resolution.FixtureMap.ClassName);
            
            // The method name is built from the clicked row's fluent name parts through the
            // context's name provider, and the arguments from the same row.
            var methodName = resolution.Context.NameProvider.ElementName(resolution.ClickedRow.NamesForFluent().ToArray());
            var targs = resolution.ClickedRow.ArgsForFluent().ToArray();

            ExpectItemResolution itemResolution = vs.GetCurrentItemResolution();
            // The existence check uses the name provider of the current item resolution from the
            // Expect service, not the one used to build the name.
            INameProvider np = itemResolution.NameProvider;
            // A non-null result means a matching method already exists, so the command is not
            // offered.
            if (CodeModelHelpers.HasFixtureMethod(fixtureClass, np, methodName, targs) != null)
                return false;

            return true;
        }

        public override void ExecuteCommand(SelectionResolution resolution)
        {
            var dte = (DTE2)base.GetVSService(typeof(SDTE));

            var fixtureClass = CodeModelHelpers.GetClass(resolution.FixtureMap.Item.FileCodeModel.CodeElements,
                                     resolution.FixtureMap.ClassName);

            // use fixture map
            var methodName = resolution.Context.NameProvider.ElementName(resolution.ClickedRow.NamesForFluent().ToArray());
            var targs = resolution.ClickedRow.ArgsForFluent().ToArray();

            // Gets the method for the clicked row in the fixture class through the shared helper
            // in CreateContainerMethod.
            CodeFunction2 classCodeFunction = CreateContainerMethod.GetFixtureMethod(resolution,
                                                                    resolution.ClickedRow,
                                                                    methodName, targs, fixtureClass);

            // open file and goto method
            var point = classCodeFunction.GetStartPoint(vsCMPart.vsCMPartBody);
            // Opens the class file in its primary view and activates it so the cursor can be moved
            // to the body start line, column 0.
            EnvDTE.Window fixtureWindow = fixtureClass.ProjectItem.Open(EnvDTE.Constants.vsViewKindPrimary);
            fixtureWindow.Activate();
            EditorHelper.SetCursorTo(dte, fixtureWindow, point.Line, 0);
        }
    }
}
