/*
 * Reads the attributes of one token entry. The token text is required and is the key of
 * ReportTokenElementCollection, while the three style flags are optional.
 */
using System.Configuration;

namespace Expect.Core.Config
{
    /// <summary>
    /// A token of text, written bold, underlined or in italics.
    /// </summary>
    public class ReportTokenElement : ConfigurationElement
    {
        [ConfigurationProperty("token", IsRequired = true, IsKey = true)]
        public string Token
        {
            get { return (string)this["token"]; }
        }

        [ConfigurationProperty("bold", IsRequired = false)]
        public bool Bold
        {
            // Like Underline and Italic, this reads false when the attribute is absent, because
            // false is the default value of a bool property.
            get { return (bool)this["bold"]; }
        }

        [ConfigurationProperty("underline", IsRequired = false)]
        public bool Underline
        {
            get { return (bool)this["underline"]; }
        }

        [ConfigurationProperty("italic", IsRequired = false)]
        public bool Italic
        {
            get { return (bool)this["italic"]; }
        }
    }
}
