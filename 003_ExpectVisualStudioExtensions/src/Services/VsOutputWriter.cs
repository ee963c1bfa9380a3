/*
 * Writes text to a named pane of the Visual Studio Output window. The constructor makes the Output
 * window visible, reuses an existing pane with the given name or creates one, and activates it;
 * the other methods all act on that pane.
 */
using System;

namespace Expect.VisualStudio.Extensions.Services
{
    /// <summary>
    /// Trace messages to the 'Expect' output window
    /// </summary>
    public class VsOutputWriter
    {
        IExpectPackage _pkg;

        /// <summary>
        /// Set once in the constructor and never null afterwards, since a missing pane is created.
        /// </summary>
        EnvDTE.OutputWindowPane outputWindowPane = null;

        public VsOutputWriter(IExpectPackage pkg, string name)
        {
            var dte = (EnvDTE.DTE)pkg.GetVSService(typeof(EnvDTE.DTE));
            EnvDTE.Windows windows = dte.Windows;
            EnvDTE.Window win = windows.Item(EnvDTE.Constants.vsWindowKindOutput);
            win.Visible = true;
            EnvDTE.OutputWindow outputWindow = (EnvDTE.OutputWindow)win.Object;

            // The loop does not stop at the first match, so if several panes share the name the
            // last one is used.
            foreach (EnvDTE.OutputWindowPane w in outputWindow.OutputWindowPanes)
            {
                if (w.Name == name)
                    outputWindowPane = w;
            }

            if(outputWindowPane == null)
            {
                outputWindowPane = outputWindow.OutputWindowPanes.Add(name);
            }
           
            outputWindowPane.Activate();
        }

        public void Clear()
        {
            outputWindowPane.Clear();
        }
       
        public void Show()
        {
            outputWindowPane.Activate();
        } 
       
        public void Write(string txt)
        {
            outputWindowPane.OutputString(txt);
        }

        public void WriteLine(string txt)
        {
            // Appends a CRLF so each call ends its own line; Write adds nothing.
            outputWindowPane.OutputString(txt + "\r\n");
        }
    }
}
