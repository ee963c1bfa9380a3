using Expect.Core.Fixtures;

namespace Expect.Example.Fixtures
{
    /// <summary>
    /// A column fixture: the calculator's sum of First and Second.
    /// </summary>
    public class Additions : ColumnFixture
    {
        public int First;

        public int Second;

        public int Sum()
        {
            return new Calculator { Display = First }.Plus(Second).Display;
        }
    }
}
