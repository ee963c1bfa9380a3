/*
 * Tracks Visual Studio selection changes and turns a command UI context on when the newly selected
 * item's name ends in .expect, and off otherwise. The constructor gets the context cookie once
 * through the static selection service, and every later selection event reuses it. On each change,
 * the previously selected item's name goes to the package's service for a class map update. The
 * new item is then either reported as a loaded Expect file or cleared.
 */
using System;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio;

namespace Expect.VisualStudio.Extensions
{
    public class SelectionEvents : IVsSelectionEvents
    {
        private static uint ContextCookie = 0;
        private static IVsMonitorSelection SelectionService;
        private IExpectPackage _pkg;

        public SelectionEvents(IVsMonitorSelection selServices, IExpectPackage pkg)
        {
            _pkg = pkg;
            // This must come before RegisterContext, which reads this static field rather than its
            // parameter.
            SelectionService = selServices;
            ContextCookie = RegisterContext(selServices);
        }

        private static UInt32 RegisterContext(IVsMonitorSelection selServices)
        {
            UInt32 cookie;
            Guid uiContextGuid = Guids.guidExpect_Context_ExpectFileSelected;
            SelectionService.GetCmdUIContextCookie(ref uiContextGuid, out cookie);
            return cookie;
        }

        int IVsSelectionEvents.OnCmdUIContextChanged(uint dwCmdUICookie, int fActive)
        {
            return VSConstants.S_OK;
        }

        int IVsSelectionEvents.OnElementValueChanged(uint elementid, object varValueOld, object varValueNew)
        {
            return VSConstants.S_OK;
        }

        int IVsSelectionEvents.OnSelectionChanged(IVsHierarchy pHierOld, uint itemidOld, IVsMultiItemSelect pMISOld, ISelectionContainer pSCOld, IVsHierarchy pHierNew, uint itemidNew, IVsMultiItemSelect pMISNew, ISelectionContainer pSCNew)
        {
            if (pHierNew != null)
            {
                object oName = null, oNameOld = null;

                pHierNew.GetProperty(itemidNew, (int)__VSHPROPID.VSHPROPID_Name, out oName);
                if (pHierOld != null)
                    pHierOld.GetProperty(itemidOld, (int)__VSHPROPID.VSHPROPID_Name, out oNameOld);
                
                // Items without a name property give an empty string, so the old item is skipped
                // and the new one fails the extension test.
                var name = oName != null ? oName.ToString() : "";
                var nameOld = oNameOld != null ? oNameOld.ToString() : "";

                IExpectVSService svc = (IExpectVSService)_pkg.GetVSService(typeof(SExpectVSService));
                
                if (!string.IsNullOrEmpty(nameOld))
                {
                    svc.UpdateClassMap(nameOld);
                }
                // Lowercasing makes the test case-insensitive, so Spec.EXPECT also turns the
                // context on.
                if (name.ToLower().EndsWith(".expect"))
                {
                    object oCookie;
                    pHierNew.GetProperty(itemidNew, (int)__VSHPROPID.VSHPROPID_ProjectDir, out oCookie);
                    SelectionService.SetCmdUIContext(ContextCookie, 1);
                    svc.ExpectFileLoaded(name);
                    
                    return VSConstants.S_OK;
                }
                svc.ClearCurrentItem(name);
            }
            // Reached when no hierarchy is selected or the item is not an .expect file, which
            // turns the context off.
            SelectionService.SetCmdUIContext(ContextCookie, 0);
            return VSConstants.S_OK;
        }
    }
}
