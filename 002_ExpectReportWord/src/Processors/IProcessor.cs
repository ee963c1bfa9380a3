using System;
using System.Reflection;
using DocumentFormat.OpenXml.Packaging;
using Expect.Core;

namespace Expect.Report.Word.Processors
{
    /// <summary>
    /// Writes one fixture into the document.
    /// </summary>
    public interface IProcessor
    {
        Assembly TargetAssembly { get; set; }

        Func<string, string> ResolveStyle { get; set; }

        ReportConfiguration Configuration { get; set; }

        WordprocessingDocument Document { get; set; }

        FixtureDefinition Fixture { get; set; }

        void Apply();
    }

    /// <summary>
    /// A processor made for the fixtures of class T.
    /// </summary>
    public interface IProcessor<T> : IProcessor
    {
    }
}
