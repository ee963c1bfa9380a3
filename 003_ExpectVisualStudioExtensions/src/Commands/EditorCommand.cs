/*
 * Provides the base for editor menu commands whose visibility and action depend on the current
 * editor selection. Before the menu is shown, CmdBeforeQueryStatus asks the Expect service for a
 * SelectionResolution, stores it in _resolution, and lets the subclass's ShowCommand decide
 * visibility. When the command is invoked, the static Callback hands that stored resolution to
 * ExecuteCommand, so execution relies on a status query having run first.
 */
using System;
using Microsoft.VisualStudio.Shell;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.Editor;
using Microsoft.VisualStudio.Shell.Interop;
using EnvDTE80;
using Microsoft.VisualStudio.OLE.Interop;
using System.Windows.Forms;
using EnvDTE;

namespace Expect.VisualStudio.Extensions.Commands
{
    public abstract class EditorCommand : OleMenuCommand, ICommand
    { 
        /// <summary>
        /// Shared between the status query that fills it and the callback that reads it.
        /// </summary>
        SelectionResolution _resolution = null;
        protected IExpectPackage _pkg = null;

        public abstract string DisplayText { get;}

        public abstract bool ShowCommand(SelectionResolution resolution);

        public abstract void ExecuteCommand(SelectionResolution resolution);
        
        /// <summary>
        /// This constructor wires no handler and no status query, so ShowCommand and ExecuteCommand
        /// are never reached through it.
        /// </summary>
        public EditorCommand(IExpectPackage pkg) : base(null, new CommandID(Guid.Empty,0))
        {
            _pkg = pkg;
        }

        public EditorCommand(IExpectPackage pkg,int id) : base(new EventHandler(Callback),
            new CommandID(Guids.guidExpect_ExtensionsCmdSet, id))
        {
            _pkg = pkg;
            BeforeQueryStatus += new EventHandler(CmdBeforeQueryStatus);
        }

        /// <summary>
        /// Static because a base constructor argument cannot reference instance members; the
        /// instance is recovered from sender instead.
        /// </summary>
        public static void Callback(object sender, EventArgs args)
        {
            EditorCommand editCommand = sender as EditorCommand;
            editCommand.ExecuteCommand(editCommand._resolution);
        }

        void CmdBeforeQueryStatus(object sender, EventArgs e)
        {
            IExpectVSService expectService = (IExpectVSService)(GetVSService(typeof(SExpectVSService)));

            // Hiding first means an early return on a null resolution leaves the command hidden.
            this.Visible = false;

            _resolution = expectService.GetCurrentSelectionResolution();

            
            if (_resolution == null)
            {
                return;
            }

            if (ShowCommand(_resolution))
            {
                (sender as OleMenuCommand).Visible = true;
            }
            else
            {
                (sender as OleMenuCommand).Visible = false;
            }
        }
       
       
        protected object GetVSService(Type t)
        {
            return _pkg.GetVSService(t);
        }

        protected bool Ask(string msg)
        {
            return CommandSet.Ask(_pkg, msg);
        }

        protected void ShowMessage(string msg)
        {
            CommandSet.ShowMessage(_pkg, msg);
        }
    }
}
