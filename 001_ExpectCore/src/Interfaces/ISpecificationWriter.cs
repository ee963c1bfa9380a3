/*
 * Writes a specification to a stream, optionally with execution results and standalone rendering.
 */
using System.IO;
namespace Expect.Core.Interfaces
{
    public interface ISpecificationWriter
    {
        void Write(Stream stream, SpecificationDefinition specification, bool renderExecutionResult, bool renderStandalone);
    }
}
