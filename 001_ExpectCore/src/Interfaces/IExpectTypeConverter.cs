using System;
using Expect.Core;
namespace Expect.Core.Interfaces
{
    /// <summary>
    /// Converters should support this interface to create values in an intermediate language
    /// </summary>
    public interface IExpectTypeConverter
    {
        /// <summary>
        /// Conver a string to a value
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        object Convert(string text);
    }
}
