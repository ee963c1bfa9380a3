namespace Expect.Report.Word
{
    /// <summary>
    /// How the parameter cells of a row are written.
    /// </summary>
    public class ParametersConfiguration
    {
        public bool Bold { get; set; }

        public bool Underlined { get; set; }

        public bool Italic { get; set; }
    }
}
