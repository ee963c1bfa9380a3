namespace Expect.VisualStudio.Extensions
{
    /// <summary>
    /// A completion item: the text shown, the text inserted and its description.
    /// </summary>
    public class Declaration
    {
        public Declaration(string displayText)
            : this(displayText, displayText, displayText)
        {
        }

        public Declaration(string displayText, string insertionText, string description)
        {
            DisplayText = displayText;
            InsertionText = insertionText;
            Description = description;
        }

        public string DisplayText { get; private set; }

        public string InsertionText { get; private set; }

        public string Description { get; private set; }
    }
}
