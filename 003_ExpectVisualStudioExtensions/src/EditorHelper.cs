using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

namespace Expect.VisualStudio.Extensions
{
    static class EditorHelper
    {
        public static IVsTextView GetTextViewFor(DTE2 dte, ProjectItem item)
        {
            return GetTextViewFor(dte, item.FileNames[0]);
        }

        /// <summary>
        /// The text view of the open document at the path, or null when it is not open.
        /// </summary>
        public static IVsTextView GetTextViewFor(DTE2 dte, string filename)
        {
            var serviceProvider = new ServiceProvider((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)dte);
            IVsUIHierarchy hierarchy;
            uint itemId;
            IVsWindowFrame frame;
            if (!VsShellUtilities.IsDocumentOpen(serviceProvider, filename, System.Guid.Empty, out hierarchy, out itemId, out frame))
                return null;
            return VsShellUtilities.GetTextView(frame);
        }

        /// <summary>
        /// Puts the caret of the window's document at the line (from 1) and column (from 0).
        /// </summary>
        public static void SetCursorTo(DTE2 dte, Window window, int line, int column)
        {
            var selection = (TextSelection)window.Document.Selection;
            selection.MoveToLineAndOffset(line, column + 1, false);
        }
    }
}
