/*
 * Holds one HTML parse error as a set of values that cannot change after construction: its code,
 * line, column, absolute stream offset, offending source text and reason message. Only this
 * assembly can create one, and each value is exposed through a read-only getter.
 */
namespace Expect.Core.Html
{
    public class HtmlParseError
    {
        readonly HtmlParseErrorCode _code;
        readonly int _line;
        readonly int _linePosition;
        readonly string _reason;
        readonly string _sourceText;
        readonly int _streamPosition;

        /// <summary>
        /// streamPosition comes before sourceText here, not in the field order, so positional
        /// callers must follow this signature.
        /// </summary>
        internal HtmlParseError(HtmlParseErrorCode code, int line, int linePosition, int streamPosition, string sourceText, string reason)
        {
            _code = code;
            _line = line;
            _linePosition = linePosition;
            _streamPosition = streamPosition;
            _sourceText = sourceText;
            _reason = reason;
        }

        public HtmlParseErrorCode Code
        {
            get { return _code; }
        }

        public int Line
        {
            get { return _line; }
        }

        public int LinePosition
        {
            get { return _linePosition; }
        }

        public int StreamPosition
        {
            get { return _streamPosition; }
        }

        public string SourceText
        {
            get { return _sourceText; }
        }

        public string Reason
        {
            get { return _reason; }
        }
    }
}
