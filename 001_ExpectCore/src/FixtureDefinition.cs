using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Expect.Core.BaseClasses;
using Expect.Core.Commands;
using Expect.Core.Errors;
using Expect.Core.Fixtures;
using Expect.Core.Helpers;

namespace Expect.Core
{
    /// <summary>
    /// Permet de définir un Fixture qui est une suite de ligne.
    /// </summary>
    public class FixtureDefinition : RunnableActiveList<FixtureRow, IFixtureImplementation>
    {
        private FixtureRow _definition;

        public FixtureRow Definition
        {
            get { return _definition; }
            set { _definition = value; }
        }

        private SpecificationDefinition _parent;

        public FixtureDefinition(SpecificationDefinition parent)
        {
            this.Parent = parent;
            this.errorChildPrefix = "\t";
        }

        public SpecificationDefinition Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        public IList<FixtureRow> Rows
        {
            get { return this.ChildElements; }
        }

        #region Construction

        /// <summary>
        /// Exemple :
        /// ordering
        /// Partner          | Product | Qty             |
        /// Ankara Menswear  | Shirt   | 2               |
        /// Acme Corporation | Shirt   | 7               |
        /// British Airways  | Widget  | 0               |
        /// 
        /// ou
        /// RecordLocator            | Origin | Destination |
        /// record_locator_for_trip! | CYYZ   | CYVR        |
        /// </summary>
        private FixtureRow GetRow(params string[] Cells)
        {
            FixtureRow row = new FixtureRow();
            foreach (string item in Cells)
            {
                row.AddCell(item);
            }
            return row;
        }

        private FixtureRow GetRow(params object[] Cells)
        {
            FixtureRow row = new FixtureRow();
            foreach (object item in Cells)
            {
                row.AddCell(item);
            }
            return row;
        }

        public FixtureDefinition WithClass(String classname)
        {
            this.ClassName = classname;
            return this;
        }

        public FixtureDefinition WithClass(Type t)
        {
            this.ClassType = t;
            return this;
        }


        internal FixtureDefinition WithRow(ParsingMetaData metaData, params string[] Cells)
        {
            FixtureRow row = GetRow(Cells);
            row.MetaData = metaData;
            Add(row);
            return this;
        }

        internal FixtureDefinition WithRow(params string[] Cells)
        {
            FixtureRow row = GetRow(Cells);
            Add(row);
            return this;
        }

        public FixtureDefinition WithRow(params object[] Cells)
        {
            FixtureRow row = GetRow(Cells);
            Add(row);
            return this;
        }

        /// <summary>
        /// Rows are processed as they arrive. Each added row may create the instance, resolve the
        /// specification or run at once. Without a context, the row is only stored.
        /// </summary>
        public override void Add(FixtureRow item)
        {
            base.Add(item);

            if (Parent.Context != null)
            {
                // resolve class and create instance as soon as we have enough data (eg 2 rows located at the beginning of the fixture)
                if (ClassType != null && !HasImplementation && !Parent.Context.ResolveOnly)
                {
                    InitializeImplementation(Parent.Context);
                }

                // if fixture => we try to resolve specification as a class
                if ((Parent.Fixtures.Count == 1) && (Rows.Count == 1) && !Parent.HasImplementation)
                {
                    // This happens only on the very first row of the first fixture, and only while
                    // the specification has no implementation.
                    ResolveSpecification.Resolve(Parent.Context, Parent);
                }

                // run
                if (IsFluentFixture)
                {
                    bool? success = ResolveFixtureAsFluentHelpers.AsFluentFixture(Parent.Context, this, item);
                }
                else if (HasImplementation)
                {
                    // A row added once the implementation exists runs immediately.
                    RunRow(item);
                }


                // resolve class definition when specification is a list of examples 
                if (Rows.Count == 1 && Parent.Context != null && !HasImplementation)
                {
                    // Only the first row triggers resolution. If no implementation is found, the
                    // fixture switches to fluent mode, and later rows take the fluent branch
                    // above.
                    ResolveFixtureHelpers.Resolve(Parent.Context, this);

                    // No implementation found
                    if (!HasImplementation)
                    {
                        this.IsFluentFixture = true;
                        RunRow(item);
                    }
                }

            }
        }

        /// <summary>
        /// Fixtures ending with "!" are external fixtures.
        /// They are resolved into a catalog named "Fixture\{fixture name}"
        /// if a fixture named "Fixture\{fixture name}" doesn't exist we search a class. 
        /// </summary>
        public void Run()
        {
            #region Resolve class for Fixtures defined externally and not ran

            /* 
             Fixture which name is different than Specification title name.ordering

            Specification =           ClassWithFluentInterface

            Fixture = 
            ProductsBought!
            Name             | Quantity
            widgets          | 2


            Fixture is not ran succesfully on first run, because no fixture nor class found.
             */

            ResolveFixtureHelpers.Resolve(Parent.Context, this);
            // Every row is run here, whether or not Add already ran it.
            foreach (var row in this.Rows)
            {
                RunRow(row);
            }
            #endregion

        }

