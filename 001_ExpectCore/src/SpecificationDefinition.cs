/*
 * Holds one specification: its fixtures, kept as the base list's child elements, its child
 * specifications, optional setup and teardown specifications and a link to its parent. AddFixture
 * creates each fixture bound to this specification and appends it. After a run, CalculateResult
 * turns the base result into the specification's status, and the message methods write the errors
 * behind a failed or unresolved result. The implementation comes from ClassType, else from the
 * catalog by ClassName or Name, and is given the execution context.
 */
using System.Collections.Generic;
using System.Text;
using Expect.Core.BaseClasses;
using Expect.Core.Interfaces;

namespace Expect.Core
{
    /// <summary>
    /// A specification: its fixtures, run in order, and its child specifications. Its
    /// implementation class is found through the catalog by its name.
    /// </summary>
    public class SpecificationDefinition : RunnableActiveList<FixtureDefinition, ISpecificationImplementation>
    {
        private readonly List<SpecificationDefinition> _childSpecs = new List<SpecificationDefinition>();

        public string Name { get; set; }

        public string Id { get; set; }

        public IExecutionContext Context { get; set; }

        public SpecificationDefinition ParentSpecification { get; set; }

        public SpecificationDefinition Setup { get; set; }

        public SpecificationDefinition Teardown { get; set; }

        public IList<FixtureDefinition> Fixtures
        {
            get { return ChildElements; }
        }

        public IList<SpecificationDefinition> ChildSpecs
        {
            get { return _childSpecs; }
        }

        public FixtureDefinition AddFixture()
        {
            var fixture = new FixtureDefinition(this);
            Add(fixture);
            return fixture;
        }

        public FixtureDefinition AddFixture<T>()
        {
            // The fixture's class is set to T directly instead of being looked up.
            return AddFixture().WithClass(typeof(T));
        }

        /// <summary>
        /// False if anything failed, null if something was never resolved, true otherwise (also
        /// with no fixture).
        /// </summary>
        public override bool? CalculateResult()
        {
            // A null base result with nothing marked unresolved, as with no fixture at all, counts
            // as a pass; with IsUnresolved set it stays null.
            if (base.CalculateResult() == null && !IsUnresolved)
            {
                Status.Success = true;
            }
            return Status.Success;
        }

        public string GetMessageForFailedResult()
        {
            return GetMessage(false);
        }

        public string GetMessageForInconclusiveResult()
        {
            return GetMessage(null);
        }

        private string GetMessage(bool? success)
        {
            var sb = new StringBuilder();
            // The wanted outcome is passed on: false for the failure message, null for the
            // inconclusive one.
            WriteErrors(sb, string.Empty, success);
            return sb.ToString();
        }

        protected override string ElementErrorHeader()
        {
            if (!Status.Success.HasValue)
            {
                return string.Format("The specification was not properly resolved : {0}", Name);
            }
            // A passed specification gives an empty header.
            return Status.Success.Value ? string.Empty : string.Format("Specification failed : {0}", Name);
        }

        public override ISpecificationImplementation GetImplementation(IExpectCatalog catalog)
        {
            // ClassType wins; otherwise the catalog is asked for ClassName, or Name when that is
            // null. Activator.CreateInstance needs a public parameterless constructor.
            var type = ClassType ?? catalog.GetSpecification(ClassName ?? Name);
            return type == null ? null : (ISpecificationImplementation)System.Activator.CreateInstance(type);
        }

        public override void InitializeImplementation(IExecutionContext ctx)
        {
            Implementation = GetImplementation(ctx.Catalog);
            // With no implementation type found, Implementation is null and no context is set.
            if (Implementation != null)
            {
                Implementation.Context = ctx;
            }
        }
    }
}
