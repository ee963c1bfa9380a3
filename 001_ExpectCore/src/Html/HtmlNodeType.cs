/*
 * Kinds of node that an HTML document tree can contain.
 */
namespace Expect.Core.Html
{
	public enum HtmlNodeType
	{
		Document,
		Element,
		Comment,
		Text
	}
}
