/*
 * Distinguishes folder entries from file entries in a report.
 */
namespace Expect.Core.Reports
{
    public enum ReportItemKind
    {
        Folder,
        File
    }
}
