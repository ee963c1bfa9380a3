using System;
using System.Collections.Generic;
using System.Linq;
using EnvDTE;
using Expect.Core;

namespace Expect.VisualStudio.Extensions
{
    /// <summary>
    /// What the editor knows of one class of the project: its kind and its fixture hints.
    /// </summary>
    public class ClassMap
    {
        private readonly List<string> _classHints = new List<string>();
        private readonly List<string> _methodsHints = new List<string>();
        private List<string> _elementNames = new List<string>();
        private List<string> _methodElementNames = new List<string>();

        public string ClassName { get; set; }

        public string FullName { get; set; }

        public ProjectItem Item { get; set; }

        public bool IsFixture { get; set; }

        public bool IsActorFixture { get; set; }

        public bool IsSpecification { get; set; }

        public bool IsContainer { get; set; }

        /// <summary>
        /// The FixtureHint texts of the class, cells separated by '|'.
        /// </summary>
        public List<string> ClassHints
        {
            get { return _classHints; }
        }

        /// <summary>
        /// The FixtureHint texts of the class's methods.
        /// </summary>
        public List<string> MethodsHints
        {
            get { return _methodsHints; }
        }

        /// <summary>
        /// Reduces the class name (with and without a Fixture suffix) and the hints to the element
        /// names that rows give, as the runtime's catalog matches them.
        /// </summary>
        public void Reduce(INameProvider nameProvider)
        {
            _elementNames = _classHints.Select(h => HintElementName(nameProvider, h)).ToList();
            _elementNames.Add(nameProvider.ElementName(ClassName));
            if (ClassName.EndsWith("Fixture") && ClassName.Length > "Fixture".Length)
            {
                _elementNames.Add(nameProvider.ElementName(ClassName.Substring(0, ClassName.Length - "Fixture".Length)));
            }
            _methodElementNames = _methodsHints.Select(h => HintElementName(nameProvider, h)).ToList();
        }

        internal bool IsNamed(string elementName)
        {
            return _elementNames.Any(n => string.Equals(n, elementName, StringComparison.OrdinalIgnoreCase));
        }

        internal bool HasMethodNamed(string elementName)
        {
            return _methodElementNames.Contains(elementName);
        }

        private static string HintElementName(INameProvider nameProvider, string hint)
        {
            return nameProvider.ElementName(new FixtureRow(hint.Split('|')).NamesForFluent().ToArray());
        }
    }
}
