/*
 * Tests that drive the Expect runtime end to end: SpecificationRunner.Run turns arrays of string
 * rows into fixtures, and the assertions check how each row is resolved to constructors, methods,
 * fixture classes or providers, and what status and messages come back. The small classes above
 * the tests are targets those rows resolve to. Several of them record their calls in static
 * fields, so a test can see effects after the runtime has made its own instances. That static
 * state is not reset between tests.
 */
using System;
using System.Linq;
using Expect.Core;
using Expect.Core.Fixtures;
using Xunit;
using static Expect.Tests.SpecificationRunner;

namespace Expect.Tests
{
    /// <summary>
    /// Specification implementation for the "Account specification" runs; the first test expects
    /// the run's Implementation to be an instance of it, so rows are tried here before the
    /// container.
    /// </summary>
    public class AccountSpecification : AbstractSpecImplementation
    {
        public int Balance;

        /// <summary>
        /// Returning this lets a row such as Deposit 10 Deposit 5 call again on the same object,
        /// which leaves Balance at 15.
        /// </summary>
        public AccountSpecification Deposit(int amount)
        {
            Balance += amount;
            return this;
        }

        /// <summary>
        /// A false result here is what makes a row fail rather than pass.
        /// </summary>
        public bool TheBalanceIs(int expected)
        {
            return Balance == expected;
        }

        /// <summary>
        /// The returned Receipt becomes the target for the rest of the row, so "Sign" after
        /// "Receipt for ann" calls Receipt.Sign.
        /// </summary>
        public Receipt ReceiptFor(string customer)
        {
            return new Receipt { Customer = customer };
        }

        public void Crash(string why)
        {
            throw new InvalidOperationException("crashed because " + why);
        }
    }

    public class Receipt
    {
        /// <summary>
        /// Static because the runtime creates and discards the Receipt; the test reads the signer
        /// from here.
        /// </summary>
        public static string Signed;

        public string Customer;

        public void Sign()
        {
            Signed = Customer;
        }
    }

    public class RuntimeContainer : AbstractSpecificationContainer
    {
        public string Greeting;

        public void Greet(string name)
        {
            Greeting = "hello " + name;
        }

        /// <summary>
        /// The FixtureData argument holds the rows under the calling row, keyed by the header cell,
        /// so the rows 1 and 5 under "Value" sum to 6.
        /// </summary>
        public bool SumOfIs(int expected, FixtureData data)
        {
            return data.Sum(r => int.Parse(r["Value"])) == expected;
        }
    }

    public class OpenAccount : AbstractFixture
    {
        /// <summary>
        /// Static so the tests can read the constructor argument without the fixture instance.
        /// </summary>
        public static string Owner;

        public OpenAccount(string owner)
        {
            Owner = owner;
        }

        /// <summary>
        /// Called for each row after the first; the row passes only if its first cell equals the
        /// owner given to the constructor.
        /// </summary>
        public override bool? RunRow()
        {
            return Row[0].Text == Owner;
        }
    }

    public class Teller : ActorFixture
    {
        /// <summary>
        /// Static record of the last Serve call, read by the tests.
        /// </summary>
        public static int Served;

        public Teller Serve(int customers)
        {
            Served = customers;
            return this;
        }
    }

    public class RuntimeTests
    {
        [Fact]
        public void Rows_run_as_fluent_calls_on_the_specification_then_the_container()
        {
            // Greet is absent from AccountSpecification and is expected to resolve on the
            // container, while the other rows run on the specification.
            var passing = new RuntimeContainer().Run("Account specification",
                Fixture(Row("Deposit", "10", "Deposit", "5"), Row("Greet", "ann"), Row("Receipt for", "ann", "Sign")));
            Assert.True(passing.Status.Success);
            Assert.Equal("hello ann", ((RuntimeContainer)passing.Context.Container).Greeting);
            Assert.Equal(15, ((AccountSpecification)passing.Implementation).Balance);
            Assert.Equal("ann", Receipt.Signed);

            // The row checks for a balance of 11 after a deposit of 10, so it fails and the
            // failure message repeats its cells joined by " | ".
            var failing = new RuntimeContainer().Run("Account specification",
                Fixture(Row("Deposit", "10"), Row("The", "", "balance is", "11")));
            Assert.False(failing.Status.Success);
            Assert.Contains("Row failed : The |  | balance is | 11", failing.GetMessageForFailedResult());
        }

        [Fact]
        public void A_fixture_class_is_found_by_the_first_row_and_an_actor_fixture_chains_calls()
        {
            // The first row of each fixture names its class, and its remaining cells go to the
            // constructor: OpenAccount("bob") is built, and then the row "bob" matches Owner.
            var spec = new RuntimeContainer().Run("Bank",
                Fixture(Row("Open account", "bob"), Row("bob")),
                Fixture(Row("Teller"), Row("Serve", "3")));
            Assert.True(spec.Status.Success);
            Assert.Equal("bob", OpenAccount.Owner);
            Assert.Equal(typeof(OpenAccount), spec.Fixtures[0].ClassType);
            Assert.Equal("Open account", spec.Fixtures[0].Definition[0].Text);
            Assert.Equal(3, Teller.Served);
        }

