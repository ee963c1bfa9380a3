using System;
using Expect.Core.Errors;
using Expect.Core.Helpers;
using Expect.Core.Interfaces;

namespace Expect.Core.Fixtures
{
    /// <summary>
    /// A table whose first row is a header. A header cell names a field or property that each
    /// later row sets from its cell; a header cell ending in '?' names a field, property or
    /// parameterless method whose value is compared with the cell. A row passes when all of its
    /// compared cells do.
    /// </summary>
    public abstract class ColumnFixture : AbstractFixture, ITableFixtureFormat
    {
        public override bool? RunRow()
        {
            var header = Fixture.Rows[0];
            if (Row == header)
                return null;

            return ResolutionHelpers.RunRowMethod(Row, "RunRow", GetType().FullName, 0, () => RunColumns(header));
        }

        private bool? RunColumns(FixtureRow header)
        {
            var result = TableFixtureHelpers.SetInputs(Context, this, header, Row);
            if (result == false)
                return false;

            var failed = false;
            for (var i = 0; i < header.Count; i++)
            {
                if (!header[i].Text.EndsWith("?"))
                    continue;

                var name = Context.NameProvider.ElementName(header[i].Text);
                object actual;
                Type type;
                if (!TryGetValue(name, out actual, out type))
                {
                    Row.Status.AddError(ElementNotFoundError.PropertyOrField(name, GetType().FullName));
                    result = null;
                    continue;
                }

                var cell = Row[i];
                cell.Status.Success = Equals(Context.Catalog.GetValue(type, cell.Text), actual);
                if (cell.Status.Success == false)
                {
                    cell.DisplayText = string.Format("{0} (actual {1})", cell.Text, actual);
                    failed = true;
                }
            }
            return failed ? false : result;
        }

        private bool TryGetValue(string name, out object value, out Type type)
        {
            var field = GetType().GetField(name);
            var property = GetType().GetProperty(name);
            var method = GetType().GetMethod(name, Type.EmptyTypes);
            if (field != null)
            {
                type = field.FieldType;
                value = field.GetValue(this);
            }
            else if (property != null)
            {
                type = property.PropertyType;
                value = property.GetValue(this, null);
            }
            else if (method != null && method.ReturnType != typeof(void))
            {
                type = method.ReturnType;
                value = method.Invoke(this, null);
            }
            else
            {
                type = null;
                value = null;
                return false;
            }
            return true;
        }
    }
}
