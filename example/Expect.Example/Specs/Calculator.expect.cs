namespace Expect.Example.Specs
{
    using System;
    using Expect.Core;
    using Expect.Core.Fixtures;
    using NUnit.Framework;
    
    
    // This file is generated, if you modify content you will lose your modifications when the generator will regenerate the file
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Expect", "1.0.0.0")]
    [TestFixture()]
    [SpecificationContainerAttribute(Name="Calculator", Path="Specs/Calculator.expect")]
    public partial class CalculatorContainer : Expect.Core.AbstractSpecificationContainer
    {
        
        partial void PrepareContextExtension();
        
        partial void BeforeInitExtension();
        
        partial void AfterInitExtension();
        
        partial void BeforeTeardownExtension();
        
        partial void AfterTeardownExtension();
        
        public override void InitializeContext()
        {
            base.InitializeContext();
            PrepareContextExtension();
        }
        
        [SetUp()]
        public virtual void CalculatorClass_TestInit()
        {
            InitializeContext();
            BeforeInit();
            BeforeInitExtension();

            SpecificationDefinition spec = new SpecificationDefinition();
            Get_Setup(spec);
            spec.CalculateResult();

            if ((spec.Status.Success.HasValue == false))
            {
                Assert.Ignore(spec.GetMessageForInconclusiveResult());
            }
            if ((spec.Status.Success.Value == false))
            {
                Assert.Fail(spec.GetMessageForFailedResult());
            }

            AfterInit();
            AfterInitExtension();
        }
        
        [SetupProviderAttribute(Name="Setup")]
        public virtual void Get_Setup(Expect.Core.SpecificationDefinition spec)
        {
            spec.Context = Context;
            spec.Name = "Setup";
            FixtureDefinition fixture = null;

            fixture = spec.AddFixture();
#line 3 "Calculator.expect"
            fixture.WithRow("Switch on", "0");
#line default
            fixture.EndRun();

        }
        
        [TearDown()]
        public virtual void CalculatorClass_TestTeardown()
        {
            BeforeTeardown();
            BeforeTeardownExtension();

            SpecificationDefinition spec = new SpecificationDefinition();
            spec.CalculateResult();

            if ((spec.Status.Success.HasValue == false))
            {
                Assert.Ignore(spec.GetMessageForInconclusiveResult());
            }
            if ((spec.Status.Success.Value == false))
            {
                Assert.Fail(spec.GetMessageForFailedResult());
            }

            AfterTeardown();
            AfterTeardownExtension();
        }
        
        // TestComment
        [Test()]
        public virtual void Calculator_Addition()
        {
            SpecificationDefinition spec = new SpecificationDefinition();
            Get_Addition(spec);
            spec.CalculateResult();

            if ((spec.Status.Success.HasValue == false))
            {
                Assert.Ignore(spec.GetMessageForInconclusiveResult());
            }
            if ((spec.Status.Success.Value == false))
            {
                Assert.Fail(spec.GetMessageForFailedResult());
            }
        }
        
        [SpecificationProviderAttribute(Name="Addition")]
        public virtual void Get_Addition(Expect.Core.SpecificationDefinition spec)
        {
            spec.Context = Context;
            spec.Name = "Addition";
            FixtureDefinition fixture = null;

            fixture = spec.AddFixture();
#line 6 "Calculator.expect"
            fixture.WithRow("Description");
#line 7 "Calculator.expect"
            fixture.WithRow("Adding two numbers shows their sum.");
#line default
            fixture.EndRun();

            fixture = spec.AddFixture();
#line 9 "Calculator.expect"
            fixture.WithRow("Enter", "2", "plus", "3");
#line 10 "Calculator.expect"
            fixture.WithRow("The display shows", "5");
#line default
            fixture.EndRun();

            fixture = spec.AddFixture();
#line 12 "Calculator.expect"
            fixture.WithRow("Additions");
#line 13 "Calculator.expect"
            fixture.WithRow("First", "Second", "Sum?");
#line 14 "Calculator.expect"
            fixture.WithRow("1", "2", "3");
#line 15 "Calculator.expect"
            fixture.WithRow("20", "22", "42");
#line default
            fixture.EndRun();

        }
        
        // TestComment
        [Test()]
        public virtual void Calculator_Shopping()
        {
            SpecificationDefinition spec = new SpecificationDefinition();
            Get_Shopping(spec);
            spec.CalculateResult();

            if ((spec.Status.Success.HasValue == false))
            {
                Assert.Ignore(spec.GetMessageForInconclusiveResult());
            }
            if ((spec.Status.Success.Value == false))
            {
                Assert.Fail(spec.GetMessageForFailedResult());
            }
        }
        
        [SpecificationProviderAttribute(Name="Shopping")]
        public virtual void Get_Shopping(Expect.Core.SpecificationDefinition spec)
        {
            spec.Context = Context;
            spec.Name = "Shopping";
            FixtureDefinition fixture = null;

            fixture = spec.AddFixture();
#line 18 "Calculator.expect"
            fixture.WithRow("Price list", "10");
#line 19 "Calculator.expect"
            fixture.WithRow("Item", "Price");
#line 20 "Calculator.expect"
            fixture.WithRow("pen", "2");
#line 21 "Calculator.expect"
            fixture.WithRow("book", "8");
#line default
            fixture.EndRun();

            fixture = spec.AddFixture<ImageDescriptionFixture>();
#line 23 "Calculator.expect"
            fixture.WithRow("images/calculator.png");
#line default
            fixture.EndRun();

        }
    }
}
