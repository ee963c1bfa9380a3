using System;

namespace Expect.Core
{
    /// <summary>
    /// These attributes apply only to methods, and AllowMultiple stays false, so each method
    /// carries at most one of each kind.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class SpecificationProviderAttribute : Attribute
    {
        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class SetupProviderAttribute : Attribute
    {
        /// <summary>
        ///     this is for multiple setups in a fixture. scope target is fixture.
        /// </summary>
        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class TeardownProviderAttribute : Attribute
    {
        /// <summary>
        ///     this is for multiple teardowns in a fixture. scope target is fixture.
        /// </summary>
        public string Name { get; set; }
    }
}
