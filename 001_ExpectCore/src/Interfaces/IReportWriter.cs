/*
 * Reports an execution summary and exposes a settable specification writer.
 */
namespace Expect.Core.Interfaces
{
    public interface IReportWriter
    {
        ISpecificationWriter Writer { get; set; }
        void Report(ExecutionSummary summary);
    }
}
