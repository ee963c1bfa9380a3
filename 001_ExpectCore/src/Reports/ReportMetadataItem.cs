namespace Expect.Core.Reports
{
    /// <summary>
    /// One folder or file of a report listing.
    /// </summary>
    public class ReportMetadataItem
    {
        public ReportItemKind Kind { get; set; }

        public string Name { get; set; }
    }
}
