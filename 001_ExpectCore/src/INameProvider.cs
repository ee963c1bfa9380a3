namespace Expect.Core
{
    /// <summary>
    /// Allows to process element names in order to serach fixture or specification by name
    /// </summary>
    public interface INameProvider
    {
        /// <summary>
        /// Provides version of input in order to check input against
        /// non conform input
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        string ConformString(string input);

        /// <summary>
        /// Provides version of input names aggregated in order to check it
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        string ElementName(params string[] inputs);

        /// <summary>
        /// Checks if the input corresponds to a method identifier
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        bool IsAMethod(string input);

        /// <summary>
        /// Removes the method identifier
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        string RemoveMethodIdentifier(string input);

        /// <summary>
        /// Check against the input keyword
        /// </summary>
        /// <param name="keyword"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        bool IsAKeywordFor(string keyword, string input);
    }
}
