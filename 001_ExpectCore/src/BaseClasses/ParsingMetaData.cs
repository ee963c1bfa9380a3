/*
 * Records a parsed source line's number, raw text and trimmed text; only this assembly sets them.
 */
namespace Expect.Core.BaseClasses
{
    public class ParsingMetaData
    {
        public int          LineNumber { get; internal set; }
        public string       Content { get; internal set; }
        public string       TrimmedContent { get; internal set; }
    }
}
