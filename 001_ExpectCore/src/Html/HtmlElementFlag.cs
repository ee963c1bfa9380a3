/*
 * Combinable bit flags that describe parsing traits of an HTML element.
 */
using System;


namespace Expect.Core.Html
{
    [Flags]
    public enum HtmlElementFlag
    {
        CData=0x1,
        Empty=0x2,
        Closed=0x4,
        CanOverlap=0x8
    }
}
