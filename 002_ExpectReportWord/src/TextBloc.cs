namespace Expect.Report.Word
{
    /// <summary>
    /// Text between a start and an end token, written with a style.
    /// </summary>
    public class TextBloc
    {
        public string StartToken { get; set; }

        public string EndToken { get; set; }

        public string StyleName { get; set; }
    }
}
