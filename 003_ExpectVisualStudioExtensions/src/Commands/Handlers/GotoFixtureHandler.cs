/*
 * Opens the code that a resolved fixture maps to and puts the caret on its header line. For a
 * Class resolution, the fixture map's class is the target. Otherwise the target is the method
 * named after the first row, taken from the specification class when it has that name, else from
 * the container.
 */
using System.Linq;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell.Interop;

namespace Expect.VisualStudio.Extensions.Commands.Handlers
{
    /// <summary>
    /// Opens the fixture class, or the specification's or container's method, that the clicked
    /// fixture resolves to.
    /// </summary>
    class GotoFixtureHandler : ResolvedFixtureCommand
    {
        public GotoFixtureHandler(IExpectPackage pkg)
            : base(pkg, CommandIDs.cmdidGoToFixture)
        {
        }

        public override string DisplayText
        {
            get { return "Go to fixture"; }
        }

        public override void ExecuteCommand(SelectionResolution resolution)
        {
            DTE2 dte = (DTE2)GetVSService(typeof(SDTE));
            CodeElement target;
            if (resolution.FixtureResKind == FixtureResolutionKind.Class)
            {
                target = (CodeElement)CodeModelHelpers.GetClass(resolution.FixtureMap.Item.FileCodeModel.CodeElements, resolution.FixtureMap.ClassName);
            }
            else
            {
                string methodName = resolution.NameProvider.ElementName(resolution.Fixture.Rows[0].NamesForFluent().ToArray());
                // ResolveFixture gives a method kind only when the specification class or the
                // container has the name. So when SpecItem lacks it, Container is set and has it.
                ClassMap owner = resolution.SpecItem != null && resolution.SpecItem.HasMethodNamed(methodName) ? resolution.SpecItem : resolution.Context.Container;
                CodeClass ownerClass = CodeModelHelpers.GetClass(owner.Item.FileCodeModel.CodeElements, owner.ClassName);
                // With overloads, the first method of that name is opened.
                target = (CodeElement)ownerClass.GetMethods(resolution.NameProvider, methodName).First();
            }

            Window window = target.ProjectItem.Open(EnvDTE.Constants.vsViewKindPrimary);
            window.Activate();
            // The header's line counts from 1, as SetCursorTo expects, and the column 0 puts the
            // caret at the line's start.
            EditorHelper.SetCursorTo(dte, window, target.GetStartPoint(vsCMPart.vsCMPartHeader).Line, 0);
        }
    }
}
