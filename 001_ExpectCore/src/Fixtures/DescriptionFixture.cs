/*
 * Marks the current row and each of its cells as successful. At the end it does the same for the
 * fixture, every row and every cell, so a description table always reports success.
 */
namespace Expect.Core.Fixtures
{
    public class DescriptionFixture: AbstractFixture
    {
        public override bool? RunRow()
        {
            Row.Status.Success = true;
            foreach (var item in Row)
            {
                item.Status.Success = true;
            }
            return true;
        }

        public override void EndRun()
        {
            Fixture.Status.Success = true;
            foreach (var r in Fixture)
	        {
                r.Status.Success = true;
                foreach (var c in r)
                {
                    c.Status.Success = true;
                }
	        }
        }
    }
}
