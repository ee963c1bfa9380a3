/*
 * Categories of fixture format error, including an invalid cell count.
 */
namespace Expect.Core.Errors
{
    public enum FixtureFormatErrorKind
    {
        Miscellaneous,
        NumberOfCellsInvalid
    }
}
