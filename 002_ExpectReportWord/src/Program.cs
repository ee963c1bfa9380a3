/*
 * Command-line entry point that prints help, lists the paragraph and table styles of a Word
 * template, or builds a Word report from a compiled specification assembly. Arguments are
 * "-name=value" pairs read by ReportConfiguration, except that "-liststyles" must be the first
 * argument to choose the style listing. Any exception escaping either path is printed, and the run
 * ends with exit code 1; report generation also reads that exit code to decide whether to announce
 * success.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml.Wordprocessing;
#endregion

namespace Expect.Report.Word
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                HelpGenerator.Generate();
                return;
            }

            // The help switch is recognized only as the sole argument; next to other arguments,
            // "-help" is ignored and generation or listing proceeds.
            if (args.Length == 1 && args[0].ToLower() == "-help")
            {
                HelpGenerator.Generate();
                return;
            }

            try
            {
                // The version header is printed before either action, so it also appears ahead of
                // any validation message.
                WriteHeader();
                if (args[0].ToLower() == "-liststyles")
                {
                    ListStyles(args);
                    return;
                }
                GenerateReport(args);
            }
            catch (System.Reflection.ReflectionTypeLoadException typeLoadException)
            {
                // A type load failure carries its real causes in LoaderExceptions, so each one is
                // printed instead of the wrapper's message.
                foreach (var exception in typeLoadException.LoaderExceptions)
                {
                    Console.WriteLine(exception.ToString());
                }
                Environment.ExitCode = 1;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                Environment.ExitCode = 1;
            }
        }

        static private void ListStyles(string[] args)
        {
            var cfg = ReportConfiguration.ReadFrom(args);
            if (!cfg.ValidateForStyleList())
                return;

            // Styles are read from the template itself, opened read-only; no output file is
            // created for a listing.
            List<WordStyleRef> stylesCtx = new ReportGenerator(cfg).ReadTemplateStyles();

            Console.WriteLine("#### paragraphs styles (id#name) ####");
            ShowStyles(stylesCtx.Where(s => s.StyleType == StyleValues.Paragraph));
            Console.WriteLine(string.Empty);
            Console.WriteLine(string.Empty);
            Console.WriteLine("#### tables styles (id#name) ####");
            ShowStyles(stylesCtx.Where(s => s.StyleType == StyleValues.Table));
        }

        static private void ShowStyles(IEnumerable<WordStyleRef> parStyles)
        {
            foreach (var item in parStyles)
            {
                Console.WriteLine(item.Id + " # " + item.Name);
            }
        }

        static private void WriteHeader()
        {
            Console.WriteLine(string.Empty);
            // The version shown is that of the assembly containing ReportGenerator, not of the
            // source assembly being reported on.
            Console.WriteLine("Expect Word report generation v" + typeof(ReportGenerator).Assembly.GetName().Version);
            Console.WriteLine(string.Empty);
        }

        static private void GenerateReport(string[] args)
        {
            var cfg = ReportConfiguration.ReadFrom(args);
            if (cfg.Validate())
            {
                new ReportGenerator(cfg).Execute();
                // Not printed when Execute printed an error and set the exit code.
                if (Environment.ExitCode == 0)
                    Console.WriteLine("Generation succesfull");
            }
        }
    }
}
