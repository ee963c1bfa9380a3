using Expect.Core.Interfaces;

namespace Expect.Core.Helpers
{
    public static class ResolveFixtureHelpers
    {
        /// <summary>
        /// With no class given, tries fixture classes, then methods on the parent's class, then the
        /// container. A named class is looked up in the catalog.
        /// </summary>
        public static void Resolve(this IExecutionContext context, FixtureDefinition fixture)
        {

            if (fixture.ClassType == null && string.IsNullOrEmpty(fixture.ClassName))
            {
                context.AsFixtureClass(fixture);

                if (fixture.Parent.HasClass)
                {
                    context.AsMethodWithFixtureData(fixture.Parent.ClassType, fixture);
                }

                if (context.Container != null)
                {
                    context.AsMethodWithFixtureData(context.Container.GetType(), fixture);
                }
            }

            if (fixture.ClassType == null && !string.IsNullOrEmpty(fixture.ClassName)) fixture.ClassType = context.Catalog.GetFixture(fixture.ClassName);

            // The implementation is created only outside ResolveOnly mode.
            if (fixture.ClassType != null && !fixture.HasImplementation && !context.ResolveOnly) fixture.InitializeImplementation(context);

            if (fixture.HasImplementation) fixture.Implementation.Resolve();
        }
    }
}
