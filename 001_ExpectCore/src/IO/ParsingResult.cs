using System.Linq;
using Expect.Core;
namespace Expect.Core.IO
{
    /// <summary>
    /// Value object to store parsing results from IO
    /// </summary>
    public class ParsingResult
    {
        /// <summary>
        /// Specification loaded
        /// </summary>
        public SpecificationDefinition Specification
        {
            get;
            set;
        }

        /// <summary>
        /// the parsed container base class name
        /// </summary>
        public string ContainerBaseClass
        {
            get;
            set;
        }

        /// <summary>
        /// Name of another specification whose setup is pulled in. Null or empty means no call is
        /// generated.
        /// </summary>
        public string GetSetupFrom
        {
            get;
            set;
        }

        /// <summary>
        /// Name of another specification whose teardown is pulled in after this file's own. Null or
        /// empty means no call.
        /// </summary>
        public string GetTeardownFrom
        {
            get;
            set;
        }
    }
}
