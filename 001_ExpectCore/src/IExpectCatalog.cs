using System;
using System.Reflection;
using Expect.Core.Interfaces;

namespace Expect.Core
{
    /// <summary>
    /// Catalog of known elements
    /// </summary>
    public interface IExpectCatalog
    {
        /// <summary>
        /// Name provider used by the catalog to match element names.
        /// </summary>
        INameProvider NameProvider { get; }

        /// <summary>
        /// Get Specification type by removing the first names or adding or mixing part of the classname
        /// </summary>
        /// <param name="specificationname">spec name to look for</param>
        /// <returns>null or found type</returns>
        Type GetSpecification(string specificationname);

        /// <summary>
        /// Fixture type for a fixture name, counterpart of GetSpecification.
        /// </summary>
        Type GetFixture(string fixturename);

        /// <summary>
        /// When an assembly is loaded you could use this method to load internal types
        /// </summary>
        /// <param name="ass">Assembly to discover</param>
        void ImportTypes(Assembly ass);

        /// <summary>
        /// Converts cell text val into a value of targetType.
        /// </summary>
        object GetValue(Type targetType, string val);

        /// <summary>
        /// Return a spec container by specification name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        ISpecificationContainer GetContainerFor(string name);
    }
}
