/*
 * PriceList passes when the Price cells of the rows, parsed as integers, sum to the total; pen 2
 * plus book 8 gives 10.
 */
using System.Linq;
using Expect.Core;

namespace Expect.Example.Specs
{
    public class Shopping : AbstractSpecImplementation
    {
        public bool PriceList(int total, FixtureData items)
        {
            return items.Sum(item => int.Parse(item["Price"])) == total;
        }
    }
}
