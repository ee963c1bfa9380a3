namespace Expect.Core.Interfaces
{
    /// <summary>
    /// Interface for SpecificationContainer Classes
    /// </summary>
    public interface ISpecificationContainer : IContextConsumer
    {
        /// <summary>
        /// This method initializen the execution context
        /// </summary>
        void InitializeContext();
        /// <summary>
        /// Generated test classes call these around setup and teardown, each followed by its
        /// Extension hook.
        /// </summary>
        void BeforeInit();
        void AfterInit();
        void BeforeTeardown();
        void AfterTeardown();
    }
}
