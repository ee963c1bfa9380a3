/*
 * Records the kind and message of a format error. ToString gives the line that
 * RunnableElement.WriteErrors writes, indented under the header of the row.
 */
namespace Expect.Core.Errors
{
    /// <summary>
    /// A row whose shape the fixture cannot read.
    /// </summary>
    public class FixtureFormatError : NFitError
    {
        public FixtureFormatErrorKind Kind { get; private set; }

        public string Message { get; private set; }

        public FixtureFormatError(FixtureFormatErrorKind kind, string message)
        {
            Kind = kind;
            Message = message;
        }

        public override string ToString()
        {
            return string.Format("Fixture format error ({0}) : {1}", Kind, Message);
        }
    }
}
