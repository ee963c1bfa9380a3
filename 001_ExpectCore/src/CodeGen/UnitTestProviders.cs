namespace Expect.Core.CodeGen
{
    /// <summary>
    /// Any value other than NUnit yields MsTest attribute names. None only skips the framework
    /// import.
    /// </summary>
    public enum UnitTestProviders
    {
        /// <summary>
        /// no unit test provider
        /// </summary>
        None,

        /// <summary>
        /// use MsTest attributes
        /// </summary>
        MsTest,

        /// <summary>
        /// use NUnit attributes
        /// </summary>
        NUnit
    }
}
