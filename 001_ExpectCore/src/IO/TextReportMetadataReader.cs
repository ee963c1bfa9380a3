/*
 * Fills a ReportMetadataBase from line-based text. Each line is trimmed and then skipped if it is
 * blank or starts with "#". A line wrapped in square brackets adds a folder, and any other line
 * adds a file, in reading order.
 */
using System.IO;
using Expect.Core.Reports;

namespace Expect.Core.IO
{
	public class TextReportMetadataReader
	{
		private ReportMetadataBase _metadata;

		public TextReportMetadataReader(ReportMetadataBase metadata)
		{
			_metadata = metadata;
		}

		public void ReadReportMetadata(string content)
		{
			using (var reader = new StringReader(content))
			{
				InnerReadMetadata(reader);
			}
		}
		
		public void ReadReportMetadata(Stream strm)
		{
			// Disposing the StreamReader also closes the stream passed in.
			using (var reader = new StreamReader(strm))
			{
				InnerReadMetadata(reader);
			}
		}

		private void InnerReadMetadata(TextReader reader)
		{
			string line = null;
			while ((line = reader.ReadLine()) != null)
			{
				ProcessLine(line.Trim());
			}
		}

		private void ProcessLine(string line)
		{
			if (line.StartsWith("#") || string.IsNullOrEmpty(line))
				return;
			if (line.StartsWith("[") && line.EndsWith("]"))
			{
				// "[docs]" becomes "docs", and "[]" adds a folder with an empty name.
				line = line.Substring(1, line.Length - 2);
				_metadata.AddFolder(line);
			}
			else
				_metadata.AddFile(line);

		}
	}
}
