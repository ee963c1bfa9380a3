using System.Linq;
using System.Reflection;
using Expect.Core.Helpers;

namespace Expect.Core.Fixtures
{
    /// <summary>
    /// A fixture whose first row names a method of the specification class, else of the
    /// container, that takes the row's arguments and the table under it as FixtureData. The
    /// method is called once all rows are in, at EndRun.
    /// </summary>
    public class MethodWithFixtureDataFixture : AbstractFixture
    {
        private object _owner;
        private MethodInfo _method;

        public override void Resolve()
        {
            foreach (var owner in new object[] { Specification.Implementation, Context.Container }.Where(o => o != null))
            {
                _method = ReflectionHelper.FindMethodWithFixtureData(Context, owner.GetType(), Fixture.Rows[0]);
                if (_method != null)
                {
                    _owner = owner;
                    return;
                }
            }
        }

        public override bool? RunRow()
        {
            return null;
        }

        public override void EndRun()
        {
            var row = Fixture.Rows[0];
            var result = ResolutionHelpers.RunRowMethod(row, _method.Name, _owner.GetType().FullName, _method.GetParameters().Length, () =>
            {
                var r = ReflectionHelper.Invoke(Context, _owner, _method, row.ArgsForFluent().ToArray(), Fixture.GetFixtureDataWithoutFirstRow());
                return r is bool ? (bool)r : true;
            });
            if (result != null)
            {
                Fixture.Status.Success = result;
                Specification.Status.Success = Specification.Status.Success == false ? false : result;
            }
        }
    }
}
