/*
 * Maps a line in a specification file back to the fixture or row defined there, using the line
 * numbers kept in row metadata.
 */
using Expect.Core;

namespace Expect.VisualStudio.Extensions
{
    static class SpecificationHelpers
    {
        /// <summary>
        /// Searches in order Setup, own fixtures, child specifications (recursively) and Teardown,
        /// returning the first hit or null.
        /// </summary>
        public static FixtureDefinition GetFixtureAtLine(this SpecificationDefinition spec, string linetext, int linenumber)
        {
            FixtureDefinition adoc = null;
            if (spec.Setup != null)
            {
                adoc = spec.Setup.GetFixtureAtLine(linetext, linenumber);
                if (adoc != null)
                    return adoc;
            }

            FixtureRow tr;
            foreach (var child in spec.Fixtures)
            {
                tr = null;
                foreach (var row in child.Rows)
                {
                    // Rows without metadata are skipped, since they have no line number to
                    // compare.
                    if (row.MetaData != null && row.MetaData.LineNumber == linenumber)
                    {
                        return child;
                    }
                    tr = row;
                }

                if (tr != null && tr.MetaData != null && tr.MetaData.LineNumber + 1 == linenumber && string.IsNullOrEmpty(linetext))
                {
                    return child;
                }
            }

            foreach (var element in spec.ChildSpecs)
            {
                adoc = element.GetFixtureAtLine(linetext, linenumber);
                if (adoc != null)
                    return adoc;
            }

            if (spec.Teardown != null)
            {
                adoc = spec.Teardown.GetFixtureAtLine(linetext, linenumber);
                if (adoc != null)
                    return adoc;
            }

            // Reaching here means every search failed, so the result is null.
            return adoc;
        }

        /// <summary>
        /// Returns the first row whose metadata line number equals the given line, or null when
        /// none matches.
        /// </summary>
        public static FixtureRow GetRowAtLine(this FixtureDefinition fixture, int linenumber)
        {
            FixtureRow retval = null;
            foreach (FixtureRow row in fixture.Rows)
            {
                if (row.MetaData != null && row.MetaData.LineNumber == linenumber)
                    return row;
            }
            return retval;
        }
    }
}
