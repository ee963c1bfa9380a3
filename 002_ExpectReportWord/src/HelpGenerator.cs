/*
 * Prints the command-line help: the report and style-listing command forms, each option, and the
 * config section that empty options fall back to.
 */
using System;

namespace Expect.Report.Word
{
    static class HelpGenerator
    {
        public static void Generate()
        {
            Console.WriteLine("Expect Word report generation");
            Console.WriteLine();
            Console.WriteLine("Writes a Word document of every specification in a compiled specification assembly:");
            // The report form needs source, output, template and headings; the bracketed options
            // may be left out.
            Console.WriteLine("  Expect.Report.Word -source=specs.dll -output=out.docx -template=T.docx -headings=H1;H2");
            Console.WriteLine("                     [-specifications=S] [-descriptions=D] [-tables=T] [-verbose=1]");
            Console.WriteLine("                     [-customproperties=A:1,B:2]");
            Console.WriteLine("Lists the paragraph and table styles of a Word template:");
            // This form needs only the template.
            Console.WriteLine("  Expect.Report.Word -liststyles -template=T.docx");
            Console.WriteLine();
            Console.WriteLine("  -source            the specification assembly (required)");
            Console.WriteLine("  -output            the document to write (required)");
            Console.WriteLine("  -template          the Word template the document starts from (required)");
            Console.WriteLine("  -headings          heading styles by depth, separated by ';' (required)");
            Console.WriteLine("  -specifications    style of the fixtures' rows");
            Console.WriteLine("  -descriptions      style of the descriptions' rows");
            Console.WriteLine("  -tables            style of the table fixtures");
            Console.WriteLine("  -verbose=1         tells what is done");
            // "-customproperties=A:1,B:2" asks for two properties, A with value 1 and B with value
            // 2.
            Console.WriteLine("  -customproperties  custom document properties, as name:value pairs separated by ','");
            Console.WriteLine("  -help              shows this help");
            Console.WriteLine("Styles are given by id or by name. Arguments left empty are read from the report element of");
            Console.WriteLine("the expect section in <source>.config:");
            // The attribute names differ from the options: templateFile for -template, outputFile
            // for -output, headingStyles for -headings; -source has none, as it names the config
            // file.
            Console.WriteLine("  <expect><report templateFile=\"T.docx\" outputFile=\"out.docx\" headingStyles=\"H1;H2\"");
            Console.WriteLine("          specifications=\"S\" descriptions=\"D\" tables=\"T\" verbose=\"1\" /></expect>");
        }
    }
}
