/*
 * Tests of table fixtures, where the first row names the class, the second row names columns, and
 * each row after that is data. Multiplication is a column fixture whose plain columns set the
 * field or property of the same name, and whose columns ending in "?" compare a method's result
 * with the cell. Orders is a feed fixture that receives each data row after its columns are set.
 * The tests check pass and fail status, which row carries an error, and the message text.
 */
using System.Collections.Generic;
using System.Linq;
using Expect.Core;
using Expect.Core.Errors;
using Expect.Core.Fixtures;
using Xunit;
using static Expect.Tests.SpecificationRunner;

namespace Expect.Tests
{
    /// <summary>
    /// Left is a field and Right a property, so the header binds to both kinds of member.
    /// </summary>
    public class Multiplication : ColumnFixture
    {
        public int Left;

        public int Right { get; set; }

        /// <summary>
        /// Read through the "Product?" column; the row 4 5 21 fails because this returns 20.
        /// </summary>
        public int Product()
        {
            return Left * Right;
        }
    }

    public class Orders : ObjectFeedFixture
    {
        /// <summary>
        /// Static because the runtime creates the fixture; it is cleared at the start of the test
        /// that reads it.
        /// </summary>
        public static List<string> Fed = new List<string>();

        public string Item;

        public decimal Price { get; set; }

        /// <summary>
        /// Item and Price are already set from the row's cells when this runs, and returning false
        /// fails the row, so a price of 0 fails the run.
        /// </summary>
        public override bool? Feed(FixtureRow row)
        {
            Fed.Add(Item + "=" + Price);
            return Price > 0;
        }
    }

    public class TableFixtureTests
    {
        [Fact]
        public void A_column_fixture_compares_its_question_columns()
        {
            var passing = new RuntimeContainer().Run("Tables",
                Fixture(Row("Multiplication"), Row("Left", "Right", "Product?"), Row("2", "3", "6"), Row("4", "5", "20")));
            Assert.True(passing.Status.Success);

            var failing = new RuntimeContainer().Run("Tables",
                Fixture(Row("Multiplication"), Row("Left", "Right", "Product?"), Row("2", "3", "6"), Row("4", "5", "21")));
            Assert.False(failing.Status.Success);
            var message = failing.GetMessageForFailedResult();
            // Only the failing row is reported, and both the row and its cell show the actual
            // value.
            Assert.Contains("Row failed : 4 | 5 | 21 (actual 20)", message);
            Assert.Contains("Cell failed : 21 (actual 20)", message);
            Assert.DoesNotContain("2 | 3", message);
        }

        [Fact]
        public void An_object_feed_fixture_receives_each_row()
        {
            Orders.Fed.Clear();
            var spec = new RuntimeContainer().Run("Tables",
                Fixture(Row("Orders"), Row("Item", "Price"), Row("pen", "1.5"), Row("book", "12")));
            Assert.True(spec.Status.Success);
            Assert.Equal(new[] { "pen=1.5", "book=12" }, Orders.Fed);

            var free = new RuntimeContainer().Run("Tables", Fixture(Row("Orders"), Row("Item", "Price"), Row("gift", "0")));
            Assert.False(free.Status.Success);
        }

        [Fact]
        public void A_missing_member_and_a_wrong_number_of_cells_are_reported()
        {
            var missing = new RuntimeContainer().Run("Tables",
                Fixture(Row("Multiplication"), Row("Left", "Middle", "Sum?"), Row("2", "3", "5")));
            Assert.Null(missing.Status.Success);
            // Rows leaves out the class-name row, so index 1 is the first data row, and one
            // ElementNotFoundError is expected for each unknown column, with "Sum?" looked up as
            // Sum.
            var errors = missing.Fixtures[0].Rows[1].Status.Errors;
            Assert.Equal(new NFitError[] { ElementNotFoundError.PropertyOrField("Middle", typeof(Multiplication).FullName),
                                           ElementNotFoundError.PropertyOrField("Sum", typeof(Multiplication).FullName) }, errors);
            var message = missing.GetMessageForInconclusiveResult();
            Assert.Contains("2 | 3 | 5", message);
            Assert.DoesNotContain("Left | Middle | Sum?", message);

            // One cell under two columns is expected to give a NumberOfCellsInvalid format error,
            // which fails the run instead of leaving it inconclusive.
            var shortRow = new RuntimeContainer().Run("Tables", Fixture(Row("Orders"), Row("Item", "Price"), Row("pen")));
            Assert.False(shortRow.Status.Success);
            var error = (FixtureFormatError)shortRow.Fixtures[0].Rows[1].Status.Errors.Single();
            Assert.Equal(FixtureFormatErrorKind.NumberOfCellsInvalid, error.Kind);
            Assert.Contains("Fixture format error (NumberOfCellsInvalid)", shortRow.GetMessageForFailedResult());
        }
    }
}
