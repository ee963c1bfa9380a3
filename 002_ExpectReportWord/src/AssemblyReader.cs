/*
 * Builds the report's tree of specifications from a compiled assembly without running any test.
 * ReadFrom creates each concrete container type that carries SpecificationContainerAttribute, and
 * ReadContainer calls its provider methods in a resolve-only context to fill one
 * SpecificationDefinition per file. ReadFrom then hangs these files under a root, grouped into
 * folders that follow a ReportMetadata listing when the assembly has one, with the remaining files
 * appended in the order they were found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Expect.Core;
using Expect.Core.Interfaces;
using Expect.Core.Reports;

namespace Expect.Report.Word
{
    static class AssemblyReader
    {
        /// <summary>
        /// The specifications of the assembly's containers, resolved without running, one child
        /// of the returned root per file. Where the assembly holds a ReportMetadata class, its
        /// folders group the files in its order, and the files it does not list follow.
        /// </summary>
        public static SpecificationDefinition ReadFrom(Assembly assembly, Action<string> log)
        {
            var files = new List<SpecificationDefinition>();
            foreach (var type in assembly.GetTypes().Where(t => !t.IsAbstract && typeof(ISpecificationContainer).IsAssignableFrom(t)))
            {
                // Container types without the attribute are skipped silently.
                var attribute = (SpecificationContainerAttribute)type.GetCustomAttributes(typeof(SpecificationContainerAttribute), false).FirstOrDefault();
                if (attribute != null)
                {
                    log("Reading " + attribute.Path);
                    files.Add(ReadContainer((ISpecificationContainer)Activator.CreateInstance(type), attribute.Name));
                }
            }

            var root = new SpecificationDefinition();
            // Only the first type that both derives from ReportMetadataBase and carries
            // ReportMetadataAttribute is used.
            var metadataType = assembly.GetTypes().FirstOrDefault(t => typeof(ReportMetadataBase).IsAssignableFrom(t) && t.IsDefined(typeof(ReportMetadataAttribute), false));
            if (metadataType != null)
            {
                var metadata = (ReportMetadataBase)Activator.CreateInstance(metadataType);
                metadata.Initialize();
                // Files listed before any folder go straight under the root; each folder takes the
                // files listed after it. Listing "Folder A, File x, Folder B, File y" puts x under
                // A and y under B.
                var parent = root;
                foreach (var item in metadata)
                {
                    if (item.Kind == ReportItemKind.Folder)
                    {
                        parent = new SpecificationDefinition { Name = item.Name, ParentSpecification = root };
                        root.ChildSpecs.Add(parent);
                    }
                    else
                    {
                        // The copy made by ToList allows removing while looping; every file of
                        // that name moves, and once removed it cannot be placed again. A listed
                        // name with no file adds nothing.
                        foreach (var file in files.Where(f => f.Name == item.Name).ToList())
                        {
                            parent.ChildSpecs.Add(file);
                            files.Remove(file);
                        }
                    }
                }
            }
            // The files still here were not listed, or all files when there is no metadata class.
            foreach (var file in files)
            {
                root.ChildSpecs.Add(file);
            }
            return root;
        }

        /// <summary>
        /// Runs the container's specification providers with a context that only resolves. The
        /// provider named after the file fills the file's own specification.
        /// </summary>
        private static SpecificationDefinition ReadContainer(ISpecificationContainer container, string name)
        {
            container.InitializeContext();
            // Set after InitializeContext so the flag is on the context the providers use.
            container.Context.ResolveOnly = true;
            var file = new SpecificationDefinition { Name = name };
            // Ordering by metadata token gives the providers a fixed order, which becomes the
            // order of the child specifications.
            foreach (var method in container.GetType().GetMethods().OrderBy(m => m.MetadataToken))
            {
                var provider = (SpecificationProviderAttribute)method.GetCustomAttributes(typeof(SpecificationProviderAttribute), false).FirstOrDefault();
                if (provider != null)
                {
                    // The provider named like the file fills the file itself; each other one fills
                    // a new child, added only after its call. Every provider is invoked with one
                    // SpecificationDefinition argument.
                    var spec = provider.Name == name ? file : new SpecificationDefinition { ParentSpecification = file };
                    method.Invoke(container, new object[] { spec });
                    if (spec != file)
                        file.ChildSpecs.Add(spec);
                }
            }
            return file;
        }
    }
}
