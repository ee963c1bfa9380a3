/*
 * Reads the attributes of one bloc entry. All three attributes are required, and StartToken is
 * also the key that ReportBlocElementCollection uses to tell one bloc from another.
 */
using System.Configuration;

namespace Expect.Core.Config
{
    /// <summary>
    /// A bloc of text between two tokens, written with a style.
    /// </summary>
    public class ReportBlocElement : ConfigurationElement
    {
        [ConfigurationProperty("startToken", IsRequired = true, IsKey = true)]
        public string StartToken
        {
            get { return (string)this["startToken"]; }
        }

        [ConfigurationProperty("endToken", IsRequired = true)]
        public string EndToken
        {
            get { return (string)this["endToken"]; }
        }

        [ConfigurationProperty("styleName", IsRequired = true)]
        public string StyleName
        {
            get { return (string)this["styleName"]; }
        }
    }
}
