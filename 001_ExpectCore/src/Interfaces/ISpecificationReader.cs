using System.IO;
using System.Linq;
using Expect.Core.IO;
using Expect.Core;
namespace Expect.Core.Interfaces
{
    /// <summary>
    /// Interface to specify the reading capability of a Parser
    /// </summary>
    public interface ISpecificationReader
    {
        /// <summary>
        /// Read a specification from the file at the specified path
        /// </summary>
        /// <param name="inputname"></param>
        /// <returns></returns>
        ParsingResult ReadSpecification(string inputname, Stream s);

        /// <summary>
        /// Read a specification from a string table
        /// </summary>
        /// <param name="inputname"></param>
        /// <param name="s"></param>
        /// <returns></returns>
        ParsingResult ReadSpecification(string inputname, string s);
    }
}
