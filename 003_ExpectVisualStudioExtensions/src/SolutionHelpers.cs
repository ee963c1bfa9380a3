/*
 * Walks a project's items, nested ones included, to find the files that declare given classes,
 * check for folders, shorten paths and list embedded images. The recursive enumerator feeds both
 * the class search and the image listing. The file helpers use the first of an item's FileNames.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EnvDTE;

namespace Expect.VisualStudio.Extensions
{
    static class SolutionHelpers
    {
        /// <summary>
        /// prjBuildActionEmbeddedResource, the BuildAction of an embedded resource.
        /// </summary>
        private const int EmbeddedResourceBuildAction = 3;

        /// <summary>
        /// Extensions are compared after lower-casing, so ".PNG" matches as well.
        /// </summary>
        private static readonly string[] ImageExtensions = { ".png", ".jpg", ".jpeg", ".gif", ".bmp" };

        /// <summary>
        /// Adds to found, under each full name, the project items that declare a class of that
        /// full name.
        /// </summary>
        public static void GetProjectItemForClassName(Project project, Dictionary<string, List<ProjectItem>> found, params string[] classFullNames)
        {
            // Only items that have a code model are searched for classes.
            foreach (var item in GetAllProjectItem(project).Where(i => i.FileCodeModel != null))
            {
                foreach (var codeClass in item.FileCodeModel.CodeElements.GetClasses().Where(c => classFullNames.Contains(c.FullName)))
                {
                    // A class declared in several items, such as a partial class split over files,
                    // gets one entry listing each item. Repeated calls keep adding to the same
                    // dictionary.
                    if (!found.ContainsKey(codeClass.FullName))
                        found.Add(codeClass.FullName, new List<ProjectItem>());
                    found[codeClass.FullName].Add(item);
                }
            }
        }

        public static bool HasFolder(ProjectItems items, string name)
        {
            // Only physical folders count, and the name is compared ignoring case.
            return items.Cast<ProjectItem>().Any(i => i.Kind == EnvDTE.Constants.vsProjectItemKindPhysicalFolder
                                                      && string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public static IEnumerable<ProjectItem> GetAllProjectItem(Project project)
        {
            return GetAllProjectItem(project.ProjectItems);
        }

        private static IEnumerable<ProjectItem> GetAllProjectItem(ProjectItems items)
        {
            // A null collection yields nothing, which ends the recursion at leaves.
            if (items == null)
                yield break;
            foreach (ProjectItem item in items)
            {
                // Pre-order: each item is yielded before its children.
                yield return item;
                foreach (var child in GetAllProjectItem(item.ProjectItems))
                    yield return child;
            }
        }

        public static bool IsPhysicalFile(ProjectItem item)
        {
            return item.Kind == EnvDTE.Constants.vsProjectItemKindPhysicalFile;
        }

        /// <summary>
        /// The path relative to the folder, or the path itself when it lies outside.
        /// </summary>
        public static string GetRelativePath(string path, string folder)
        {
            // Folders "C:\a" and "C:\a\" both become the root "C:\a\". The path "C:\a\b\c.cs" then
            // gives "b\c.cs". "C:\ab\c.cs" stays whole, because the trailing separator stops a
            // match on the bare prefix.
            var root = folder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return path.StartsWith(root, StringComparison.OrdinalIgnoreCase) ? path.Substring(root.Length) : path;
        }

        public static string GetFileName(ProjectItem item)
        {
            return item.FileNames[0];
        }

        public static string GetFileContent(ProjectItem item)
        {
            // Reads the file on disk, so edits not yet saved in an open editor are not seen.
            return File.ReadAllText(GetFileName(item));
        }

        /// <summary>
        /// The paths of the project's images whose build action embeds them.
        /// </summary>
        public static IEnumerable<string> EmbeddedImages(Project project)
        {
            // Keeps physical files with an image extension, then only those whose BuildAction,
            // converted to an int, equals the embedded resource value.
            return GetAllProjectItem(project)
                .Where(i => IsPhysicalFile(i) && ImageExtensions.Contains(Path.GetExtension(GetFileName(i)).ToLowerInvariant()))
                .Where(i => Convert.ToInt32(i.Properties.Item("BuildAction").Value) == EmbeddedResourceBuildAction)
                .Select(GetFileName);
        }
    }
}
