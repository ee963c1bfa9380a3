/*
 * Creates a ReportTokenElement for each token entry and keys each entry by its Token text. The
 * required token attribute is therefore what identifies an entry in the collection.
 */
using System.Configuration;

namespace Expect.Core.Config
{
    /// <summary>
    /// The report's &lt;token /&gt; elements, in order.
    /// </summary>
    [ConfigurationCollection(typeof(ReportTokenElement), AddItemName = "token")]
    public class ReportTokenElementCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new ReportTokenElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((ReportTokenElement)element).Token;
        }
    }
}
