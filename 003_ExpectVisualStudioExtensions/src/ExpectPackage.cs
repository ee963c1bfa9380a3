/*
 * The package loads as soon as a solution exists. Its Initialize registers the Expect service,
 * which is created on first request, and binds the command set to the menu command service. It
 * then subscribes to selection changes.
 */
using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Expect.VisualStudio.Extensions
{
    /// <summary>
    /// The package that Visual Studio loads: it offers the Expect service, the editor commands,
    /// and follows the selection of .expect files.
    /// </summary>
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [ProvideMenuResource("Menus.ctmenu", 1)]
    [ProvideService(typeof(SExpectVSService))]
    [ProvideAutoLoad(UIContextGuids80.SolutionExists)]
    [Guid(Guids.guidExpect_ExtensionsPkgString)]
    public sealed class ExpectPackage : Package, IExpectPackage
    {
        private SelectionEvents _selectionEvents;
        private uint _selectionEventsCookie;

        protected override void Initialize()
        {
            base.Initialize();

            ((IServiceContainer)this).AddService(typeof(SExpectVSService), (container, serviceType) => new ExpectVsService(this), true);

            new CommandSet(this).InitializeCommands((IMenuCommandService)GetService(typeof(IMenuCommandService)));

            // The cookie from AdviseSelectionEvents identifies the subscription. It is kept in a
            // field along with the events object, so both outlive Initialize.
            var monitor = (IVsMonitorSelection)GetService(typeof(SVsShellMonitorSelection));
            _selectionEvents = new SelectionEvents(monitor, this);
            monitor.AdviseSelectionEvents(_selectionEvents, out _selectionEventsCookie);
        }

        /// <summary>
        /// Exposes Package's protected GetService through IExpectPackage, so command handlers can
        /// reach services such as SDTE.
        /// </summary>
        public object GetVSService(Type t)
        {
            return GetService(t);
        }
    }
}
