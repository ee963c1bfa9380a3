/*
 * Defines an attribute holding one name string; it can be applied several times to classes or
 * methods, and derived classes inherit it.
 */
using System;

namespace Expect.Core
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, Inherited = true, AllowMultiple = true)]
    public class FixtureHintAttribute: Attribute
    {
        public string Name { get; private set; }
        public FixtureHintAttribute(string name)
        {
            this.Name = name;
        }
    }
}
