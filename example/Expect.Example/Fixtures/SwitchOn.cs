using Expect.Core;

namespace Expect.Example.Fixtures
{
    /// <summary>
    /// "Switch on | 0": puts a calculator showing the given number in the context.
    /// </summary>
    public class SwitchOn : AbstractFixture
    {
        private readonly int _display;

        public SwitchOn(int display)
        {
            _display = display;
        }

        public override void Resolve()
        {
            Context["Calculator"] = new Calculator { Display = _display };
        }

        public override bool? RunRow()
        {
            return true;
        }
    }
}
