using System.Collections.Generic;
using System.IO;
using System.Linq;
using EnvDTE;
using Expect.Core;

namespace Expect.VisualStudio.Extensions
{
    /// <summary>
    /// The selected .expect file: its project item, the project's classes and its container
    /// class, named after the file as the generator names it.
    /// </summary>
    public class ExpectItemResolution
    {
        public string FileName { get; private set; }

        public ProjectItem Item { get; private set; }

        public INameProvider NameProvider { get; private set; }

        public ClassMap Container { get; private set; }

        public string ContainerClassFullName
        {
            get { return Container == null ? null : Container.FullName; }
        }

        internal List<ClassMap> Classes { get; private set; }

        public void Resolve(string fileName, ProjectItem item, List<ClassMap> classes, INameProvider nameProvider)
        {
            FileName = fileName;
            Item = item;
            Classes = classes;
            NameProvider = nameProvider;
            var containerName = nameProvider.ElementName(Path.GetFileNameWithoutExtension(fileName)) + "Container";
            Container = classes.FirstOrDefault(c => c.ClassName == containerName);
        }

        /// <summary>
        /// The names a row may give to use a fixture class of the project: its hints, else its
        /// name.
        /// </summary>
        public IEnumerable<string> ClassHints()
        {
            return Classes.Where(c => c.IsFixture).SelectMany(c => c.ClassHints.Count > 0 ? c.ClassHints : new List<string> { c.ClassName });
        }
    }
}
