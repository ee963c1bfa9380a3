namespace Expect.Example.Specs
{
    using Expect.Core;
    using Expect.Core.Reports;
    
    
    // This class is generated, any modification will be lost when the source file is altered
    [ReportMetadataAttribute(Name="Report", Path="Specs/Report.reportdata")]
    public class ReportMetadata : ReportMetadataBase
    {
        
        public override void Initialize()
        {
            AddFolder("Calculations");
            AddFile("Calculator");
            AddFile("Memory");
            AddFolder("Web shop");
            AddFile("Shop");
        }
    }
}
