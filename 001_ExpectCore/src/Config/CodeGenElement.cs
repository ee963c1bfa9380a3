using System.Configuration;

namespace Expect.Core.Config
{
    public class CodeGenElement : ConfigurationElement
    {
        /// <summary>
        /// Optional attribute; when absent the getter returns null, so callers must handle a
        /// missing provider name.
        /// </summary>
        [ConfigurationProperty("unitTestProvider", IsRequired = false)]
        public string UnitTestProvider
        {
            get { return (string)this["unitTestProvider"]; }
            set { this["unitTestProvider"] = value; }
        }

        /// <summary>
        /// Optional too; the key is lowercase here, unlike the camel-cased unitTestProvider, and
        /// must match exactly in the config file.
        /// </summary>
        [ConfigurationProperty("containerbaseclass", IsRequired = false)]
        public string ContainerBaseClass
        {
            get { return (string)this["containerbaseclass"]; }
            set { this["containerbaseclass"] = value; }
        }

    }
}
