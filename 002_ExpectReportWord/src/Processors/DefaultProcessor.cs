/*
 * Writes one fixture into the Word document, choosing the layout from the fixture's class. A class
 * implementing ITableFixtureFormat becomes a table. A DescriptionFixture class becomes a paragraph
 * per row in the descriptions style, and anything else a paragraph per row in the specifications
 * style. In text rows, odd-indexed cells are formatted as parameters, and heading levels map onto
 * the configured heading styles, clamped at the last one. Document, Fixture, Configuration and
 * ResolveStyle must be set before Apply runs.
 */
using System;
using System.Linq;
using System.Reflection;

using Expect.Core;
using Expect.Core.Fixtures;
using Expect.Core.Interfaces;

using DocumentFormat.OpenXml.Packaging;
using DW = DocumentFormat.OpenXml.Wordprocessing;
using DocumentFormat.OpenXml;

namespace Expect.Report.Word.Processors
{
    /// <summary>
    /// Apply is virtual so derived processors can replace the fixture dispatch while reusing the
    /// writers below.
    /// </summary>
    public class DefaultProcessor : IProcessor
    {
        /// <summary>
        /// The order of tests matters. A class that both implements ITableFixtureFormat and derives
        /// from DescriptionFixture is written as a table. A fixture without a class falls to the
        /// specifications style.
        /// </summary>
        public virtual void Apply()
        {
            // if the fixture implementation is a table fixture format
            if (Fixture.HasClass
                 && Fixture.ClassType.GetInterfaces().Any(t => t == typeof(ITableFixtureFormat)))
            {
                GenerateTableFixture();
            }
            else if (Fixture.HasClass && typeof(DescriptionFixture).IsAssignableFrom(Fixture.ClassType))
            {
                GenerateTextFixture(Configuration.DescriptionsStyle);
            }
            else
            {
                GenerateTextFixture(Configuration.SpecificationsStyle);
            }
        }

        /// <summary>
        /// The definition row is written first, but only for a fixture with a class. Then every row
        /// follows in order, each as its own paragraph in the given style.
        /// </summary>
        public void GenerateTextFixture(string stylename)
        {

            if (Fixture.HasClass && Fixture.Definition != null)
            {
                WriteFixtureMethodRow(Fixture.Definition, stylename);
            }
            foreach (FixtureRow row in this.Fixture.Rows)
            {
                WriteFixtureMethodRow(row, stylename);
            }
        }

        /// <summary>
        /// A one-cell row is plain text, while longer rows alternate fixture wording (even index)
        /// and parameters (odd index). For cells "Add", "2", "and", "3" the paragraph reads "Add ",
        /// parameter 2, " and ", parameter 3. Spaces are added only toward neighbours, so the outer
        /// side of the first and last cells gets none. A row with no cells leaves the paragraph
        /// without runs.
        /// </summary>
        public void WriteFixtureMethodRow(FixtureRow row, string stylename)
        {
            var paragraph = OpenXMLHelpers.NewParagraph(Document, ResolveStyle(stylename));
            if (row.Cells.Count == 1)
            {
                AddText(paragraph, row.Cells[0].Text);
            }
            else
            {
                for (int i = 0; i < row.Cells.Count; i++)
                {
                    // even cell is part of fixture
                    if (i % 2 == 0)
                    {
                        if (i == 0) AddText(paragraph, row.Cells[i].Text + " ");
                        else if (i == row.Cells.Count - 1) AddText(paragraph, " " + row.Cells[i].Text);
                        else
                            AddText(paragraph, " " + row.Cells[i].Text + " ");
                    }
                    else
                    {
                        AddTextParameter(paragraph, row.Cells[i].Text);
                    }
                }
            }
        }

        /// <summary>
        /// Space is Preserve so the leading and trailing spaces added by WriteFixtureMethodRow
        /// survive instead of being collapsed by Word.
        /// </summary>
        public void AddText(DW.Paragraph pr, string text)
        {
            DW.Run run = new DW.Run();
            run.Append(
                new DW.Text(text) { Space = SpaceProcessingModeValues.Preserve }
            );
            pr.Append(run);
        }

