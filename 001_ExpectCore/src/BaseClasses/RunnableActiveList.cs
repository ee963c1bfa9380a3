using System;
using Expect.Core.Interfaces;

namespace Expect.Core.BaseClasses
{
    /// <summary>
    /// A runnable list that a class implements: the class is known by its name or its type, and
    /// its instance is the implementation.
    /// </summary>
    public abstract class RunnableActiveList<T, TImpl> : RunnableList<T>
        where T : RunnableElement
        where TImpl : class
    {
        public string ClassName { get; set; }

        public Type ClassType { get; set; }

        public bool HasClass
        {
            get { return ClassType != null; }
        }

        public TImpl Implementation { get; set; }

        public bool HasImplementation
        {
            get { return Implementation != null; }
        }

        public abstract TImpl GetImplementation(IExpectCatalog catalog);

        public abstract void InitializeImplementation(IExecutionContext ctx);
    }
}
