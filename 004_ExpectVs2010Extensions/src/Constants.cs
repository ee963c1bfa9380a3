/*
 * Defines a keyword entry type and a static list of three entries, each pairing an "@" tag with a
 * display name and a description.
 */
using System.Collections.Generic;
using System.Runtime.Versioning;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Operations;
using Microsoft.VisualStudio.Language.Intellisense;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Editor;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.Text.Editor;

namespace Expect.Vs2010.Extensions
{
    /// <summary>
    /// Holds one keyword entry; all three strings are settable with no checks, so any may be null.
    /// </summary>
    public class AppItem
    {
        public string TagName { get; set; }
        public string Description { get; set; }
        public string DisplayName { get; set; }
    }

    class Constants
    {
        /// <summary>
        /// Public, static and mutable, so code that adds, removes or reassigns entries changes the
        /// list seen by every reader.
        /// </summary>
        public static List<AppItem> KeyWords = new List<AppItem>() { 
            new AppItem { TagName = "@setup", DisplayName = "Set up", Description = "Setup the specifications context" },
            new AppItem { TagName = "@specification", DisplayName = "Specification", Description = "Start a new specification" },
            new AppItem { TagName = "@teardown", DisplayName = "Teardown", Description = "End the specification context" }
        }; 
    }
}
