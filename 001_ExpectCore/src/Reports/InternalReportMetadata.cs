namespace Expect.Core.Reports
{
    /// <summary>
    /// The listing that a reader fills, before it becomes a generated class.
    /// </summary>
    internal class InternalReportMetadata : ReportMetadataBase
    {
        public override void Initialize()
        {
        }
    }
}
