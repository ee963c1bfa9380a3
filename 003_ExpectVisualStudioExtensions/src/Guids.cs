/*
 * Declares the extension's GUIDs, each as a constant string for attribute use and, for the command
 * set and file-selected context, as a Guid built once.
 */
using System;

namespace Expect.VisualStudio.Extensions
{
    public static class Guids
    {
        public const string guidExpect_ExtensionsPkgString = "a3b5b69a-92c0-4fc7-8113-b91c764405c4";
        public const string guidExpect_ExtensionsCmdSetString = "6fd1b8c9-c13c-4df7-ad29-aca3f532ff2d";
        public const string guidExpect_Context_ExpectFileSelectedString = "2E78152A-A7D5-4A32-B364-BB85A28C8552";
        /// <summary>
        /// EditorCommand and ReportConsoleCommand pair this with ids such as 514, 518 and 769.
        /// </summary>
        public static readonly Guid guidExpect_ExtensionsCmdSet = new Guid(guidExpect_ExtensionsCmdSetString);
        public static readonly Guid guidExpect_Context_ExpectFileSelected = new Guid(guidExpect_Context_ExpectFileSelectedString);
    };
}
