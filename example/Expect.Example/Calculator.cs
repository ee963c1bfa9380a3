/*
 * A calculator with a display and a memory. Plus adds to Display and returns the same calculator,
 * so calls chain.
 */
namespace Expect.Example
{
    /// <summary>
    /// The system under specification.
    /// </summary>
    public class Calculator
    {
        public int Display { get; set; }

        public int Memory { get; set; }

        public Calculator Plus(int number)
        {
            Display += number;
            return this;
        }
    }
}
