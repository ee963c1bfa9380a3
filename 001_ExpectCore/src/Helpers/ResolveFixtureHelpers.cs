/*
 * Decides which class implements a fixture. When no class is named, it tries three sources in
 * order: a catalog fixture named by the first row, a method on the parent specification's class,
 * and a method on the container. Each later step acts only while ClassType is still unset. A named
 * class is then looked up in the catalog. The implementation is created unless only resolving, and
 * then resolved.
 */
using System;
using System.Linq;
using Expect.Core.Fixtures;
using Expect.Core.Interfaces;

namespace Expect.Core.Helpers
{
    public static class ResolveFixtureHelpers
    {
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

            // In resolve-only mode no implementation is created, so the next line resolves only
            // one that already exists.
            if (fixture.ClassType != null && !fixture.HasImplementation && !context.ResolveOnly) fixture.InitializeImplementation(context);

            if (fixture.HasImplementation) fixture.Implementation.Resolve();
        }

        /// <summary>
        /// A fixture class named by the first row: that row becomes the fixture's definition, and
        /// its arguments the constructor's.
        /// </summary>
        public static void AsFixtureClass(this IExecutionContext context, FixtureDefinition fixture)
        {
            var row = fixture.Rows[0];
            var type = context.Catalog.GetFixture(context.NameProvider.ElementName(row.NamesForFluent().ToArray()));
            if (type == null)
                return;
            fixture.ClassType = type;
            fixture.Definition = row;
            // The row is taken out of Rows, so it is no longer treated as a data row.
            fixture.Rows.Remove(row);
        }

        /// <summary>
        /// A method of type taking the first row's arguments and a trailing FixtureData.
        /// </summary>
        public static void AsMethodWithFixtureData(this IExecutionContext context, Type type, FixtureDefinition fixture)
        {
            // The ClassType check keeps the first match. A match is recorded only as
            // MethodWithFixtureDataFixture, not as the method or its type.
            if (fixture.ClassType == null && ReflectionHelper.FindMethodWithFixtureData(context, type, fixture.Rows[0]) != null)
            {
                fixture.ClassType = typeof(MethodWithFixtureDataFixture);
            }
        }
    }
}
