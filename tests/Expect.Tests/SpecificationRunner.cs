using Expect.Core;

namespace Expect.Tests
{
    /// <summary>
    /// Runs a specification the way a generated test class does: a fresh context, then each
    /// fixture added row by row and ended, then the result.
    /// </summary>
    static class SpecificationRunner
    {
        public static SpecificationDefinition Run(this AbstractSpecificationContainer container, string name, params string[][][] fixtures)
        {
            container.InitializeContext();
            var spec = new SpecificationDefinition();
            Fill(container, spec, name, fixtures);
            spec.CalculateResult();
            return spec;
        }

        public static void Fill(AbstractSpecificationContainer container, SpecificationDefinition spec, string name, params string[][][] fixtures)
        {
            spec.Context = container.Context;
            spec.Name = name;
            foreach (var rows in fixtures)
            {
                var fixture = spec.AddFixture();
                foreach (var row in rows)
                {
                    fixture.WithRow(row);
                }
                fixture.EndRun();
            }
        }

        public static string[][] Fixture(params string[][] rows)
        {
            return rows;
        }

        public static string[] Row(params string[] cells)
        {
            return cells;
        }
    }
}
