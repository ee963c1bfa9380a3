/*
 * Holds the state that a run shares: a bag of data keyed by string, the name provider, the
 * catalog, and the ResolveOnly flag that ResolveSpecification checks before it creates
 * implementations. Setup and teardown lookups both go through RunProvider and differ only in the
 * marker attribute they search for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Expect.Core.Interfaces;

namespace Expect.Core
{
    /// <summary>
    /// The context that a container gives its specifications.
    /// </summary>
    public class DefaultExecutionContext : IExecutionContext
    {
        private readonly Dictionary<string, object> _data = new Dictionary<string, object>();

        public ExecutionSummary Summary { get; set; }

        public object Container { get; set; }

        public Dictionary<string, object> Data
        {
            get { return _data; }
        }

        public object this[string name]
        {
            // An unknown name throws KeyNotFoundException, so check HasDataFor first; the setter
            // adds a new entry or overwrites an existing one.
            get { return _data[name]; }
            set { _data[name] = value; }
        }

        public bool HasDataFor(string name)
        {
            return _data.ContainsKey(name);
        }

        public INameProvider NameProvider { get; set; }

        public IExpectCatalog Catalog { get; set; }

        public bool ResolveOnly { get; set; }

        public SpecificationDefinition GetSetupFrom(SpecificationDefinition spec, string name)
        {
            return RunProvider(spec, name, typeof(SetupProviderAttribute));
        }

        public SpecificationDefinition GetTeardownFrom(SpecificationDefinition spec, string name)
        {
            return RunProvider(spec, name, typeof(TeardownProviderAttribute));
        }

        /// <summary>
        /// Runs the provider method of the container named name into spec, with this context.
        /// Null when no such container or method exists.
        /// </summary>
        private SpecificationDefinition RunProvider(SpecificationDefinition spec, string name, Type providerAttribute)
        {
            var container = Catalog.GetContainerFor(name);
            if (container == null)
                return null;
            // Takes the first public method that carries the attribute directly. GetMethods has no
            // fixed order, so when a container marks several methods, which one runs is not fixed.
            var provider = container.GetType().GetMethods().FirstOrDefault(m => m.IsDefined(providerAttribute, false));
            if (provider == null)
                return null;
            // The container is given this context before the call, so the provider reads and
            // writes this context's data and catalog.
            container.Context = this;
            provider.Invoke(container, new object[] { spec });
            return spec;
        }
    }
}
