using System.CodeDom.Compiler;
using Expect.Core.Config;

namespace Expect.Core.CodeGen
{
    /// <summary>
    /// What a generator needs to know of the file it generates code for.
    /// </summary>
    public class GenerationInfo
    {
        public GenerationInfo()
        {
            Config = new CodeGenElement();
        }

        public string CodeFileNameSpace { get; set; }

        public CodeDomProvider Provider { get; set; }

        /// <summary>
        /// The file's name without extension.
        /// </summary>
        public string CodeFileName { get; set; }

        /// <summary>
        /// The file's full path, which starts with ProjectFolder.
        /// </summary>
        public string CodeFilePath { get; set; }

        public string ProjectFolder { get; set; }

        public CodeGenElement Config { get; set; }
    }
}
