/*
 * Runs the report console on the project's built assembly and offers to open the resulting
 * document. It fills in the hooks of ReportConsoleCommand: the arguments name the source assembly,
 * validation checks that the assembly and the report application exist, and AfterExecute asks the
 * user before opening the configured output file.
 */
using Microsoft.VisualStudio.Shell;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using System.Diagnostics;
using Expect.VisualStudio.Extensions;
using EnvDTE80;
using Microsoft.Win32;
using System.IO;
using Expect.Core;
using Expect.Core.Config;
using Expect.VisualStudio.Extensions.Services;

namespace Expect.VisualStudio.Extensions.Commands.Handlers
{
    public class GenerateReportCommand : ReportConsoleCommand
    {

        public GenerateReportCommand(IExpectPackage pkg)
            : base(pkg, 769)
        { }


        protected override void AfterExecute()
        {
            if (Ask("Do you want to open the generated document ?"))
            {
                OpenDocument();
            }

        }

        protected override string GetCommandArguments()
        {
            // The path is quoted so spaces survive, e.g. C:\p\bin\Debug\A.dll gives
            // -source="C:\p\bin\Debug\A.dll".
            return "-source=\"" + _source + "\"";
        }

        protected override string GetErrorMessage()
        {
            return @"Expect could not generate the specification file. One common reason is having the document opened...
Check the output tab to get detailed error.";
        }


        private void OpenDocument()
        {
            Process process = new Process();
            // The configured output file is started with the build output directory as its working
            // directory.
            process.StartInfo = new ProcessStartInfo(_reportCfg.OutputFile);
            process.StartInfo.WorkingDirectory = _sourcedir;
            process.Start();
            process.Dispose();

        }

        /// <summary>
        /// Called by the base Execute after a successful build, so the file check sees the assembly
        /// that build produced.
        /// </summary>
        protected override bool Validate()
        {
            if (string.IsNullOrEmpty(_source) || !File.Exists(_source))
            {
                ShowMessage("Source assembly file \"" + _source + "\" not found, try building the project before starting this action !");
                return false;
            }
            else if (string.IsNullOrEmpty(_reportAppPath) || !File.Exists(_reportAppPath))
            {
                ShowMessage("Report application not found");
                return false;
            }
            return true;


        }


    }
}
