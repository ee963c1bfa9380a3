/*
 * Abstract base for editor commands whose ShowCommand accepts only selections that resolve to a
 * fixture.
 */
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio;
using EnvDTE80;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using Expect.Core;
using EnvDTE;

namespace Expect.VisualStudio.Extensions.Commands
{
    public abstract class ResolvedFixtureCommand : EditorCommand
    {
        public ResolvedFixtureCommand(IExpectPackage pkg, int id)
            : base(pkg, id)
        {
        }

        public override bool ShowCommand(SelectionResolution resolution)
        {
            // Any selection the resolution does not mark as a resolved fixture yields false.
            return resolution.IsResolvedFixture;
        }
    }
}
