namespace Expect.Report.Word
{
    /// <summary>
    /// A token written bold, underlined or in italics.
    /// </summary>
    public class TextRun
    {
        public string Token { get; set; }

        public bool Bold { get; set; }

        public bool Underline { get; set; }

        public bool Italic { get; set; }
    }
}
