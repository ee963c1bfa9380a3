using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml.CustomProperties;
using DocumentFormat.OpenXml.VariantTypes;

namespace Expect.Report.Word
{
	partial class ReportGenerator
	{
		private const string CustomPropertyFormatId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}";

		/// <summary>
		/// Sets each property as a custom text property of the document, replacing one of the
		/// same name that the template holds.
		/// </summary>
		private void SetDocumentProperties(Dictionary<string, string> properties)
		{
			var part = _package.CustomFilePropertiesPart ?? _package.AddCustomFilePropertiesPart();
			if (part.Properties == null)
			{
				part.Properties = new Properties();
			}
			foreach (var property in properties)
			{
				foreach (var existing in part.Properties.Elements<CustomDocumentProperty>().Where(p => p.Name == property.Key).ToList())
				{
					existing.Remove();
				}
				// Property ids start at 2 and must differ.
				var id = part.Properties.Elements<CustomDocumentProperty>().Select(p => p.PropertyId.Value).DefaultIfEmpty(1).Max() + 1;
				part.Properties.AppendChild(new CustomDocumentProperty(new VTLPWSTR(property.Value))
				{
					FormatId = CustomPropertyFormatId,
					PropertyId = id,
					Name = property.Key
				});
			}
			part.Properties.Save();
		}
	}
}
