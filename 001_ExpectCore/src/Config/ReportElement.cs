/*
 * Maps the attributes of the report element to typed settings; none of them is required. Most
 * settings are plain strings taken as written, and HeadingStyles falls back to the empty string
 * when absent. The nested blocs and tokens elements are read through their own collection classes,
 * which key their entries by StartToken and by Token.
 */
using System.Configuration;

namespace Expect.Core.Config
{
    /// <summary>
    /// Settings of the Word report, which its command line may override.
    /// </summary>
    public class ReportElement : ConfigurationElement
    {
        /// <summary>
        /// "1" makes the report program verbose.
        /// </summary>
        [ConfigurationProperty("verbose", IsRequired = false)]
        public string Verbose
        {
            get { return (string)this["verbose"]; }
        }

        [ConfigurationProperty("templateFile", IsRequired = false)]
        public string TemplateFile
        {
            get { return (string)this["templateFile"]; }
        }

        [ConfigurationProperty("outputFile", IsRequired = false)]
        public string OutputFile
        {
            get { return (string)this["outputFile"]; }
        }

        /// <summary>
        /// Heading styles by depth, separated by ';'.
        /// </summary>
        [ConfigurationProperty("headingStyles", IsRequired = false, DefaultValue = "")]
        public string HeadingStyles
        {
            // The empty default means callers get a string even when the attribute is missing, so
            // they can split it without a null check.
            get { return (string)this["headingStyles"]; }
        }

        [ConfigurationProperty("specifications", IsRequired = false)]
        public string Specifications
        {
            get { return (string)this["specifications"]; }
        }

        [ConfigurationProperty("descriptions", IsRequired = false)]
        public string Descriptions
        {
            get { return (string)this["descriptions"]; }
        }

        [ConfigurationProperty("tables", IsRequired = false)]
        public string Tables
        {
            get { return (string)this["tables"]; }
        }

        /// <summary>
        /// Path of the report program that the Visual Studio package runs.
        /// </summary>
        [ConfigurationProperty("reportApp", IsRequired = false)]
        public string ReportApp
        {
            get { return (string)this["reportApp"]; }
        }

        /// <summary>
        /// The blocs child element, whose bloc entries are created by ReportBlocElementCollection
        /// and kept in file order.
        /// </summary>
        [ConfigurationProperty("blocs", IsRequired = false)]
        public ReportBlocElementCollection Blocs
        {
            get { return (ReportBlocElementCollection)this["blocs"]; }
        }

        /// <summary>
        /// The tokens child element, whose token entries are created by
        /// ReportTokenElementCollection and kept in file order.
        /// </summary>
        [ConfigurationProperty("tokens", IsRequired = false)]
        public ReportTokenElementCollection Tokens
        {
            get { return (ReportTokenElementCollection)this["tokens"]; }
        }
    }
}
