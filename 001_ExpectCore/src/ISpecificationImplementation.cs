using Expect.Core.Interfaces;
namespace Expect.Core
{
    /// <summary>
    /// reprent an implementation of a specification 
    /// </summary>
    public interface ISpecificationImplementation : IContextConsumer
    {
        /// <summary>
        /// Access the execution context
        /// </summary>
        new IExecutionContext Context
        {
            // Redeclared with new over IContextConsumer.Context. One public property in an
            // implementing class satisfies both.
            get;
            set;
        }
    }
}
