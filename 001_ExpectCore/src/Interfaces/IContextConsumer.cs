namespace Expect.Core.Interfaces
{
    /// <summary>
    /// Interface for things to get an instance of IExecutionContext
    /// </summary>
    public interface IContextConsumer
    {
        /// <summary>
        /// Settable so the runner can hand the shared execution context to each element.
        /// </summary>
        IExecutionContext Context { get; set; }
    }
}
