/*
 * Lets a component receive a CodeDomHelper through a settable property.
 */
using System.CodeDom;
using System.CodeDom.Compiler;
using Expect.Core.IO;
using System.Xml.Serialization;

namespace Expect.Core.CodeGen
{
    public interface ICodeDomHelperRequired
    {
        CodeDomHelper CodeDomHelper { get; set; }
    }
}
