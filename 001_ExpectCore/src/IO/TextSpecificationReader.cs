/*
 * Turns the text of a specification file into a ParsingResult whose root SpecificationDefinition
 * holds fixtures built row by row. ReadSpecification walks the lines in order, keeping the
 * specification being filled and the fixture being filled. Image lines, keywords and blank lines
 * close the current fixture, so the next row starts a new one. Keyword lines go through
 * ReadKeyword, which may switch to a new child, setup or teardown specification, or record a
 * setting on the result. A stream is read whole and handed to the string overload.
 */
using System.IO;
using System.Linq;
using Expect.Core.BaseClasses;
using Expect.Core.Errors;
using Expect.Core.Fixtures;
using Expect.Core.Interfaces;

namespace Expect.Core.IO
{
    /// <summary>
    /// Reads the text of a .expect file. Non-blank lines are fixture rows whose cells are
    /// separated by '|'; a blank line ends the fixture. Lines starting with '#' are comments,
    /// except "#img path", and lines starting with '@' are keywords.
    /// </summary>
    public class TextSpecificationReader : ISpecificationReader
    {
        private const string ImageToken = "#img ";
        private readonly INameProvider _nameProvider = new DefaultNameProvider();

        public ParsingResult ReadSpecification(string inputname, Stream s)
        {
            using (var reader = new StreamReader(s))
            {
                return ReadSpecification(inputname, reader.ReadToEnd());
            }
        }

        public ParsingResult ReadSpecification(string inputname, string s)
        {
            var result = new ParsingResult { Specification = new SpecificationDefinition { Name = inputname } };
            var spec = result.Specification;
            FixtureDefinition fixture = null;
            // Replacing "\r\n" first keeps a trailing '\r' out of each line's raw Content; a lone
            // '\r' is not a line break here.
            var lines = s.Replace("\r\n", "\n").Split('\n');
            for (var i = 0; i < lines.Length; i++)
            {
                var trimmed = lines[i].Trim();
                // Line numbers are 1-based: the third line (i = 2) gets 3.
                var metaData = new ParsingMetaData { LineNumber = i + 1, Content = lines[i], TrimmedContent = trimmed };
                // Tested before the '#' comment case, which would otherwise swallow image lines;
                // "#img" with no space after it is a plain comment.
                if (trimmed.StartsWith(ImageToken))
                {
                    spec.AddFixture<ImageDescriptionFixture>().WithRow(metaData, trimmed.Substring(ImageToken.Length).Trim());
                    fixture = null;
                }
                else if (trimmed.StartsWith("@"))
                {
                    // The specification may change here, so the fixtures that follow go to the one
                    // returned.
                    spec = ReadKeyword(result, spec, trimmed);
                    fixture = null;
                }
                else if (trimmed.Length == 0)
                {
                    fixture = null;
                }
                else if (!trimmed.StartsWith("#"))
                {
                    // The first row after a break starts a fixture in the current specification;
                    // later rows join it.
                    fixture = fixture ?? spec.AddFixture();
                    fixture.WithRow(metaData, ReadCells(trimmed));
                }
            }
            return result;
        }

        /// <summary>
        /// Cells are trimmed, and the empty cell after a trailing '|' is dropped.
        /// </summary>
        private static string[] ReadCells(string line)
        {
            var cells = line.Split('|').Select(c => c.Trim());
            // "a | b |" splits into "a", "b", "" and gives {"a", "b"}; "a | b" gives the same two
            // cells.
            return (line.EndsWith("|") ? cells.Take(cells.Count() - 1) : cells).ToArray();
        }

        /// <summary>
        /// Returns the specification that the next fixtures belong to.
        /// </summary>
        private SpecificationDefinition ReadKeyword(ParsingResult result, SpecificationDefinition current, string line)
        {
            var root = result.Specification;
            // The argument is the trimmed text after the first space or tab, empty when there is
            // none: "@specification Login" gives "Login".
            var separator = line.IndexOfAny(new[] { ' ', '\t' });
            var argument = separator < 0 ? string.Empty : line.Substring(separator).Trim();

            // New specifications, setups and teardowns always hang from the root, never from the
            // current one, so sections don't nest; a second @setup replaces the first.
            if (_nameProvider.IsAKeywordFor("specification", line))
            {
                var child = new SpecificationDefinition { Name = argument, ParentSpecification = root };
                root.ChildSpecs.Add(child);
                return child;
            }
            if (_nameProvider.IsAKeywordFor("setup", line))
                return root.Setup = new SpecificationDefinition { Name = "Setup", ParentSpecification = root };
            if (_nameProvider.IsAKeywordFor("teardown", line))
                return root.Teardown = new SpecificationDefinition { Name = "Teardown", ParentSpecification = root };

            // These keywords only store their argument on the result and keep the current
            // specification. Anything else is reported on it by its first word, so "@foo bar"
            // reports "@foo".
            if (_nameProvider.IsAKeywordFor("setupfrom", line))
                result.GetSetupFrom = argument;
            else if (_nameProvider.IsAKeywordFor("teardownfrom", line))
                result.GetTeardownFrom = argument;
            else if (_nameProvider.IsAKeywordFor("containerbase", line))
                result.ContainerBaseClass = argument;
            else
                current.Status.AddError(ElementNotFoundError.Keyword(separator < 0 ? line : line.Substring(0, separator)));
            return current;
        }
    }
}