        /// <summary>
        /// Bold, underline and italic are each taken from the configuration, in that order. With
        /// all three off, the run still carries an empty properties element.
        /// </summary>
        public void AddTextParameter(DW.Paragraph pr, string text)
        {
            DW.Run run = new DW.Run();
            DW.RunProperties runProperties1 = new DW.RunProperties();
            if (Configuration.Parameters.Bold)
            {
                DW.Bold bold1 = new DW.Bold();
                runProperties1.Append(bold1);
            }
            if (Configuration.Parameters.Underlined)
            {
                DW.Underline underline1 = new DW.Underline() { Val = DW.UnderlineValues.Single };
                runProperties1.Append(underline1);
            }
            if (Configuration.Parameters.Italic)
            {
                DW.Italic italic1 = new DW.Italic();
                runProperties1.Append(italic1);
            }
            run.Append(runProperties1);
            run.Append(new DW.Text(text));
            pr.Append(run);
        }

        /// <summary>
        /// A null heading gives a null style name, which is still passed through ResolveStyle.
        /// </summary>
        public void AddParagraph(string text, int? heading)
        {
            string styleName = this.GetStyleName(heading);
            OpenXMLHelpers.AddParagraph(Document, text, ResolveStyle(styleName));
        }

        public string GetStyleName(int? heading)
        {
            return GetStyleName(this.Configuration, heading);
        }

        /// <summary>
        /// Writes the definition row as a specifications paragraph, then a centred table with one
        /// row per fixture row and one cell per fixture cell. Each cell holds a single unstyled
        /// run. The table is appended to the body before its rows are filled; the rows still land
        /// in the document because they are added to that same element.
        /// </summary>
        public void GenerateTableFixture()
        {
            WriteFixtureMethodRow(Fixture.Definition, Configuration.SpecificationsStyle);
            DW.Table table = new DW.Table();

            DW.TableProperties tblProperties = new DW.TableProperties();

            // The table style is set only when one is configured. An empty name leaves the table
            // with just the centre justification.
            if (!string.IsNullOrEmpty(this.Configuration.TablesStyle))
            {
                DW.TableStyle tableStyle = new DW.TableStyle() { Val = ResolveStyle(Configuration.TablesStyle) };

                tblProperties.Append(tableStyle);
            }

            DW.TableJustification tableJustification = new DW.TableJustification() { Val = DW.TableRowAlignmentValues.Center };

            tblProperties.Append(tableJustification);

            table.Append(tblProperties);

            var arg = OpenXMLHelpers.NewParagraph(Document, ResolveStyle(Configuration.SpecificationsStyle));

            Document.MainDocumentPart.Document.Body.Append(table);
            for (int i = 0; i < Fixture.Rows.Count; i++)
            {
                DW.TableRow tableRow = new DW.TableRow();

                table.Append(tableRow);
                foreach (var cell in Fixture.Rows[i].Cells)
                {
                    DW.TableCell cell2 = new DW.TableCell();

                    tableRow.Append(cell2);

                    DW.Paragraph paragraph = new DW.Paragraph();
                    DW.Run run = new DW.Run();

                    run.Append(new DW.Text(cell.Text));

                    paragraph.Append(run);
                    cell2.Append(paragraph);
                }
            }
        }

        /// <summary>
        /// Heading levels index HeadingStyles directly, and any level past the end uses the last
        /// entry. With three styles, level 1 gives entry 1 and level 5 gives entry 2. No heading
        /// gives null.
        /// </summary>
        public static string GetStyleName(ReportConfiguration conf, int? heading)
        {
            string styleName = null;
            if (heading.HasValue)
            {
                if (heading.Value >= conf.HeadingStyles.Length)
                {
                    styleName = conf.HeadingStyles[conf.HeadingStyles.Length - 1];
                }
                else
                {
                    styleName = conf.HeadingStyles[heading.Value];
                }
            }
            return styleName;
        }

        public Assembly TargetAssembly { get; set; }

        /// <summary>
        /// Maps a configured style name to the style value written into paragraphs and tables.
        /// </summary>
        public Func<string, string> ResolveStyle { get; set; }

        public ReportConfiguration Configuration { get; set; }

        public WordprocessingDocument Document { get; set; }
        /// <summary>
        /// The fixture being written. Its ClassType decides the layout in Apply.
        /// </summary>
        public Expect.Core.FixtureDefinition Fixture { get; set; }
    }
}
