using System;
using System.Reflection;
using Expect.Core.Errors;

namespace Expect.Core.Helpers
{
    public static class ResolutionHelpers
    {
        /// <summary>
        /// Runs the row's call and records its outcome on the row: a missing method leaves it
        /// unresolved, an exception the method threw fails it with the exception's text.
        /// </summary>
        public static bool? RunRowMethod(FixtureRow row, string name, string typeName, int argCount, Func<bool?> run)
        {
            try
            {
                row.Status.Success = run();
            }
            catch (MethodNotFoundException)
            {
                row.Status.AddError(ElementNotFoundError.Method(name, typeName, argCount));
                row.Status.Success = null;
            }
            catch (Exception ex)
            {
                var thrown = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                row.Status.AddError(new UnexpectedError(thrown));
                row.Status.Success = false;
            }
            return row.Status.Success;
        }
    }
}
