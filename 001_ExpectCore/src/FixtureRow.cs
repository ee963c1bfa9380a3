/*
 * Models one fixture table row as a runnable list of cells, built from plain text or from expected
 * values. The row can be read back in several ways: as display text for debugging and error
 * headers, as a plain space-joined string, as a name-to-text map keyed by a header definition, or
 * split into alternating fluent name parts and arguments. Success state comes from the inherited
 * Status.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Expect.Core.BaseClasses;

namespace Expect.Core
{
    [Serializable]
    [DebuggerDisplay("{RowAsText}:{IsSuccessful}")]
    public class FixtureRow : RunnableList<FixtureCell>
    {
        private ParsingMetaData metaData;
        public ParsingMetaData MetaData { get => metaData; internal set => metaData = value; }
        /// <summary>
        /// Joins each cell's DisplayText with " | ", so cells "a" and "b" give "a | b";
        /// DebuggerDisplay and the error headers both use this.
        /// </summary>
        public string RowAsText
        {
            get {
                var sb = new StringBuilder();
                foreach (var cel in Cells)
                {
                    if (sb.Length > 0) sb.Append(" | ");
                    sb.Append(cel.DisplayText);
                }

                return sb.ToString();
            }
        }
        public IList<FixtureCell> Cells
        {
            get { return ChildElements; }
        }

        public FixtureRow()
        {
        }
        public FixtureRow(string[] cellsText)
        {
            foreach (var txt in cellsText)
            {
                AddCell(txt);
            }
        }

        public FixtureCell AddCell(string txt)
        {
            FixtureCell cell = new FixtureCell { Text = txt };
            Cells.Add(cell);
            return cell;
        }

        /// <summary>
        /// Text is taken from expectedValue.ToString(), so a null expectedValue throws a
        /// NullReferenceException before any cell is added.
        /// </summary>
        public FixtureCell AddCell(object expectedValue)
        {
            FixtureCell cell = new FixtureCell {  ExpectedValue = expectedValue, Text =expectedValue.ToString()};
            Cells.Add(cell);
            return cell;
        }

        /// <summary>
        /// Copies cell texts from fromIndex to the end; with 4 cells and fromIndex 1 the array
        /// holds 3 entries. fromIndex must lie between 0 and Count.
        /// </summary>
        public string[] GetArray(int fromIndex)
        {
            var arr = new string[Count - fromIndex];
            for (var i = fromIndex; i < Count; i++)
            {
                arr[i - fromIndex] = this[i].Text;
            }
            return arr;
        }

        /// <summary>
        /// A null Success means the row was never resolved, and false means it failed; both return
        /// a header with the row text, while a passing row returns an empty string.
        /// </summary>
        protected override string ElementErrorHeader()
        {
            if (!this.Status.Success.HasValue)
            {
                return string.Format("The row was not properly resolved : {0}", RowAsText);
            }
            if (!this.Status.Success.Value) 
            {
               return  string.Format("Row failed : {0}", RowAsText);
            }
            return string.Empty;
        }

        internal RowData GetRowData(List<string> definition)
        {
            var dict = new RowData();
            for (var i = 0; i < definition.Count; i++)
            {
                // if the model doesnt match the fixture, just dont add it and ignore!!
                if (Cells.Count < definition.Count) continue;
                dict.Add(definition[i], Cells[i].Text);
            }
            return dict;
        }

        /// <summary>
        /// Yields the even-indexed cells; for "Given | 5 | items" the names are "Given" and
        /// "items", and ArgsForFluent yields "5".
        /// </summary>
        public IEnumerable<string> NamesForFluent()
        {
            for (var i = 0; i < Cells.Count; i += 2) yield return Cells[i].Text;
        }

        public IEnumerable<string> ArgsForFluent()
        {
            // Odd cells with null or empty text are skipped, so names and arguments may differ in
            // count.
            for (var i = 1; i < Cells.Count; i += 2)
                if (!string.IsNullOrEmpty(Cells[i].Text))
                    yield return Cells[i].Text;
        }

        /// <summary>
        /// Uses Text and a single space, unlike RowAsText, which uses DisplayText and " | ".
        /// </summary>
        public string AsText()
        {
            var sb = new StringBuilder();
            foreach (var cell in Cells)
            {
                if (sb.Length > 0) sb.Append(" ");
                sb.Append(cell.Text);
            }
            return sb.ToString();
        }
    }
}