        [Fact]
        public void A_method_with_fixture_data_gets_the_table_under_its_row()
        {
            // A method that takes FixtureData is expected to run as MethodWithFixtureDataFixture,
            // with 1 + 5 = 6 compared to the expected 6; the second run expects 7 and fails.
            var spec = new RuntimeContainer().Run("Sums",
                Fixture(Row("Sum of", "", "is", "6"), Row("Value"), Row("1"), Row("5")));
            Assert.Equal(typeof(MethodWithFixtureDataFixture), spec.Fixtures[0].ClassType);
            Assert.True(spec.Status.Success);

            var wrong = new RuntimeContainer().Run("Sums",
                Fixture(Row("Sum of", "", "is", "7"), Row("Value"), Row("1"), Row("5")));
            Assert.False(wrong.Status.Success);
        }

        [Fact]
        public void A_description_passes_whatever_it_holds()
        {
            var spec = new RuntimeContainer().Run("Notes",
                Fixture(Row("Description"), Row("anything", "at", "all")));
            Assert.Equal(typeof(DescriptionFixture), spec.Fixtures[0].ClassType);
            Assert.True(spec.Status.Success);
        }

        [Fact]
        public void Setup_and_teardown_come_from_another_container()
        {
            var container = new RuntimeContainer();
            container.InitializeContext();
            // "Provider" names ProviderContainer through its attribute; the setup it fills runs on
            // the requesting container's context, so its effects land there.
            var setup = container.Context.GetSetupFrom(new SpecificationDefinition(), "Provider");
            Assert.Equal("Setup", setup.Name);
            Assert.True(setup.CalculateResult());
            Assert.Equal("carol", OpenAccount.Owner);
            Assert.Same(container, setup.Context.Container);

            var teardown = container.Context.GetTeardownFrom(new SpecificationDefinition(), "Provider");
            Assert.Equal("Teardown", teardown.Name);
            Assert.True(teardown.CalculateResult());
            // Greet from the teardown reached this container, not the provider, because both share
            // one context.
            Assert.Equal("hello dave", container.Greeting);
            Assert.Null(container.Context.GetSetupFrom(new SpecificationDefinition(), "Nowhere"));
        }

        [Fact]
        public void A_row_that_resolves_nowhere_leaves_the_specification_inconclusive()
        {
            // Withdraw all matches no method, so Success is null (inconclusive) rather than false;
            // the message names the last class searched.
            var spec = new RuntimeContainer().Run("Account specification",
                Fixture(Row("Deposit", "10"), Row("Withdraw all")));
            Assert.Null(spec.Status.Success);
            var message = spec.GetMessageForInconclusiveResult();
            Assert.Contains("The row was not properly resolved : Withdraw all", message);
            Assert.Contains("No method \"WithdrawAll\" with 0 arguments found on class \"Expect.Tests.RuntimeContainer\"", message);
        }

        [Fact]
        public void A_method_that_throws_fails_the_row_with_the_exception_text()
        {
            // The exception thrown by Crash fails the row, and its text is carried into the
            // failure message.
            var spec = new RuntimeContainer().Run("Account specification", Fixture(Row("Crash", "", "now", "")));
            Assert.False(spec.Status.Success);
            Assert.Contains("crashed because", spec.GetMessageForFailedResult());
        }

        [Fact]
        public void Cell_texts_become_the_parameters_types()
        {
            // The catalog turns cell text into parameter values: enum names match without regard
            // to case, surrounding spaces are trimmed, and an empty cell gives null for a nullable
            // type.
            var catalog = new DefaultExpectCatalog(new DefaultNameProvider());
            Assert.Equal(DayOfWeek.Friday, catalog.GetValue(typeof(DayOfWeek), "friday"));
            Assert.Equal(new DateTime(2024, 2, 29), catalog.GetValue(typeof(DateTime), "2024-02-29"));
            Assert.Equal(1.5m, catalog.GetValue(typeof(decimal), " 1.5 "));
            Assert.Equal(true, catalog.GetValue(typeof(bool), "True"));
            Assert.Null(catalog.GetValue(typeof(int?), ""));
            Assert.Equal(7, catalog.GetValue(typeof(int?), "7"));
        }

        [Fact]
        public void A_missing_constructor_is_reported()
        {
            // With no constructor argument, OpenAccount cannot be built, so the fixture class is
            // not resolved and the result is inconclusive.
            var spec = new RuntimeContainer().Run("Bank", Fixture(Row("Open account"), Row("x")));
            Assert.Null(spec.Status.Success);
            var message = spec.GetMessageForInconclusiveResult();
            Assert.Contains("No constructor with 0 arguments found on class \"Expect.Tests.OpenAccount\"", message);
            Assert.Contains("No Class class found for \"Expect.Tests.OpenAccount\"", message);
        }
    }

    /// <summary>
    /// The Name values are the keys that GetSetupFrom and GetTeardownFrom look up; Fill puts the
    /// provided fixtures into the SpecificationDefinition passed in.
    /// </summary>
    [SpecificationContainer(Name = "Provider")]
    public class ProviderContainer : AbstractSpecificationContainer
    {
        [SetupProvider(Name = "Setup")]
        public void Get_Setup(SpecificationDefinition spec)
        {
            Fill(this, spec, "Setup", Fixture(Row("Open account", "carol"), Row("carol")));
        }

        [TeardownProvider(Name = "Teardown")]
        public void Get_Teardown(SpecificationDefinition spec)
        {
            Fill(this, spec, "Teardown", Fixture(Row("Greet", "dave")));
        }
    }
}
