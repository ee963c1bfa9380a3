using System.Configuration;
using System.Xml.Linq;

namespace Expect.Core.Config
{
    /// <summary>
    /// The expect section of an app.config:
    /// &lt;expect&gt;&lt;codegen unitTestProvider="NUnit" /&gt;&lt;report ... /&gt;&lt;/expect&gt;
    /// </summary>
    public class ExpectConfigurationSection : ConfigurationSection
    {
        [ConfigurationProperty("codegen", IsRequired = false)]
        public CodeGenElement CodeGen
        {
            get { return (CodeGenElement)this["codegen"]; }
        }

        [ConfigurationProperty("report", IsRequired = false)]
        public ReportElement Report
        {
            get { return (ReportElement)this["report"]; }
        }

        /// <summary>
        /// The expect section of the configuration file's text, or null when it has none.
        /// </summary>
        public static ExpectConfigurationSection ReadFromContent(string content)
        {
            var element = XDocument.Parse(content).Root.Element("expect");
            if (element == null)
                return null;

            var section = new ExpectConfigurationSection();
            using (var reader = element.CreateReader())
            {
                section.DeserializeSection(reader);
            }
            return section;
        }
    }
}
