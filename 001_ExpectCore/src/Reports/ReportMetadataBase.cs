/*
 * Abstract, enumerable list of report items, each one a file or folder name. Initialize is left to
 * subclasses. AddFile and AddFolder append items in call order, and the list is read through
 * Count, the indexer or enumeration.
 */
using System.Collections.Generic;

namespace Expect.Core.Reports
{
    public abstract class ReportMetadataBase : System.Collections.Generic.IEnumerable<ReportMetadataItem>
    {
        List<ReportMetadataItem> _items = new List<ReportMetadataItem>();

        public abstract void Initialize();

        /// <summary>
        /// Reads by position in insertion order; an index outside 0 to Count-1 makes the List throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public ReportMetadataItem this[int idx]
        {
            get
            {
                return _items[idx];
            }
        }

        public void AddFile(string name)
        {
            _items.Add(new ReportMetadataItem() { Kind = ReportItemKind.File, Name = name });
        }

        public void AddFolder(string name)
        {
            _items.Add(new ReportMetadataItem() { Kind = ReportItemKind.Folder, Name = name });
        }

        public int Count
        {
            get
            {
                return _items.Count;
            }
        }

        public IEnumerator<ReportMetadataItem> GetEnumerator()
        {
            return (IEnumerator<ReportMetadataItem>)_items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return (System.Collections.IEnumerator)_items.GetEnumerator();
        }

    }
}
