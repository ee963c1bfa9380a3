/*
 * Writes fixtures into a Word document through processor classes found in this assembly, and maps
 * style names to the template's style ids. The constructor indexes each IProcessor<T> implementer
 * by T; ProcessFixture picks the one matching the fixture's class, or DefaultProcessor, fills in
 * its properties and calls Apply. SetStyles must supply the template's styles before styles are
 * resolved; styles not found are collected for LogUnknownStyles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DocumentFormat.OpenXml.Packaging;
using Expect.Core;
using Expect.Report.Word.Processors;

namespace Expect.Report.Word
{
    /// <summary>
    /// Picks the processor of each fixture and resolves style names to the template's style ids.
    /// </summary>
    class ProcessorManager
    {
        private readonly ReportConfiguration _cfg;
        /// <summary>
        /// ToDictionary throws when two types implement IProcessor&lt;T&gt; for the same T, so each
        /// fixture class has at most one processor.
        /// </summary>
        private readonly Dictionary<Type, Type> _processors;
        private readonly List<string> _unknownStyles = new List<string>();
        /// <summary>
        /// Empty until SetStyles, so resolving before it finds nothing and records every style as
        /// unknown.
        /// </summary>
        private List<WordStyleRef> _styles = new List<WordStyleRef>();

        public ProcessorManager(ReportConfiguration cfg)
        {
            _cfg = cfg;
            // Processor types by the fixture class of their IProcessor<T>.
            _processors = typeof(ProcessorManager).Assembly.GetTypes()
                .SelectMany(t => t.GetInterfaces()
                                  .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IProcessor<>))
                                  .Select(i => new KeyValuePair<Type, Type>(i.GetGenericArguments()[0], t)))
                .ToDictionary(p => p.Key, p => p.Value);
        }

        public void SetStyles(List<WordStyleRef> styles)
        {
            _styles = styles;
        }

        /// <summary>
        /// The id of the style given by its id or its name; an unknown style gives null and is
        /// remembered.
        /// </summary>
        public string GetStyle(string style)
        {
            if (string.IsNullOrEmpty(style))
                return null;

            // Ids are tried before names: given "Heading1", a style with that id wins over another
            // style named "Heading1".
            var found = _styles.FirstOrDefault(s => s.Id == style) ?? _styles.FirstOrDefault(s => s.Name == style);
            if (found != null)
                return found.Id;

            // Each unknown style is recorded once, in the order first met.
            if (!_unknownStyles.Contains(style))
                _unknownStyles.Add(style);
            return null;
        }

        public void LogUnknownStyles()
        {
            foreach (var style in _unknownStyles)
            {
                Console.WriteLine("Unknown style : " + style);
            }
        }

        public void ProcessFixture(Assembly assembly, WordprocessingDocument package, FixtureDefinition fixture)
        {
            Type processorType;
            // A fixture without a class, or whose class no processor handles, gets
            // DefaultProcessor.
            IProcessor processor = fixture.HasClass && _processors.TryGetValue(fixture.ClassType, out processorType)
                ? (IProcessor)Activator.CreateInstance(processorType)
                : new DefaultProcessor();
            processor.TargetAssembly = assembly;
            // Handing GetStyle itself means styles the processor fails to find are also logged.
            processor.ResolveStyle = GetStyle;
            processor.Configuration = _cfg;
            processor.Document = package;
            processor.Fixture = fixture;
            // Every property is set before Apply, which works from them.
            processor.Apply();
        }
    }
}
