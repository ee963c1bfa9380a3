/*
 * Finds the repository root by climbing from the test assembly's folder to the first folder that
 * holds Expect.sln, and builds example project paths from it.
 */
using System;
using System.IO;

namespace Expect.Tests
{
    /// <summary>
    /// Paths of the example project, found from the test assembly's folder.
    /// </summary>
    static class Example
    {
        public static readonly string Root = FindRoot();

        public static readonly string ProjectFolder = Path.Combine(Root, "example", "Expect.Example") + Path.DirectorySeparatorChar;

        public static string File(string relativePath)
        {
            return Path.Combine(ProjectFolder, relativePath);
        }

        private static string FindRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // If no folder up to the drive root holds the file, dir becomes null and the next
            // check throws.
            while (!System.IO.File.Exists(Path.Combine(dir.FullName, "Expect.sln")))
            {
                dir = dir.Parent;
            }
            return dir.FullName;
        }
    }
}
