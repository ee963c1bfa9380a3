using Expect.Core.Interfaces;

namespace Expect.Core.Commands
{
    public static class ResolveSpecification
    {
        /// <summary>
        /// Finds the specification's class by its class name, else its name, and creates its
        /// instance unless the context only resolves.
        /// </summary>
        public static void Resolve(IExecutionContext context, SpecificationDefinition spec)
        {
            if (spec.ClassType == null)
            {
                spec.ClassType = context.Catalog.GetSpecification(spec.ClassName ?? spec.Name);
            }
            if (spec.HasClass && !spec.HasImplementation && !context.ResolveOnly)
            {
                spec.InitializeImplementation(context);
            }
        }
    }
}
