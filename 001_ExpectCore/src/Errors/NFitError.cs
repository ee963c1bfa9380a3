/*
 * Abstract serializable base for error types such as UnexpectedError.
 */
using System;

namespace Expect.Core.Errors
{
    [Serializable]
    public abstract class NFitError
    {
    }
}
