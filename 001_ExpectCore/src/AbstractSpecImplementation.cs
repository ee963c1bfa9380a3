using Expect.Core.Interfaces;

namespace Expect.Core
{
    /// <summary>
    /// Base of specification classes, whose methods the specification's rows call.
    /// </summary>
    public abstract class AbstractSpecImplementation : ISpecificationImplementation
    {
        public IExecutionContext Context { get; set; }
    }
}
