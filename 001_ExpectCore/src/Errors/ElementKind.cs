/*
 * Kinds of code element that an error can refer to.
 */
namespace Expect.Core.Errors
{
    public enum ElementKind
    {
        Keyword,
        PropertyOrField,
        Method,
        Fixture,
        Specification,
        Class,
        Constructor
    }
}
