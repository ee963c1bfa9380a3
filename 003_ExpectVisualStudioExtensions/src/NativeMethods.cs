namespace Expect.VisualStudio.Extensions
{
    /// <summary>
    /// Win32 values that the SDK keeps internal.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// The Yes button's result of a message box.
        /// </summary>
        public const int IDYES = 6;
    }
}
