using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Expect.Core.BaseClasses
{
    /// <summary>
    /// An element that runs and keeps its status: a specification, a fixture, a row or a cell.
    /// </summary>
    [Serializable]
    public abstract class RunnableElement
    {
        private readonly ElementStatus _status = new ElementStatus();

        /// <summary>
        /// Indentation of the children's lines in the result messages.
        /// </summary>
        protected string errorChildPrefix = "\t";

        public ElementStatus Status
        {
            get { return _status; }
        }

        protected virtual IEnumerable<RunnableElement> Children
        {
            get { yield break; }
        }

        protected virtual string ElementErrorHeader()
        {
            return string.Empty;
        }

        /// <summary>
        /// Children only lower the element's own result: a failed child makes it fail, and an
        /// unresolved child (null with errors) makes a passing element unresolved.
        /// </summary>
        public virtual bool? CalculateResult()
        {
            var unresolved = false;
            foreach (var child in Children)
            {
                var result = child.CalculateResult();
                if (result == false)
                {
                    Status.Success = false;
                }
                else if (result == null && child.IsUnresolved)
                {
                    unresolved = true;
                }
            }
            if (unresolved && Status.Success == true)
            {
                Status.Success = null;
            }
            return Status.Success;
        }

        internal bool IsUnresolved
        {
            get { return Status.Success == null && (Status.Errors.Count > 0 || Children.Any(c => c.IsUnresolved)); }
        }

        /// <summary>
        /// Writes the header and the error records of every element whose result is success
        /// (for an empty result, only the unresolved ones), children indented under their parent.
        /// </summary>
        internal void WriteErrors(StringBuilder sb, string prefix, bool? success)
        {
            if (Status.Success != success || (success == null && !IsUnresolved))
                return;

            var header = ElementErrorHeader();
            if (!string.IsNullOrEmpty(header))
            {
                sb.AppendLine(prefix + header);
            }
            foreach (var error in Status.Errors)
            {
                sb.AppendLine(prefix + errorChildPrefix + error);
            }
            foreach (var child in Children)
            {
                child.WriteErrors(sb, prefix + errorChildPrefix, success);
            }
        }
    }
}
