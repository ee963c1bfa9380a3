/*
 * Keeps child elements in a typed list in the order they were added, and hands that same list to
 * RunnableElement as Children. CalculateResult and WriteErrors therefore walk the children in that
 * order. Add is virtual, and the indexer, Count and both enumerators all read this one list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Expect.Core.BaseClasses
{
    /// <summary>
    /// A runnable element made of child elements, kept in the order they were added.
    /// </summary>
    [Serializable]
    public class RunnableList<T> : RunnableElement, IEnumerable<T> where T : RunnableElement
    {
        private readonly List<T> _childElements = new List<T>();

        public IList<T> ChildElements
        {
            get { return _childElements; }
        }

        public int Count
        {
            get { return _childElements.Count; }
        }

        public T this[int index]
        {
            get { return _childElements[index]; }
        }

        public virtual void Add(T item)
        {
            _childElements.Add(item);
        }

        /// <summary>
        /// Each child is cast to the base type, so the inherited result and error walks see exactly
        /// what Add put in the list.
        /// </summary>
        protected override IEnumerable<RunnableElement> Children
        {
            get { return _childElements.Cast<RunnableElement>(); }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _childElements.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _childElements.GetEnumerator();
        }
    }
}
