/*
 * Actor fixture for calculator specifications: Enter sets the display of the calculator kept under
 * "Calculator" in the shared context, then returns that calculator.
 */
using Expect.Core;

namespace Expect.Example.Specs
{
    public class Addition : AbstractSpecImplementation
    {
        protected Calculator Calculator
        {
            get { return (Calculator)Context["Calculator"]; }
        }

        public Calculator Enter(int number)
        {
            Calculator.Display = number;
            return Calculator;
        }
    }
}
