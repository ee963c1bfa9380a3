namespace Expect.Core.Fixtures
{
    /// <summary>
    /// An "#img path" line: its one row holds the path of an image that the report embeds. It
    /// passes like a description.
    /// </summary>
    public class ImageDescriptionFixture : DescriptionFixture
    {
    }
}
