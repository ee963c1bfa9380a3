using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Expect.Report.Word
{
    static class OpenXMLHelpers
    {
        /// <summary>
        /// A new paragraph at the end of the document's body, with the style id when there is one.
        /// </summary>
        public static Paragraph NewParagraph(WordprocessingDocument package, string styleId)
        {
            var paragraph = new Paragraph();
            if (!string.IsNullOrEmpty(styleId))
            {
                paragraph.Append(new ParagraphProperties(new ParagraphStyleId { Val = styleId }));
            }
            package.MainDocumentPart.Document.Body.Append(paragraph);
            return paragraph;
        }

        public static void AddParagraph(WordprocessingDocument package, string text)
        {
            AddParagraph(package, text, null);
        }

        public static void AddParagraph(WordprocessingDocument package, string text, string styleId)
        {
            NewParagraph(package, styleId).Append(new Run(new Text(text)));
        }
    }
}
