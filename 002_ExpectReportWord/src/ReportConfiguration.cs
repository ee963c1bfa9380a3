/*
 * Builds the report settings from command-line arguments of the form "-name=value", then fills any
 * setting still blank from a "<source>.config" file next to the source assembly. Command-line
 * values take precedence over config values, while text blocs and token runs come only from the
 * config file. After ReadFrom, callers run Validate for report generation or ValidateForStyleList
 * for the style listing; each prints a message for the first problem found and returns false
 * rather than throwing.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Expect.Core.Config;
#endregion

namespace Expect.Report.Word
{
	public class ReportConfiguration
	{
		public const string launchhelp = ", launch command with -help to get help";

		public string SpecificationsStyle { get; set; }
		public string DescriptionsStyle { get; set; }
		public string[] HeadingStyles { get; set; }
		public string TablesStyle { get; set; }
		public string Source { get; set; }
		public string Output { get; set; }
		public string TemplateFile { get; set; }
		public bool Verbose { get; set; }

        private List<TextBloc> _blocs = new List<TextBloc>();
        /// <summary>
        /// Starts as an empty list so ReadFrom can append config blocs without checking for null.
        /// </summary>
        public List<TextBloc> Blocs 
        { 
            get
            {
                return this._blocs;
            }
            set
            {
                this._blocs = value;
            }
        }

        private List<TextRun> _runs = new List<TextRun>();
        public List<TextRun> Runs
        {
            get
            {
                return this._runs;
            }
            set
            {
                this._runs = value;
            }
        }

        public Dictionary<string, string> CustomProperties { get; set; }

        /// <summary>
        /// Starts as a fresh instance; ReadFrom never assigns it.
        /// </summary>
        private ParametersConfiguration parameters = new ParametersConfiguration();
        public ParametersConfiguration Parameters
        {
            get 
            {
                return this.parameters; 
            }
            set
            {
                this.parameters = value;
            }
        }

		public static ReportConfiguration ReadFrom(string[] arguments)
		{
			ReportConfiguration cfg = new ReportConfiguration();

			cfg.Source = ReadArgument(arguments, "source");
			cfg.Output = ReadArgument(arguments, "output");
			cfg.TemplateFile= ReadArgument(arguments, "template");
			cfg.DescriptionsStyle = ReadArgument(arguments, "descriptions");
			cfg.HeadingStyles = ReadArgumentList(arguments, "headings");
			cfg.TablesStyle = ReadArgument(arguments, "tables");
			cfg.SpecificationsStyle = ReadArgument(arguments, "specifications");
			// Verbose is on only for the exact value "1", so "-verbose=true" leaves it off.
			cfg.Verbose = ReadArgument(arguments, "verbose") == "1";
            cfg.CustomProperties = ReadCustomProperties(arguments);
            // The config path is the source path with ".config" appended, e.g. "Specs.dll" gives
            // "Specs.dll.config".
            if (!string.IsNullOrEmpty(cfg.Source) && File.Exists(cfg.Source + ".config")) 
            {
                using (StreamReader reader = new StreamReader(cfg.Source + ".config"))
                {
                    string content = reader.ReadToEnd();
                    ExpectConfigurationSection expectConfig = ExpectConfigurationSection.ReadFromContent(content);
                    // The config file can switch verbose on but never off.
                    if (expectConfig != null && expectConfig.Report.Verbose == "1" && !cfg.Verbose)
                    {
                        cfg.Verbose = true;
                    }
                    if (expectConfig != null && !string.IsNullOrEmpty(expectConfig.Report.TemplateFile))
                    {
                        if (cfg.Verbose)
                            Console.WriteLine("Readconfig from config file");
                    }
                    // When the content yields no section, the command-line values are returned as
                    // they are.
                    if (expectConfig == null)
                        return cfg;
                    if (string.IsNullOrEmpty(cfg.Output))
                        cfg.Output = expectConfig.Report.OutputFile;
                    if (string.IsNullOrEmpty(cfg.TemplateFile))
                        cfg.TemplateFile = expectConfig.Report.TemplateFile;
                    // Config headings are split on ';' keeping empty entries, unlike the
                    // command-line list, so "H1;;H2" from config gives three names, one of them
                    // empty.
                    if (cfg.HeadingStyles == null || cfg.HeadingStyles.Length == 0)
                        cfg.HeadingStyles = expectConfig.Report.HeadingStyles.Split(';');
                    if (string.IsNullOrEmpty(cfg.SpecificationsStyle))
                            cfg.SpecificationsStyle = expectConfig.Report.Specifications;
                    if (string.IsNullOrEmpty(cfg.DescriptionsStyle))
                            cfg.DescriptionsStyle = expectConfig.Report.Descriptions;
                    if (string.IsNullOrEmpty(cfg.TablesStyle))
                            cfg.TablesStyle = expectConfig.Report.Tables;

                    // ReadFrom starts from fresh lists, so blocs and runs end up holding only the
                    // config entries, in config order.
                    foreach (ReportBlocElement bloc in expectConfig.Report.Blocs)
                    {
                        cfg.Blocs.Add(new TextBloc()
                        {
                            StartToken = bloc.StartToken,
                            EndToken = bloc.EndToken,
                            StyleName = bloc.StyleName
                        });
                    }
                    foreach (ReportTokenElement token in expectConfig.Report.Tokens)
                    {
                        cfg.Runs.Add(new TextRun()
                        {
                            Token = token.Token,
                            Bold = token.Bold,
                            Underline = token.Underline,
                            Italic = token.Italic
                        });
                    }
                }
            }

			return cfg;
		}

        /// <summary>
        /// For "-customproperties=Client: X , Phase:2" the result is Client=X and Phase=2 after
        /// trimming. An entry without exactly one ':' (such as "Key" or "Key:a:b") is skipped. When
        /// the argument is absent, the result is empty, never null.
        /// </summary>
        private static Dictionary<string, string> ReadCustomProperties(string[] arguments)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();

            string customProperties = ReadArgument(arguments, "customproperties");
            if (!string.IsNullOrEmpty(customProperties))
            {
                string[] propertiesPair = customProperties.Split(',');
                foreach (string propertyPair in propertiesPair)
                {
                    string[] pair = propertyPair.Split(':');
                    if (pair.Length == 2)
                    {
                        // A repeated name keeps its last value, so "-customproperties=A:1,A:2" gives A=2.
                        result[pair[0].Trim()] = pair[1].Trim();
                    }
                }
            }

            return result;
        }

		/// <summary>
		/// Takes the first argument beginning with "-name=", compared case-sensitively, so
		/// "-Source=" is not matched and a repeated argument keeps its first value. Surrounding
		/// double quotes are removed: -output="my report.docx" gives my report.docx. Returns null
		/// when the argument is absent and an empty string for "-output=".
		/// </summary>
		private static string ReadArgument(string[] arguments, string argname)
		{
			string token = "-" + argname+ "=";
			string argument = arguments.FirstOrDefault(s => s.StartsWith(token));
			if (argument == null)
				return null;

			argument = argument.Substring(token.Length);
			
			if (argument.StartsWith("\"") && argument.EndsWith("\""))
			{
				argument = argument.Substring(1, argument.Length - 2);
			}

			return argument;
		}

		/// <summary>
		/// "-headings=Heading1;;Heading2" gives Heading1 and Heading2. "-headings=" gives an empty
		/// array, which ReadFrom replaces from config and which Validate treats as missing.
		/// </summary>
		private static string[] ReadArgumentList(string[] arguments, string argname)
		{
			string arg = ReadArgument(arguments, argname);
			if (arg != null)
			{
				string[] args = arg.Split(new string[] {";"}, StringSplitOptions.RemoveEmptyEntries);
				return args;
            }
            return null;
        }

		/// <summary>
		/// Listing styles needs only the template; source and output may be absent.
		/// </summary>
		public bool ValidateForStyleList()
		{
			if (ParameterRequiredButNotFilled("template", TemplateFile))
				return false;

			if (!File.Exists(TemplateFile))
			{
				Console.WriteLine("Template file " + TemplateFile + " not found");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Checks run in a fixed order and stop at the first failure, so one message is printed per
		/// run, and presence is checked before existence. Output is only required to be given,
		/// since generation creates it by copying the template.
		/// </summary>
		public bool Validate()
		{
			if (ParameterRequiredButNotFilled("source", Source))
				return false;

			if (ParameterRequiredButNotFilled("output", Output))
				return false;

			if (ParameterRequiredButNotFilled("template", TemplateFile))
				return false;

			if (ParameterRequiredButNotFilled("headings", HeadingStyles))
				return false;

			if (!FileExists("source", Source))
				return false;

			if (!FileExists("template", TemplateFile))
				return false;

			return true;
		}

		/// <summary>
		/// Returns true when the value is null or empty, after printing that the argument is
		/// required.
		/// </summary>
		private bool ParameterRequiredButNotFilled(string paramname, string paramval)
		{
			if (string.IsNullOrEmpty(paramval))
			{
				Console.WriteLine(paramname + " argument is required, launch command with -help to get help");
				return true;
			}
			return false;
		}

		/// <summary>
		/// The array overload treats a null or zero-length list as missing.
		/// </summary>
		private bool ParameterRequiredButNotFilled(string paramname, string[] paramval)
		{
			if (paramval == null || paramval.Length == 0)
			{
				Console.WriteLine(paramname + " argument is required, launch command with -help to get help");
				return true;
			}
			return false;
		}

		/// <summary>
		/// The path is printed inside quotes so an empty or space-padded value stays visible.
		/// </summary>
		private bool FileExists(string paramname, string paramval)
		{
			if (!File.Exists(paramval))
			{
				Console.WriteLine(paramname + " file \"" + paramval + "\" not found");
				return false;
			}
			return true;
		}
    }
}
