/*
 * Exception carrying the name of a method that could not be found and the type it was searched on;
 * the constructor stores both through the public settable properties.
 */
using System;

namespace Expect.Core.Errors
{
    public class MethodNotFoundException : Exception
    {
        private string methodName;
        private Type targetType;

        public string MethodName
        {
            get { return methodName; }
            set { methodName = value; }
        }

        public Type TargetType
        {
            get { return targetType; }
            set { targetType = value; }
        }

        public MethodNotFoundException(string methodName, Type targetType)
        {
            this.MethodName = methodName;
            this.TargetType = targetType;
        }


    }
}
