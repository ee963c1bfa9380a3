using System.Configuration;

namespace Expect.WatiN
{
    /// <summary>
    /// expect.watin configuration section. This is used to initialize the browser Expect will test with.
    /// </summary>
    public class ExpectWatiNSection : ConfigurationSection
    {
        /// <summary>
        /// Gets the current <see cref="ExpectWatiNSection"/>
        /// </summary>
        public static ExpectWatiNSection Current
        {
            get
            {
                // Returns null when the config file has no expect.watin section, and callers then
                // fail on first property access.
                return (ExpectWatiNSection) ConfigurationManager.GetSection("expect.watin");
            }
        }

        /// <summary>
        /// If non-empty, calls GoToNoWait on the browser after it has been initialized
        /// </summary>
        [ConfigurationProperty("rooturl", IsRequired = false)]
        public string RootUrl
        {
            // Null or empty means no start page is opened.
            get { return (string)this["rooturl"]; }
            set { this["rooturl"] = value; }
        }

        /// <summary>
        /// The browser to test with: "firefox" for Firefox, anything else for IE
        /// </summary>
        [ConfigurationProperty("browser", IsRequired = false)]
        public string Browser
        {
            // With no default, this is null when the attribute is left out.
            get { return (string)this["browser"]; }
            set { this["browser"] = value; }
        }

        /// <summary>
        /// If IE, sets or gets the value indicating if the browser proccess should be closed when the new <see cref="Browser"/> is disposed. The default value is false.
        /// </summary>
        [ConfigurationProperty("autoclose", IsRequired = false)]
        public bool AutoClose
        {
            // The cast works when the attribute is missing because the configuration system
            // supplies false for an unset bool property.
            get { return (bool)this["autoclose"]; }
            set { this["autoclose"] = value; }
        }

        /// <summary>
        /// If IE, retrieves and removes all of the cookies associated with the current <see cref="Browser"/> instance and the Open event will not fire.
        /// </summary>
        [ConfigurationProperty("clearcookies", IsRequired = false)]
        public bool ClearCookies
        {
            // Read only by the IE setup path.
            get { return (bool)this["clearcookies"]; }
            set { this["clearcookies"] = value; }
        }

        /// <summary>
        /// If IE, retrieves and removes all of the files associated with the current <see cref="Browser"/> instance.
        /// </summary>
        [ConfigurationProperty("clearcache", IsRequired = false)]
        public bool ClearCache
        {
            // Read only by the IE setup path.
            get { return (bool)this["clearcache"]; }
            set { this["clearcache"] = value; }
        }
    }
}
