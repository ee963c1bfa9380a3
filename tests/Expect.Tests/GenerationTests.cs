/*
 * Tests the specification text reader and the code generators against the example project. They
 * parse a text into its specification tree, regenerate the example test classes and report
 * metadata and compare them with the checked-in files, and switch the unit test provider.
 * Generator parses an example .expect file and wraps it in a test generator configured like the
 * example project.
 */
using System.IO;
using System.Linq;
using Expect.Core.CodeGen;
using Expect.Core.Config;
using Expect.Core.Errors;
using Expect.Core.Fixtures;
using Expect.Core.IO;
using Expect.Core.Reports;
using Microsoft.CSharp;
using Xunit;

namespace Expect.Tests
{
    public class GenerationTests
    {
        [Fact]
        public void Reading_a_specification_text_gives_its_tree()
        {
            var text = "@containerbase My.Base\n@setupfrom Other\n@teardownfrom Last\nDescription\nroot text\n\n@setup\nSwitch on | 0 |\n# a comment\n@specification First one\nEnter | 2 |  plus | 3\n#img images/a.png\n@teardown\nSwitch off\n@frobnicate now";
            var result = new TextSpecificationReader().ReadSpecification("Calc", text);

            var root = result.Specification;
            Assert.Equal("Calc", root.Name);
            Assert.Equal("My.Base", result.ContainerBaseClass);
            Assert.Equal("Other", result.GetSetupFrom);
            Assert.Equal("Last", result.GetTeardownFrom);
            // The root fixture's first row is the Description line, so it is skipped.
            Assert.Equal(new[] { "root text" }, root.Fixtures.Single().Rows.Skip(1).Single().Select(c => c.Text));
            Assert.Equal(new[] { "Switch on", "0" }, root.Setup.Fixtures.Single().Rows.Single().Select(c => c.Text));
            Assert.Equal(8, root.Setup.Fixtures[0].Rows[0].MetaData.LineNumber);

            var first = root.ChildSpecs.Single();
            Assert.Equal("First one", first.Name);
            Assert.Same(root, first.ParentSpecification);
            Assert.Equal(new[] { "Enter", "2", "plus", "3" }, first.Fixtures[0].Rows[0].Select(c => c.Text));
            Assert.Equal(11, first.Fixtures[0].Rows[0].MetaData.LineNumber);
            // The #img line becomes a second fixture of the image description type.
            Assert.Equal(typeof(ImageDescriptionFixture), first.Fixtures[1].ClassType);
            Assert.Equal("images/a.png", first.Fixtures[1].Rows[0][0].Text);
            Assert.Equal("Switch off", root.Teardown.Fixtures[0].Rows[0][0].Text);
            Assert.Equal(ElementNotFoundError.Keyword("@frobnicate"), root.Teardown.Status.Errors.Single());
        }

        [Fact]
        public void Generating_the_example_files_reproduces_the_checked_in_classes()
        {
            var config = ExpectConfigurationSection.ReadFromContent(File.ReadAllText(Example.File("App.config"))).CodeGen;
            foreach (var name in new[] { "Calculator", "Memory", "Shop" })
            {
                var generator = Generator(name, config);
                Assert.Equal(File.ReadAllText(Example.File("Specs/" + name + ".expect.cs")), generator.Execute());
                // Only the container text before its first closing brace has to open the
                // hand-written file, so members added inside the class keep the match.
                Assert.StartsWith(generator.ExecuteContainer().Split('}')[0], File.ReadAllText(Example.File("Specs/" + name + ".cs")));
            }

            var nunit = Generator("Calculator", config).Execute();
            // This is an MsTest setup with a custom container base. Each pair below holds the
            // NUnit form and the MsTest form, and each output must contain its own form and lack
            // the other.
            var msTest = Generator("Calculator", new CodeGenElement { UnitTestProvider = "MsTest", ContainerBaseClass = "My.Base" }).Execute();
            foreach (var pair in new[] { new[] { "[TestFixture()]", "[TestClass()]" }, new[] { "[SetUp()]", "[TestInitialize()]" },
                                         new[] { "[TearDown()]", "[TestCleanup()]" }, new[] { "[Test()]", "[TestMethod()]" },
                                         new[] { "Assert.Ignore(", "Assert.Inconclusive(" }, new[] { "using NUnit.Framework;", "using Microsoft.VisualStudio.TestTools.UnitTesting;" },
                                         new[] { ": Expect.Core.AbstractSpecificationContainer", ": My.Base" } })
            {
                Assert.Contains(pair[0], nunit);
                Assert.DoesNotContain(pair[1], nunit);
                Assert.Contains(pair[1], msTest);
                Assert.DoesNotContain(pair[0], msTest);
            }
        }

        [Fact]
        public void The_generated_report_metadata_lists_the_folders_and_files_in_order()
        {
            var metadata = new Expect.Example.Specs.ReportMetadata();
            metadata.Initialize();
            // Items come back in the order Initialize added them.
            Assert.Equal(new[] { "Folder:Calculations", "File:Calculator", "File:Memory", "Folder:Web shop", "File:Shop" },
                         metadata.Select(i => i.Kind + ":" + i.Name));

            var listing = Example.File("Specs/Report.reportdata");
            var info = new GenerationInfo { CodeFileNameSpace = "Expect.Example.Specs", Provider = new CSharpCodeProvider(), CodeFilePath = listing, ProjectFolder = Example.ProjectFolder };
            // Regenerating from the .reportdata listing must reproduce the checked-in .cs file
            // beside it.
            Assert.Equal(File.ReadAllText(listing + ".cs"), ReportMetadataGenerator.Execute(info, "Report", File.ReadAllText(listing)));
        }

        /// <summary>
        /// Both CodeFileName and the specification name come from name, which must match an .expect
        /// file under Specs.
        /// </summary>
        private static ExpectTestGenerator Generator(string name, CodeGenElement config)
        {
            var path = Example.File("Specs/" + name + ".expect");
            var info = new GenerationInfo
            {
                CodeFileNameSpace = "Expect.Example.Specs",
                Provider = new CSharpCodeProvider(),
                CodeFileName = name,
                CodeFilePath = path,
                ProjectFolder = Example.ProjectFolder,
                Config = config
            };
            return new ExpectTestGenerator(info, new TextSpecificationReader().ReadSpecification(name, File.ReadAllText(path)));
        }
    }
}
