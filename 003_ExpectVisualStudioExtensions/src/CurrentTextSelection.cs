namespace Expect.VisualStudio.Extensions
{
    /// <summary>
    /// The selection in an editor: its line's text, its bounds (lines from 0) and the document's
    /// whole text.
    /// </summary>
    public class CurrentTextSelection
    {
        public string Text { get; set; }

        public int StartLine { get; set; }

        public int StartCol { get; set; }

        public int EndLine { get; set; }

        public int EndCol { get; set; }

        public string FullText { get; set; }
    }
}
