/*
 * Lists the template's styles by running the report program with -liststyles. The template path is
 * quoted so a path with spaces stays one argument.
 */
using System.IO;

namespace Expect.VisualStudio.Extensions.Commands.Handlers
{
    /// <summary>
    /// Runs the report program on the configured template to list its styles in the output pane.
    /// </summary>
    public class ListStylesCommand : ReportConsoleCommand
    {
        public ListStylesCommand(IExpectPackage pkg)
            : base(pkg, CommandIDs.cmdidListStyles)
        { }

        protected override string GetCommandArguments()
        {
            return "-liststyles -template=\"" + _reportCfg.TemplateFile + "\"";
        }

        protected override string GetErrorMessage()
        {
            return "Expect could not list the styles of the template " + _reportCfg.TemplateFile + ". Check the output tab to get detailed error.";
        }

        /// <summary>
        /// Refuses to run when the report program's path is empty or the file is absent, showing a
        /// message. The template file itself is not checked here.
        /// </summary>
        protected override bool Validate()
        {
            if (string.IsNullOrEmpty(_reportAppPath) || !File.Exists(_reportAppPath))
            {
                ShowMessage("Report application not found");
                return false;
            }
            return true;
        }
    }
}
