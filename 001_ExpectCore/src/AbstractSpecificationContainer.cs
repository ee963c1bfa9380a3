using Expect.Core.Interfaces;

namespace Expect.Core
{
    /// <summary>
    /// Default base of generated test classes. InitializeContext gives the container a fresh
    /// context that knows its own assembly's classes and Expect.Core's fixtures.
    /// </summary>
    public abstract class AbstractSpecificationContainer : ISpecificationContainer
    {
        public IExecutionContext Context { get; set; }

        public virtual void InitializeContext()
        {
            var nameProvider = new DefaultNameProvider();
            var catalog = new DefaultExpectCatalog(nameProvider);
            catalog.ImportTypes(typeof(AbstractSpecificationContainer).Assembly);
            catalog.ImportTypes(GetType().Assembly);
            Context = new DefaultExecutionContext { Container = this, NameProvider = nameProvider, Catalog = catalog };
        }

        public virtual void BeforeInit()
        {
        }

        public virtual void AfterInit()
        {
        }

        public virtual void BeforeTeardown()
        {
        }

        public virtual void AfterTeardown()
        {
        }
    }
}
