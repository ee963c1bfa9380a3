/*
 * Marks whether a mixed document fragment is code or text.
 */
namespace Expect.Core.Html
{
    public enum MixedCodeDocumentFragmentType
    {
        Code,
        Text
    }
}
