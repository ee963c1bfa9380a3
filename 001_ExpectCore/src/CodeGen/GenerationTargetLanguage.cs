namespace Expect.Core.CodeGen
{
    /// <summary>
    /// different target available for generation
    /// </summary>
    public enum GenerationTargetLanguage
    {
        /// <summary>
        /// Other covers any target that is neither C# nor VB.
        /// </summary>
        CSharp,
        VB,
        Other
    }
}
