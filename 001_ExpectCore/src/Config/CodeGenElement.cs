/*
 * Reads the code generation settings from configuration: two optional string attributes, plus the
 * provider attribute mapped onto UnitTestProviders with a default.
 */
using System;
using System.Configuration;
using Expect.Core.CodeGen;

namespace Expect.Core.Config
{
    public class CodeGenElement : ConfigurationElement
    {
        [ConfigurationProperty("unitTestProvider", IsRequired = false)]
        public string UnitTestProvider
        {
            get { return (string)this["unitTestProvider"]; }
            set { this["unitTestProvider"] = value; }
        }

        [ConfigurationProperty("containerbaseclass", IsRequired = false)]
        public string ContainerBaseClass
        {
            get { return (string)this["containerbaseclass"]; }
            set { this["containerbaseclass"] = value; }
        }

        /// <summary>
        /// unitTestProvider as a UnitTestProviders value, in any case; MsTest when it is missing or
        /// unknown.
        /// </summary>
        public UnitTestProviders Framework
        {
            get
            {
                UnitTestProviders framework;
                // A null attribute fails TryParse and yields MsTest. A numeric string such as "7"
                // parses even when no member has that value.
                return Enum.TryParse(UnitTestProvider, true, out framework) ? framework : UnitTestProviders.MsTest;
            }
        }

    }
}
