/*
 * Runs the Word report program under mono as a separate process, then checks its console output
 * and the .docx files it writes, using the example assembly and template. Run quotes each
 * argument, returns standard output and defaults the working folder to the temp folder. Tests that
 * write files delete them in finally blocks. Two tests run from a folder holding a source .config,
 * to show what is and isn't taken from it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.CustomProperties;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Xunit;

namespace Expect.Tests
{
    /// <summary>
    /// Runs the report program under Mono, as a user does.
    /// </summary>
    public class ReportTests
    {
        /// <summary>
        /// This Word template is shared by the tests and supplies the styles that the report
        /// arguments name.
        /// </summary>
        private static readonly string Template = Path.Combine(Example.Root, "example", "Template.docx");
        // The example's own output folder (bin/<configuration>/net48), where its .config is.
        private static readonly string ExampleBin = Path.Combine(Example.ProjectFolder, "bin",
            new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent.Name, "net48");
        /// <summary>
        /// This is the built example assembly in the example's own output folder, next to its
        /// .config.
        /// </summary>
        private static readonly string Source = Path.Combine(ExampleBin, "Expect.Example.dll");

        private static string Run(string workingDirectory, params string[] args)
        {
            var program = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Expect.Report.Word.exe");
            // Every argument is wrapped in double quotes so that paths with spaces stay single
            // arguments; only standard output is redirected.
            var start = new ProcessStartInfo("mono", "\"" + program + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = workingDirectory ?? Path.GetTempPath()
            };
            using (var process = Process.Start(start))
            {
                // Reading all output before WaitForExit keeps the child from blocking on a full
                // pipe buffer.
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void Help_prints_the_usage()
        {
            var output = Run(null, "-help");
            // The usage text must mention every option and the <source>.config file.
            foreach (var argument in new[] { "-source", "-output", "-template", "-headings", "-specifications", "-descriptions", "-tables", "-verbose", "-customproperties", "-liststyles", "<source>.config" })
            {
                Assert.Contains(argument, output);
            }
        }

        [Fact]
        public void Liststyles_prints_the_templates_paragraph_and_table_styles()
        {
            var output = Run(null, "-liststyles", "-template=" + Template);
            // Paragraph styles are listed before the '#### tables styles' heading and table styles
            // after it, each as id # name. InRange from 0 also fails when a line is missing.
            var tables = output.IndexOf("#### tables styles");
            Assert.InRange(output.IndexOf("Heading2 # heading 2"), 0, tables);
            Assert.InRange(output.IndexOf("Description # Description"), 0, tables);
            Assert.True(output.IndexOf("TableGrid # Table Grid") > tables);
        }

        [Fact]
        public void A_report_of_the_example_assembly()
        {
            // A fresh GUID name keeps runs from clashing.
            var output = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".docx");
            try
            {
                // The headings mix a style name, heading 2, with ids, and the expected Heading2
                // shows that names resolve to ids. Nowhere is no style in the template, and the
                // console reports it.
                var console = Run(null, "-source=" + Source, "-output=" + output, "-template=" + Template, "-headings=Heading1;heading 2;Heading3",
                    "-specifications=Specification", "-descriptions=Nowhere", "-tables=TableGrid", "-customproperties=Team:Blue,Stage:2");
                Assert.Contains("Unknown style : Nowhere", console);
                using (var document = WordprocessingDocument.Open(output, false))
                {
                    var body = document.MainDocumentPart.Document.Body;
                    var headings = body.Elements<Paragraph>().Where(p => Style(p) != null && Style(p).StartsWith("Heading")).Select(p => Style(p) + ":" + p.InnerText);
                    // Heading levels follow the report metadata: folders at level 1, specification
                    // files at level 2 and their specifications at level 3, in listing order.
                    Assert.Equal(new[] { "Heading1:Calculations", "Heading2:Calculator", "Heading3:Addition", "Heading3:Shopping", "Heading2:Memory",
                                         "Heading3:Remembering", "Heading1:Web shop", "Heading2:Shop", "Heading3:Finding the calculator" }, headings);

                    var enter = body.Elements<Paragraph>().First(p => p.InnerText == "Enter 2 plus 3");
                    Assert.Equal("Specification", Style(enter));
                    // A fluent row is split into runs: keyword text keeps its spaces and each
                    // value is a run of its own.
                    Assert.Equal(new[] { "Enter ", "2", " plus ", "3" }, enter.Elements<Run>().Select(r => r.InnerText));

                    var tables = body.Elements<Table>().ToList();
                    Assert.Equal(2, tables.Count);
                    // Each row's InnerText joins its cell texts with no separator, so 20, 22, 42
                    // reads 202242.
                    Assert.Equal(new[] { "FirstSecondSum?", "123", "202242" }, tables[0].Elements<TableRow>().Select(r => r.InnerText));
                    Assert.Equal("TableGrid", tables[0].GetFirstChild<TableProperties>().TableStyle.Val.Value);
                    // This matches the one image line in the example specifications.
                    Assert.Single(document.MainDocumentPart.ImageParts);

                    var properties = document.CustomFilePropertiesPart.Properties.Elements<CustomDocumentProperty>().ToDictionary(p => p.Name.Value, p => p.InnerText);
                    // AssemblyName is set alongside the -customproperties pairs, which are given
                    // as name:value items separated by commas.
                    Assert.Equal("Expect.Example", properties["AssemblyName"]);
                    Assert.Equal("Blue", properties["Team"]);
                    Assert.Equal("2", properties["Stage"]);
                }
            }
            finally
            {
                // File.Delete does not throw when the run wrote nothing.
                File.Delete(output);
            }
        }

        [Fact]
        public void Settings_left_empty_come_from_the_source_config()
        {
            // With no -output argument, the report lands as Specifications.docx in the working
            // folder.
            var output = Path.Combine(ExampleBin, "Specifications.docx");
            try
            {
                // Only the source is given, so run from its folder, the remaining settings come
                // from Expect.Example.dll.config there.
                Run(ExampleBin, "-source=Expect.Example.dll");
                using (var document = WordprocessingDocument.Open(output, false))
                {
                    var paragraphs = document.MainDocumentPart.Document.Body.Elements<Paragraph>().ToList();
                    Assert.Equal("Heading3", Style(paragraphs.First(p => p.InnerText == "Addition")));
                    Assert.Equal("Description", Style(paragraphs.First(p => p.InnerText == "Adding two numbers shows their sum.")));
                    Assert.Equal("TableGrid", document.MainDocumentPart.Document.Body.Elements<Table>().First().GetFirstChild<TableProperties>().TableStyle.Val.Value);
                }
            }
            finally
            {
                File.Delete(output);
            }
        }

        [Fact]
        public void A_source_config_without_an_expect_section_leaves_the_arguments_as_given()
        {
            // A private copy lets the test write its own .config without touching the example's.
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            try
            {
                var source = Path.Combine(folder, "Expect.Example.dll");
                File.Copy(Source, source);
                // This config has appSettings but no expect section, so the arguments alone must
                // set the styles.
                File.WriteAllText(source + ".config", "<?xml version=\"1.0\"?><configuration><appSettings><add key=\"Shop\" value=\"local\"/></appSettings></configuration>");
                var output = Path.Combine(folder, "Report.docx");
                Run(folder, "-source=" + source, "-output=" + output, "-template=" + Template, "-headings=Heading1;Heading2;Heading3",
                    "-specifications=Specification", "-descriptions=Description", "-tables=TableGrid");
                using (var document = WordprocessingDocument.Open(output, false))
                {
                    Assert.Contains(document.MainDocumentPart.Document.Body.Elements<Paragraph>(), p => Style(p) == "Heading3" && p.InnerText == "Addition");
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void A_missing_argument_or_source_file_writes_nothing()
        {
            var output = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".docx");
            // With no output argument, the program reports the missing argument and writes
            // nothing.
            Assert.Contains("output argument is required", Run(null, "-source=" + Path.Combine(Path.GetTempPath(), "none.dll"), "-template=" + Template));
            Assert.Contains("source file \"/nowhere/specs.dll\" not found",
                            Run(null, "-source=/nowhere/specs.dll", "-output=" + output, "-template=" + Template, "-headings=Heading1"));
            // Neither failing run may create the output file.
            Assert.False(File.Exists(output));
        }

        private static string Style(Paragraph paragraph)
        {
            // Paragraphs with no properties or no style id give null instead of throwing.
            return paragraph.ParagraphProperties?.ParagraphStyleId?.Val.Value;
        }
    }
}
