using Expect.Core.Interfaces;
namespace Expect.Core
{
    /// <summary>
    /// Represent an implementation of a fixture
    /// </summary>
    public interface IFixtureImplementation : IContextConsumer
    {
        /// <summary>
        /// Access the execution context
        /// </summary>
        new IExecutionContext Context
        {
            // Redeclared with new over IContextConsumer.Context. One public property in an
            // implementing class satisfies both declarations.
            get;
            set;
        }

        /// <summary>
        /// Access the parent specification
        /// </summary>
        SpecificationDefinition Specification { get; set; }

        /// <summary>
        /// Access the fixture definition
        /// </summary>
        FixtureDefinition Fixture { get; set; }

        /// <summary>
        /// Access the currently running row
        /// </summary>
        FixtureRow Row
        {
            // Row currently being run. RunRow returns a nullable result, so a row can end without
            // pass or fail.
            get;
            set;
        }

        /// <summary>
        /// Instanciate and resolve all the references
        /// </summary>
        void Resolve();

        /// <summary>
        /// Run the specified row
        /// </summary>
        /// <returns></returns>
        bool? RunRow();

        /// <summary>
        /// End the run, raising all the errors
        /// </summary>
        void EndRun();
    }
}
