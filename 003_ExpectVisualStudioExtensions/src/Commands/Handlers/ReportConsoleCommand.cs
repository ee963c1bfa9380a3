/*
 * Builds the selected project and runs an external report console on it, streaming the console's
 * output into an Expect output pane. Visibility is settled in Command_BeforeQueryStatus, which
 * resets state, matches the selected project against the current path, requires report settings
 * with a template file, derives the assembly paths and locates the report application. Execute
 * reuses those fields, so it depends on the last status query. Subclasses supply the arguments,
 * the validation, the error text and an optional AfterExecute hook.
 */
using System;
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
using System.Windows.Forms;
using EnvDTE;
using Process = System.Diagnostics.Process;

namespace Expect.VisualStudio.Extensions.Commands.Handlers
{
    public abstract class ReportConsoleCommand : OleMenuCommand
    {
        protected VsOutputWriter _writer = null;
        protected Project _project = null;
        protected ReportElement _reportCfg = null;
        protected string _source;
        protected string _sourcedir;
        protected string _projectpath = null;
        protected string _reportAppPath = null;
        protected IExpectPackage _pkg = null;

        protected abstract string GetErrorMessage();

        protected abstract string GetCommandArguments();

        protected abstract bool Validate();

        public ReportConsoleCommand(IExpectPackage pkg, int idCommand)
            : base(new EventHandler(Callback), new CommandID(Guids.guidExpect_ExtensionsCmdSet, idCommand))
        {
            _pkg = pkg;

            BeforeQueryStatus += new EventHandler(Command_BeforeQueryStatus);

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
        #region internals

        private  void Command_BeforeQueryStatus(object sender, EventArgs e)
        {
            IExpectVSService expectService = (IExpectVSService)(GetVSService(typeof(SExpectVSService)));
            // Lowercased because GetProject compares it with a lowercased project directory.
            string filename = (expectService.CurrentFile()).ToLower();
            DTE2 vsSvce = (DTE2)(GetVSService(typeof(SDTE)));


            // Cleared each query so a previous project's settings never carry over.
            _project = null;
            _reportCfg = null;
            _reportAppPath = null;
            this.Visible = false;
            // handle solution item
            Project projact = vsSvce.SelectedItems.Item(1).Project;
            if (projact != null)
            {
                if (!GetProject(expectService, projact, filename))
                    return;
            }
            else
            {
                this.Visible = false;
                return;
            }

            // E.g. project C:\src\P\P.csproj, OutputPath bin\Debug\ and OutputFileName P.dll give
            // _sourcedir C:\src\P\bin\Debug\ and _source C:\src\P\bin\Debug\P.dll.
            string assemblyName = _project.Properties.Item("OutputFileName").Value.ToString();
            string outputpath = _project.ConfigurationManager.ActiveConfiguration.Properties.Item("OutputPath").Value.ToString();
            _projectpath = Path.GetDirectoryName(_project.FileName);
            _sourcedir = Path.Combine(_projectpath, outputpath);
            _source = Path.Combine(_sourcedir, assemblyName);
            // Reached only after GetProject succeeded, so _reportCfg is set here.
            GetReportAppPath();
            if (string.IsNullOrEmpty(_reportAppPath) || !File.Exists(_reportAppPath))
            {
                this.Visible = false;
            }


        }

        private bool GetProject(IExpectVSService expectService, Project project, string filename)
        {
            string fd = Path.GetDirectoryName(project.FileName).ToLower();
            // A trailing backslash is added to both sides so C:\src\p and C:\src\p\ compare equal.
            if (!fd.EndsWith("\\"))
            {
                fd += "\\";
            }
            if (!filename.EndsWith("\\"))
            {
                filename += "\\";
            }

            // Matches only when the current path is the project's own directory.
            if (fd == filename)
            {
                ExpectConfigurationSection cfg = expectService.GetConfigurationFor(project);
                if (cfg != null && cfg.Report != null && !string.IsNullOrEmpty(cfg.Report.TemplateFile))
                {
                    _project = project;
                    _reportCfg = cfg.Report;
                    this.Visible = true;
                    return true;
                }
            }
            return false;
        }

        private static void Callback(Object sender, EventArgs args)
        {
            // A hard cast, so a sender of another type throws.
            ReportConsoleCommand c = (ReportConsoleCommand)sender;
            c.Execute();

        }

        private void PrepareReport()
        {
            // A new writer is created and cleared on every run.
            _writer = new VsOutputWriter(_pkg, "Expect");
            _writer.Clear();
            _writer.WriteLine("Expect " + DateTime.Now.ToLongDateString());

        }

        private void WriteProperties()
        {
            foreach (Property p in _project.Properties)
            {
                // A property whose read throws is skipped so the rest are still written.
                try
                {
                    if (p.Value != null)
                    {
                        _writer.WriteLine(p.Name + "=" + p.Value.ToString());
                    }
                }
                catch (Exception) { }
            }
            _writer.WriteLine(string.Empty);
            foreach (Property p in _project.ConfigurationManager.ActiveConfiguration.Properties)
            {
                try
                {
                    if (p.Value != null)
                    {
                        _writer.WriteLine(p.Name + "=" + p.Value.ToString());
                    }
                }
                catch (Exception) { }
            }
        }

        private void Execute()
        {
            PrepareReport();
            DTE2 vsSvce = (DTE2)(GetVSService(typeof(SDTE)));

            // The final true waits for the build, so LastBuildInfo describes this build.
            vsSvce.Solution.SolutionBuild.BuildProject(_project.ConfigurationManager.ActiveConfiguration.ConfigurationName,
                _project.UniqueName, true);

            // LastBuildInfo counts failed projects, so any failure stops silently.
            if (vsSvce.Solution.SolutionBuild.LastBuildInfo != 0)
            {
                return;
            }
            // Validation runs after the build, so it checks the assembly that this build wrote.
            if (!Validate())
                return;


            Process process = new Process();
            process.StartInfo = new ProcessStartInfo(_reportAppPath);
            // Shell execution must be off for standard output to be redirected.
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.WorkingDirectory = _sourcedir;
            process.StartInfo.Arguments = GetCommandArguments();
            process.StartInfo.CreateNoWindow = true;
            _writer.Show();
            _writer.WriteLine("Running " + process.StartInfo.FileName + " " + process.StartInfo.Arguments);
            process.Start();
            string line = null;
            // Output is drained before WaitForExit so a full pipe cannot stall the console; blank
            // lines are dropped.
            while ((line = process.StandardOutput.ReadLine()) != null)
            {
                if (!string.IsNullOrEmpty(line))
                {
                    _writer.WriteLine(line);
                }
            }
            process.WaitForExit();
            // A nonzero exit code shows the subclass error text; only zero runs AfterExecute.
            if (process.ExitCode != 0)
            {
                ShowMessage(GetErrorMessage());
            }
            else
                AfterExecute();
            process.Dispose();
        }

        protected virtual void AfterExecute()
        {
           
        }

        private void OpenDocument()
        {
            Process process = new Process();
            process.StartInfo = new ProcessStartInfo(_reportCfg.OutputFile);
            process.StartInfo.WorkingDirectory = _sourcedir;
            process.Start();

        }

        private void GetReportAppPath()
        {
            if (!string.IsNullOrEmpty(_reportCfg.ReportApp))
            {
                // A ReportApp that does not exist as written and starts with ..\ is resolved
                // against the project directory, e.g. C:\src\P with ..\tools\r.exe gives
                // C:\src\tools\r.exe; any other value is taken as written.
                if (!File.Exists(_reportCfg.ReportApp) && _reportCfg.ReportApp.StartsWith("..\\"))
                {
                    //relative path
                    string cd = Directory.GetCurrentDirectory();
                    try
                    {
                        // GetFullPath resolves relative paths against the process's current
                        // directory, so it is switched here and restored in finally.
                        Directory.SetCurrentDirectory(_projectpath);
                        string path = Path.GetFullPath(_reportCfg.ReportApp);
                        if (File.Exists(path))
                        {
                            _reportAppPath = path;
                        }

                    }
                    finally
                    {
                        Directory.SetCurrentDirectory(cd);
                    }
                }
                else
                {
                    _reportAppPath = _reportCfg.ReportApp;
                }
            }
            // Also reached when the relative path did not lead to a file.
            if (string.IsNullOrEmpty(_reportAppPath))
            {
                DTE2 vsSvce = (DTE2)(GetVSService(typeof(SDTE)));

                RegistryKey rk = Registry.LocalMachine.OpenSubKey("Software\\Expect");
                if (rk != null)
                {
                    // A version string of 9.0 reads the Report35 value, any other reads Report40;
                    // a missing value leaves the path null.
                    if (vsSvce.Version == "9.0")
                    {
                        _reportAppPath = rk.GetValue("Report35")?.ToString();
                    }
                    else
                    {
                        _reportAppPath = rk.GetValue("Report40")?.ToString();
                    }
                    rk.Close();
                }
            }
        }

        #endregion
    }
}
