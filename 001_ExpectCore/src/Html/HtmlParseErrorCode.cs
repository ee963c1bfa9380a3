/*
 * Codes for the kinds of error found while parsing HTML.
 */
namespace Expect.Core.Html
{
    public enum HtmlParseErrorCode
    {
        TagNotClosed,
        TagNotOpened,
        CharsetMismatch,
        EndTagNotRequired,
        EndTagInvalidHere,
    }
}
