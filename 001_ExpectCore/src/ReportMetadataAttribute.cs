/*
 * Class-only attribute carrying a report Name and Path, both plain strings that are stored and
 * returned unchanged.
 */
using System;

namespace Expect.Core
{
    /// <summary>
    /// AllowMultiple keeps its default of false, so a class can carry this attribute at most once.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ReportMetadataAttribute : Attribute
    {
        private string name;
        private string path;

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public string Path
        {
            get
            {
                return this.path;
            }

            set
            {
                this.path = value;
            }
        }
    }
}
