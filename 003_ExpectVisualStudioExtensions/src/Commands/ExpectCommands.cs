/*
 * Two Visual Studio menu commands show or hide themselves whenever the shell queries their status,
 * based on the current selection. Each constructor hooks BeforeQueryStatus. The handler then gets
 * the extension's global service and asks it for a selection resolution. A missing resolution
 * hides the command; otherwise the first command shows only for a specification and the second
 * only for a comment.
 */
using System;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Shell;


namespace Expect.VisualStudio.Extensions.Commands
{
    public class SpecificationCommand : OleMenuCommand
    {
        public SpecificationCommand(EventHandler hnd, CommandID id)
            : base(hnd, id)
        {
            // Hooking the event here recomputes visibility on every status query, so the menu
            // tracks the selection as it changes.
            base.BeforeQueryStatus += new EventHandler(CmdBeforeQueryStatus);
        }

        private void CmdBeforeQueryStatus(object sender, EventArgs e)
        {
            // The service is fetched on each query rather than kept in a field.
            IExpectVSService service = (IExpectVSService)Package.GetGlobalService(typeof(SExpectVSService));
            SelectionResolution resolution = service.GetCurrentSelectionResolution();
            // Hiding and returning early keeps the flag check below from reading a null
            // resolution.
            if (resolution == null)
            {
                this.Visible = false;
                return;
            }
            // Visibility follows IsSpecification directly: true shows the command, false hides it.
            if (resolution.IsSpecification)
            {
                (sender as OleMenuCommand).Visible = true;
            }
            else
            {
                (sender as OleMenuCommand).Visible = false;
            }
        }
    }

    public class CommentCommand : OleMenuCommand
    {
        public CommentCommand(EventHandler hnd, CommandID id)
            : base(hnd, id)
        {
            base.BeforeQueryStatus += new EventHandler(CmdBeforeQueryStatus);
        }

        private void CmdBeforeQueryStatus(object sender, EventArgs e)
        {
            IExpectVSService service = (IExpectVSService)Package.GetGlobalService(typeof(SExpectVSService));
            SelectionResolution resolution = service.GetCurrentSelectionResolution();
            if (resolution == null)
            {
                this.Visible = false;
                return;
            }
            // Same rule as the specification command, keyed on IsComment instead.
            if (resolution.IsComment)
            {
                (sender as OleMenuCommand).Visible = true;
            }
            else
            {
                (sender as OleMenuCommand).Visible = false;
            }
        }
    }
}
