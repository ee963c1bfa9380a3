/*
 * Abstract base for editor commands that are shown only when the editor has selected text whose
 * fixture resolution kind is Unknown; the constructors pass straight through to EditorCommand.
 */
namespace Expect.VisualStudio.Extensions.Commands {
    using System;

    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using Microsoft.VisualStudio.TextManager.Interop;
    using EnvDTE80;
    using EnvDTE;
    using Microsoft.VisualStudio;
    
    abstract class UnresolvedFixtureCommand : EditorCommand {
        public UnresolvedFixtureCommand(IExpectPackage pkg)
            : base(pkg) { }

        public UnresolvedFixtureCommand(IExpectPackage pkg, Int32 id)
            : base(pkg, id) { }

        public override bool ShowCommand(SelectionResolution resolution) {
            // Both checks must pass: a null or empty selection hides the command even when the
            // fixture is unresolved.
            if (!String.IsNullOrEmpty(resolution.Selection.Text) && resolution.FixtureResKind == FixtureResolutionKind.Unknown) {
                return true;
            }
            return false;
        }

    }
}
