using System;
using System.Collections.Generic;
using Expect.Core.Errors;

namespace Expect.Core.BaseClasses
{
    /// <summary>
    /// Outcome of one element: Success is null while the element is not (or could not be)
    /// resolved, and the error records tell why.
    /// </summary>
    [Serializable]
    public class ElementStatus
    {
        private readonly List<NFitError> _errors = new List<NFitError>();

        public bool? Success { get; set; }

        public IList<NFitError> Errors
        {
            get { return _errors; }
        }

        public void AddError(NFitError error)
        {
            _errors.Add(error);
        }
    }
}
