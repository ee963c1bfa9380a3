using System;
using Expect.Core.BaseClasses;

namespace Expect.Core
{
    /// <summary>
    /// One cell of a fixture row. DisplayText is the text unless a fixture sets what to show.
    /// </summary>
    [Serializable]
    public class FixtureCell : RunnableElement
    {
        private string _displayText;

        public string Text { get; set; }

        public object ExpectedValue { get; set; }

        public string DisplayText
        {
            get { return _displayText ?? Text; }
            set { _displayText = value; }
        }

        protected override string ElementErrorHeader()
        {
            return Status.Success == false ? string.Format("Cell failed : {0}", DisplayText) : string.Empty;
        }
    }
}
