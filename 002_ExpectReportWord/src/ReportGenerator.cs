/*
 * Turns a compiled specification assembly into a Word document by copying the template to the
 * output path, opening the copy for editing, and writing a paragraph for each specification
 * followed by its fixtures. Execute fixes the order: load the assembly and read its specification
 * tree, open the output package and hand its styles to the processor manager, set document
 * properties, write specifications depth-first, then dispose the package in the finally block. The
 * same style-reading code also serves the read-only template listing.
 */
#region Using directives
using System;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Collections.Generic;
using DocumentFormat.OpenXml.Wordprocessing;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Expect.Report.Word.Processors;
using Expect.Core.Reports;
using Expect.Core;
#endregion

namespace Expect.Report.Word
{
	/// <summary>
	/// One style entry taken from a style definitions part; the -liststyles output prints its Id
	/// and Name.
	/// </summary>
	class WordStyleRef
	{
		public string Id { get; set; }
		public string Name { get; set; }
		public StyleValues StyleType { get; set; }
	}

	partial class ReportGenerator
	{
		private ReportConfiguration _cfg;
		private WordprocessingDocument _package;
		private Body _body;
		private Assembly _assembly;
		private ProcessorManager _manager;
		/// <summary>
		/// Styles of the opened output package, handed to the processor manager during
		/// initialization.
		/// </summary>
		private List<WordStyleRef> _stylesCatalog;
		
		public ReportGenerator(ReportConfiguration cfg)
		{
			_cfg = cfg;
			_manager = new ProcessorManager(cfg);
		}

		public List<WordStyleRef> ReadTemplateStyles()
		{
			using (WordprocessingDocument package = WordprocessingDocument.Open(_cfg.TemplateFile, false))
			{
				return GetStyles(package);
			}
		}

		public void Execute()
		{
			// Loading and reading the specifications happen before the try, so failures here reach
			// the catch in Main instead of the one below, and no output file has been created yet.
			_assembly = Assembly.LoadFrom(_cfg.Source);
			SpecificationDefinition spec = AssemblyReader.ReadFrom(_assembly, VerboseOutput);

			InitializeGeneration();
			try
			{
                GenerateDocumentProperties();

				foreach (var itemspec in spec.ChildSpecs)
				{
					WriteSpecification(itemspec, 0);
				}

				_manager.LogUnknownStyles();
			}
			catch (Exception ex)
			{
				// Generation errors are printed and set exit code 1, so Main does not report
				// success.
				Console.WriteLine(ex.ToString());
				Environment.ExitCode = 1;
			}
			finally
			{
				EndGeneration();
			}
		}

		private void GenerateDocumentProperties()
		{
			// Custom properties
			Dictionary<string, string> properties = new Dictionary<string, string>();

			// Default properties
			properties.Add("AssemblyVersion", _assembly.GetName().Version.ToString());
			properties.Add("AssemblyName", _assembly.GetName().Name);
			properties.Add("AssemblyFullName", _assembly.GetName().FullName);
            object[] customAttributes = _assembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);
            if (customAttributes != null && customAttributes.Length > 0)
            {
                string fileVersion = ((AssemblyFileVersionAttribute)customAttributes[0]).Version;
                properties.Add("AssemblyFileVersion", fileVersion);
            }

			// Readed from command line
			if (_cfg.CustomProperties != null)
			{
				foreach (var keyValue in _cfg.CustomProperties)
				{
					// A command-line property that reuses a default name such as "AssemblyName"
					// overrides the default.
					properties[keyValue.Key] = keyValue.Value;
				}
			}

			// Set in document
			SetDocumentProperties(properties);
		}

		/// <summary>
		/// Passed to AssemblyReader as its message callback, so reader messages appear only in
		/// verbose mode.
		/// </summary>
		private void VerboseOutput(string msg)
		{
			if (_cfg.Verbose)
				Console.WriteLine(msg);
		}

		private void InitializeGeneration()
		{
			if (!File.Exists(_cfg.TemplateFile))
			{
				Console.WriteLine("Template file not found " + _cfg.TemplateFile);
				return;
			}
			VerboseOutput("Copying template file from " + _cfg.TemplateFile + " to " + _cfg.Output);
			// An existing output file is overwritten; setting the attributes to Normal clears any
			// read-only flag copied from the template so the package can be opened for writing.
			File.Copy(_cfg.TemplateFile, _cfg.Output, true);
			File.SetAttributes(_cfg.Output, FileAttributes.Normal);
			_package = WordprocessingDocument.Open(_cfg.Output, true);
			Document document = _package.MainDocumentPart.Document;
			_body = document.Body;
			_stylesCatalog = GetStyles(_package);
			_manager.SetStyles(_stylesCatalog);
		}

		private List<WordStyleRef> GetStyles(WordprocessingDocument package)
		{
			List<WordStyleRef> catalog = new List<WordStyleRef>();
			var parts = package.MainDocumentPart.GetPartsOfType<StyleDefinitionsPart>();
			foreach (StyleDefinitionsPart part in parts)
			{
				// The Styles element also holds children that are not styles, such as document
				// defaults and latent styles; the type test keeps only Style elements.
				foreach (Style style in part.Styles.Where(s => s is Style))
				{
					WordStyleRef styleRef = new WordStyleRef();
					styleRef.Id = style.StyleId.Value;
					styleRef.Name = style.StyleName.Val.Value;
					styleRef.StyleType = style.Type.Value;
					catalog.Add(styleRef);
				}
			}
			return catalog;
		}

		private void EndGeneration()
		{
			_package.Dispose();
		}

		/// <summary>
		/// Depth-first: a specification is written before its children, top-level ones at depth 0,
		/// and each nesting level adds one to the depth passed to the style lookup.
		/// </summary>
		private void WriteSpecification(SpecificationDefinition spec, int depth)
		{
			WriteSpecificationContent(spec, depth);
			foreach (var inSpec in spec.ChildSpecs)
			{
				WriteSpecification(inSpec, depth + 1);
			}
		}

		private void WriteSpecificationContent(SpecificationDefinition spec, int depth)
		{
			OpenXMLHelpers.AddParagraph(_package, spec.Name, _manager.GetStyle(DefaultProcessor.GetStyleName(_cfg, depth)));
			foreach (FixtureDefinition fixtureDef in spec.Fixtures)
			{
				_manager.ProcessFixture(_assembly, _package, fixtureDef);
				// An empty paragraph follows each fixture, separating it from the next.
				OpenXMLHelpers.AddParagraph(_package, string.Empty);
			}
		}
	}
}
