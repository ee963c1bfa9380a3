using System;

namespace Expect.Core
{
    /// <summary>
    /// Marks a generated test class with the name and the project path of its .expect file.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SpecificationContainerAttribute : Attribute
    {
        public string Name { get; set; }

        public string Path { get; set; }
    }
}
