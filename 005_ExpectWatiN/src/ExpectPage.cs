using Expect.Core;
using Expect.Core.Helpers;
using Expect.Core.Interfaces;
using WatiN.Core;

namespace Expect.WatiN
{
    /// <summary>
    /// An <see cref="IFixtureImplementation"/> that uses WatiN and applicable Domain Specific Fixture to run against a website
    /// </summary>
    public class ExpectPage : Page, IActorFixtureFormat
    {
        #region IActorFixtureFormat Members

        private IExecutionContext _context;
        
        /// <summary>
        /// Resolves the specified <see cref="IExecutionContext"/> by using <see cref="WatiNExtensions.Browser"/>
        /// </summary>
        public virtual void Resolve()
        {
            // Binds the page's WatiN contents to the browser shared in the context, so BeforeInit
            // must already have stored one.
            InitializeContents(Context.Browser());
        }

        /// <summary>
        /// Runs the row.
        /// </summary>
        /// <returns>Null if the fixture needs more setup, true if all rows pass, and false if one or more steps fail.</returns>
        public virtual bool? RunRow()
        {
            // Passes this page as the fixture instance so the row's steps run against its members.
            return Context.RunAsFluentFixture(Fixture, Row, this);
        }

        /// <summary>
        /// Gets or sets the specifcation containing the <see cref="IExecutionContext"/>
        /// </summary>
        public virtual IExecutionContext Context
        {
            // An explicitly set context wins; otherwise the specification's context is used, and
            // null comes back when neither is set.
            get { return _context ?? (Specification != null ? Specification.Context : null); }
            set { _context = value; }
        }

        #endregion

        #region IFixtureImplementation Members
        
        /// <summary>
        /// Ends the running of family of tests
        /// </summary>
        public virtual void EndRun()
        {
            
        }

        /// <summary>
        /// These are assigned by the runner before Resolve and RunRow are called.
        /// </summary>
        public virtual SpecificationDefinition Specification { get; set; }
        public virtual FixtureDefinition Fixture { get; set; }
        public virtual FixtureRow Row { get; set; }

        #endregion
    }
}
