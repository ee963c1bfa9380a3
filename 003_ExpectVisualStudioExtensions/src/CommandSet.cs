/*
 * Registers the extension's menu command handlers with the Visual Studio menu command service and
 * offers two static helpers that show shell message boxes. InitializeCommands must be called with
 * a non-null service; each handler gets the same package instance. ShowMessage and Ask fetch the
 * UI shell from the package on every call, so they can be used from any handler that holds the
 * package.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;
using System.Globalization;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;
using Expect.VisualStudio.Extensions.Commands.Handlers;

namespace Expect.VisualStudio.Extensions
{
    public class CommandSet
    {
        /// <summary>
        /// Package handed to every handler created in InitializeCommands and used by the
        /// message-box helpers.
        /// </summary>
        IExpectPackage _package;

        public CommandSet(IExpectPackage package)
        {
            _package = package;
        }

        /// <summary>
        /// Initialize the command menu items
        /// </summary>
        public void InitializeCommands(IMenuCommandService mcs)
        {
            // A null service is treated as a setup error and stops registration before any command
            // is added.
            if (mcs == null)
            {
                throw new InvalidOperationException("Menu command service should not be null");
            }

            // Each handler is built around the shared package and added in this order; the command
            // ids the handlers use come from their own constructors.
            mcs.AddCommand(new GotoFixtureHandler(_package));
            mcs.AddCommand(new CreateContainerMethod(_package));
            mcs.AddCommand(new CreateContainerMethodWithFixtureData(_package));
            mcs.AddCommand(new CreateSpecificationMethod(_package));
            mcs.AddCommand(new CreateSpecificationMethodWithFixtureData(_package));
            mcs.AddCommand(new CreateFixtureClass(_package));
            mcs.AddCommand(new CreateActorFixtureClass(_package));
            mcs.AddCommand(new CreateActorFixtureMethod(_package));
            mcs.AddCommand(new CreateColumnFixtureClass(_package));
            mcs.AddCommand(new CreateObjectFeedFixtureClass(_package));
            mcs.AddCommand(new GenerateReportCommand(_package));
            mcs.AddCommand(new ListStylesCommand(_package));
        }

        /// <summary>
        /// This function is the callback used to execute a command when the a menu item is clicked.
        /// </summary>
        private void MenuItemCallback(object sender, EventArgs e)
        {
            // Show a Message Box to prove we were here
            ShowMessage(_package, string.Format(CultureInfo.CurrentCulture, "Inside {0}.MenuItemCallback()",ToString()));

        }

        public static void ShowMessage(IExpectPackage pkg, string msg)
        {
            // The shell is looked up through the package each time rather than cached in a field.
            IVsUIShell uiShell = (IVsUIShell)pkg.GetVSService(typeof(SVsUIShell));
            Guid clsid = Guid.Empty;
            int result;
            // ThrowOnFailure turns a failing HRESULT from the shell into an exception, so a
            // message box that cannot be shown surfaces as an error to the caller.
            ErrorHandler.ThrowOnFailure(uiShell.ShowMessageBox(
                       0,
                       ref clsid,
                       "Expect.Extensions",
                       msg,
                       string.Empty,
                       0,
                       OLEMSGBUTTON.OLEMSGBUTTON_OK,
                       OLEMSGDEFBUTTON.OLEMSGDEFBUTTON_FIRST,
                       OLEMSGICON.OLEMSGICON_INFO,
                       0,        // false
                       out result));
        }

        /// <summary>
        /// Shows a Yes/No box whose default button is the first one (Yes) and reports whether the
        /// user chose Yes.
        /// </summary>
        public static bool Ask(IExpectPackage pkg, string msg)
        {
            IVsUIShell uiShell = (IVsUIShell)pkg.GetVSService(typeof(SVsUIShell));
            Guid clsid = Guid.Empty;
            int result;
            ErrorHandler.ThrowOnFailure(uiShell.ShowMessageBox(
                       0,
                       ref clsid,
                       "Expect.Extensions",
                       msg,
                       string.Empty,
                       0,
                       OLEMSGBUTTON.OLEMSGBUTTON_YESNO,
                       OLEMSGDEFBUTTON.OLEMSGDEFBUTTON_FIRST,
                       OLEMSGICON.OLEMSGICON_INFO,
                       0,        // false
                       out result));

            // Any result other than IDYES, such as No or closing the box, yields false.
            if (result == NativeMethods.IDYES)
            {
                return true;
            }
            else
                return false;
        }
    }
}
