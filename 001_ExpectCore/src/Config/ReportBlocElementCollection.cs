/*
 * Creates a ReportBlocElement for each bloc entry and keys each entry by its StartToken. The
 * required startToken attribute is therefore what identifies a bloc inside the collection.
 */
using System.Configuration;

namespace Expect.Core.Config
{
    /// <summary>
    /// The report's &lt;bloc /&gt; elements, in order.
    /// </summary>
    [ConfigurationCollection(typeof(ReportBlocElement), AddItemName = "bloc")]
    public class ReportBlocElementCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new ReportBlocElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((ReportBlocElement)element).StartToken;
        }
    }
}
