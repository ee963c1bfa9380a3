/*
 * Holds names shared across the extension: content type names and file extensions for .expect and
 * .reportdata files, plus the keyword list. KeyWords lists six AppItem entries, each pairing an @
 * tag with a display name and a description.
 */
using System.Collections.Generic;
using System.Linq;

namespace Expect.VisualStudio.Extensions
{
    public class Constants
    {
        /// <summary>
        /// Content type names; each extension below pairs with the matching name.
        /// </summary>
        public const string ExpectContentType = "expect";
        public const string ExpectReportContentType = "reportdata";

        /// <summary>
        /// Extensions include the leading dot, matching the form Path.GetExtension returns.
        /// </summary>
        public const string ExpectFileExtension = ".expect";
        public const string ExpectReportFileExtension = ".reportdata";

        /// <summary>
        /// Entries keep the order written here; each TagName begins with @.
        /// </summary>
        public static List<AppItem> KeyWords = new List<AppItem>(new AppItem[] { 
                                new  AppItem() { 
                                      TagName = "@containerbase",
                                      DisplayName = "Set container base class",
                                      Description="redefine the class used as a base class for the specification container"
                                }
             
             , new  AppItem() { 
                                      TagName = "@setup",
                                      DisplayName = "Set up",
                                      Description="Setup the specifications context"
                                }
            
            , new  AppItem() { 
                                      TagName = "@setupfrom",
                                      DisplayName = "Set up from...",
                                      Description="Setup the specifications context from another file"
                                }
            
            , new  AppItem() { 
                                      TagName = "@specification",
                                      DisplayName = "Specification",
                                      Description="Start a new specification"
                                }            
            , new  AppItem() { 
                                      TagName = "@teardown",
                                      DisplayName = "Teardown",
                                      Description="End the specification context"
                                }
            
            , new  AppItem() { 
                                      TagName = "@teardownfrom",
                                      DisplayName = "Teardown from...",
                                      Description="End the specification context from another file"
                                }
           });
        
    }
}
