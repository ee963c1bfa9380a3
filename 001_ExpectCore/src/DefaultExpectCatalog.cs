/*
 * Sorts the concrete classes of each imported assembly into fixture, specification and container
 * lists, looks them up by name, and converts cell text to typed values. ImportTypes must run
 * before any lookup. Names go through the name provider first, so "sum fixture" becomes
 * SumFixture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Expect.Core.Helpers;
using Expect.Core.Interfaces;

namespace Expect.Core
{
    /// <summary>
    /// Fixture, specification and container classes of the imported assemblies.
    /// </summary>
    public class DefaultExpectCatalog : IExpectCatalog
    {
        private readonly List<Assembly> _assemblies = new List<Assembly>();
        private readonly List<Type> _fixtures = new List<Type>();
        private readonly List<Type> _specifications = new List<Type>();
        private readonly List<Type> _containers = new List<Type>();

        public DefaultExpectCatalog(INameProvider nameProvider)
        {
            NameProvider = nameProvider;
        }

        public INameProvider NameProvider { get; private set; }

        public void ImportTypes(Assembly ass)
        {
            // An assembly that was already imported is skipped, so its types are never listed
            // twice.
            if (_assemblies.Contains(ass))
                return;
            _assemblies.Add(ass);
            foreach (var type in ass.GetTypes().Where(t => t.IsClass && !t.IsAbstract))
            {
                // A class that implements several of the interfaces goes into each matching list.
                // Abstract classes are left out because they cannot be instantiated.
                if (typeof(IFixtureImplementation).IsAssignableFrom(type)) _fixtures.Add(type);
                if (typeof(ISpecificationImplementation).IsAssignableFrom(type)) _specifications.Add(type);
                if (typeof(ISpecificationContainer).IsAssignableFrom(type)) _containers.Add(type);
            }
        }

        /// <summary>
        /// A fixture class is named after the fixture, with or without the Fixture suffix, or
        /// carries a FixtureHint with that name.
        /// </summary>
        public Type GetFixture(string fixturename)
        {
            return Find(_fixtures, fixturename, "Fixture");
        }

        public Type GetSpecification(string specificationname)
        {
            return Find(_specifications, specificationname, null);
        }

        private Type Find(List<Type> types, string name, string suffix)
        {
            // A null or empty name finds nothing, so a specification with neither a class name nor
            // a name keeps ClassType null.
            if (string.IsNullOrEmpty(name))
                return null;
            var element = NameProvider.ElementName(name);
            // A match on the class name, ignoring case, wins over a FixtureHint match. For
            // example, "sum" matches both Sum and SumFixture, and the one listed first is taken.
            // For specifications the suffix is null, and element + null is just element.
            return types.FirstOrDefault(t => string.Equals(t.Name, element, StringComparison.OrdinalIgnoreCase)
                                          || string.Equals(t.Name, element + suffix, StringComparison.OrdinalIgnoreCase))
                ?? types.FirstOrDefault(t => ReflectionHelper.HasFixtureHint(NameProvider, t, element));
        }

        /// <summary>
        /// Converts the cell text to strings, numbers, booleans, enums (ignoring case) and dates,
        /// in the invariant culture; an empty text gives null for a nullable type.
        /// </summary>
        public object GetValue(Type targetType, string val)
        {
            if (targetType == typeof(string) || targetType == typeof(object))
                return val;

            var underlying = Nullable.GetUnderlyingType(targetType);
            if (underlying != null)
            {
                // Only an empty text maps to null; text made of spaces still goes on to parsing.
                if (string.IsNullOrEmpty(val))
                    return null;
                targetType = underlying;
            }
            if (targetType.IsEnum)
                return Enum.Parse(targetType, val.Trim(), true);
            if (targetType == typeof(DateTime))
                return DateTime.Parse(val, CultureInfo.InvariantCulture);
            // The text is trimmed first, so " 42 " with int gives 42; text that cannot be
            // converted throws from Convert.
            return Convert.ChangeType(val.Trim(), targetType, CultureInfo.InvariantCulture);
        }

        public ISpecificationContainer GetContainerFor(string name)
        {
            // The attribute's Name must match exactly, case included, unlike the fixture lookup.
            // Each call creates a new instance through the parameterless constructor.
            var type = _containers.FirstOrDefault(t => t.GetCustomAttributes(typeof(SpecificationContainerAttribute), false)
                                                        .Cast<SpecificationContainerAttribute>().Any(a => a.Name == name));
            return type == null ? null : (ISpecificationContainer)Activator.CreateInstance(type);
        }
    }
}
