namespace Expect.Core
{
    /// <summary>
    /// Summary of the current process's execution, which a report writer renders.
    /// </summary>
    public class ExecutionSummary
    {
    }
}
