using Expect.Core.Interfaces;

namespace Expect.Core
{
    /// <summary>
    /// Base of fixture classes: the runner sets Specification and Fixture, and the context is the
    /// specification's unless one is set.
    /// </summary>
    public abstract class AbstractFixture : IFixtureImplementation
    {
        private IExecutionContext _context;

        public IExecutionContext Context
        {
            get { return _context ?? (Specification != null ? Specification.Context : null); }
            set { _context = value; }
        }

        public SpecificationDefinition Specification { get; set; }

        public FixtureDefinition Fixture { get; set; }

        public FixtureRow Row { get; set; }

        public virtual void Resolve()
        {
        }

        public abstract bool? RunRow();

        public virtual void EndRun()
        {
        }
    }
}