        public void EndRun()
        {
            if (HasImplementation)
            {
                Implementation.EndRun();
            }
            // The implementation's EndRun goes first, so whatever it marks is in place before the
            // result is calculated.
            CalculateResult();
        }

        private void RunRow(FixtureRow row)
        {
            // r stays null in resolve-only mode or when the class has no instance, and then no
            // success changes; a class without an instance is recorded as an error.
            bool? r = null;
            if (!Parent.Context.ResolveOnly)
            {
                if (!HasClass)
                {
                    r = ResolveFixtureAsFluentHelpers.AsFluentFixture(Parent.Context, this, row);
                }
                else
                {
                    if (HasImplementation)
                    {
                        Implementation.Row = row;
                        r = Implementation.RunRow();
                    }
                    else
                    {
                        Status.AddError(ElementNotFoundError.Class(ClassName ?? ClassType.FullName, ElementKind.Class));
                    }
                }
            }

            if (r != null)
            {
                // Success is combined like an AND. The first non-null result seeds it, and any
                // false then sticks. For example, rows giving true, false, true leave false.
                if (this.Status.Success == null) this.Status.Success = r;
                if (Parent.Status.Success == null) Parent.Status.Success = r;

                this.Status.Success = this.Status.Success.GetValueOrDefault() ? r : false;
                Parent.Status.Success = Parent.Status.Success.GetValueOrDefault() ? r : false;

            }


        }

        public override IFixtureImplementation GetImplementation(IExpectCatalog catalog)
        {
            string[] constructorArgs = new string[] { };
            // Constructor arguments come from the definition row only when it has more than one
            // cell. MethodWithFixtureDataFixture always gets none.
            if (Definition != null && Definition.Cells.Count > 1
                && ClassType != typeof(MethodWithFixtureDataFixture))
            {
                constructorArgs = Definition.ArgsForFluent().ToArray();
            }


            var r = (IFixtureImplementation)ReflectionHelper.GetInstance(catalog, ClassType, constructorArgs);
            // A null instance is reported as a missing constructor. For example, 2 arguments
            // gives: No constructor with 2 arguments found on class "...".
            if(r== null)
            {
                Status.AddError(ElementNotFoundError.Constructor(ClassType.FullName, constructorArgs.Length));
            }

            return r;
        }

        public override void InitializeImplementation(Interfaces.IExecutionContext ctx)
        {
            Implementation = GetImplementation(ctx.Catalog);

            // Links are set only when an instance was created. Otherwise Implementation stays null
            // and HasImplementation stays false.
            if (Implementation != null)
            {
                Implementation.Specification = this.Parent;
                Implementation.Fixture = this;
            }
        }
        #endregion


        public FixtureData GetFixtureData()
        {
            return GetFixtureData(false);
        }

        public FixtureData GetFixtureDataWithoutFirstRow()
        {
            return GetFixtureData(true);
        }

        /// <summary>
        /// Example : Place | Total | 
        /// </summary>
        private FixtureData GetFixtureData(bool skipFirstRow)
        {
            FixtureData data = new FixtureData();

            // first row contains headers
            List<String> Headers = new List<string>();
            // Row start holds the headers and data begins at start + 1. With skipFirstRow, row 1
            // gives the headers. Rows must hold at least start + 1 entries, or indexing fails.
            int start = 0;
            if (skipFirstRow)
            {
                start = 1;
            }
            for (int i = 0; i < Rows[start].Cells.Count; i++)
            {

                Headers.Add(Rows[start].Cells[i].Text);
            }

            for (int i = start + 1; i < Rows.Count; i++)
            {
                data.Add(Rows[i].GetRowData(Headers));
            }

            return data;
        }

        public bool RowsHaveSameNumberOfCells(int startRow)
        {
            // A negative start row is rejected.
            if (startRow < 0)
                throw new ArgumentException();

            // At least one row must follow startRow. For example, with 3 rows and startRow 2 the
            // result is false.
            if (startRow+1 >= this.Rows.Count)
                return false;

            int expectedColCount = this.Rows[startRow].Cells.Count;

            for (int r = startRow + 1; r < this.Rows.Count; r++)
            {
                if (this.Rows[r].Cells.Count != expectedColCount)
                    return false;
            }

            return true;
        }


        private bool IsFluentFixture { get; set; }

    }
}
