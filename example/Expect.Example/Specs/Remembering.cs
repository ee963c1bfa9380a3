/*
 * Extends the Addition actor with a step that copies the shared calculator's display into its
 * memory.
 */
namespace Expect.Example.Specs
{
    public class Remembering : Addition
    {
        public void StoreInMemory()
        {
            Calculator.Memory = Calculator.Display;
        }
    }
}
