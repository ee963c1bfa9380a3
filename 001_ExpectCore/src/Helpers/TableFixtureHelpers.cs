using System.Linq;
using System.Reflection;
using Expect.Core.Errors;
using Expect.Core.Interfaces;

namespace Expect.Core.Helpers
{
    internal static class TableFixtureHelpers
    {
        /// <summary>
        /// Sets the fixture's field or property that each input column (a header cell not ending
        /// in '?') names from the row's cell. False when the row has another number of cells than
        /// the header, null when a column names no member; both are reported on the row.
        /// </summary>
        internal static bool? SetInputs(IExecutionContext context, object fixture, FixtureRow header, FixtureRow row)
        {
            if (row.Count != header.Count)
            {
                row.Status.AddError(new FixtureFormatError(FixtureFormatErrorKind.NumberOfCellsInvalid,
                    string.Format("the row has {0} cells where the header has {1}", row.Count, header.Count)));
                return false;
            }

            bool? result = true;
            for (var i = 0; i < header.Count; i++)
            {
                if (header[i].Text.EndsWith("?"))
                    continue;

                var name = context.NameProvider.ElementName(header[i].Text);
                var member = fixture.GetType().GetMember(name, MemberTypes.Field | MemberTypes.Property, BindingFlags.Public | BindingFlags.Instance).FirstOrDefault();
                var field = member as FieldInfo;
                var property = member as PropertyInfo;
                if (field != null)
                {
                    field.SetValue(fixture, context.Catalog.GetValue(field.FieldType, row[i].Text));
                }
                else if (property != null)
                {
                    property.SetValue(fixture, context.Catalog.GetValue(property.PropertyType, row[i].Text), null);
                }
                else
                {
                    row.Status.AddError(ElementNotFoundError.PropertyOrField(name, fixture.GetType().FullName));
                    result = null;
                }
            }
            return result;
        }
    }
}
