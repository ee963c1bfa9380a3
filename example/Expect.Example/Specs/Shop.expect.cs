namespace Expect.Example.Specs
{
    using System;
    using Expect.Core;
    using Expect.Core.Fixtures;
    using NUnit.Framework;
    
    
    // This file is generated, if you modify content you will lose your modifications when the generator will regenerate the file
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Expect", "1.0.0.0")]
    [TestFixture()]
    [SpecificationContainerAttribute(Name="Shop", Path="Specs/Shop.expect")]
    public partial class ShopContainer : Expect.WatiN.WatiNSpecificationContainer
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
        public virtual void ShopClass_TestInit()
        {
            InitializeContext();
            BeforeInit();
            BeforeInitExtension();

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

            AfterInit();
            AfterInitExtension();
        }
        
        [TearDown()]
        public virtual void ShopClass_TestTeardown()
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
        public virtual void Shop_FindingTheCalculator()
        {
            SpecificationDefinition spec = new SpecificationDefinition();
            Get_FindingTheCalculator(spec);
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
        
        [SpecificationProviderAttribute(Name="Finding the calculator")]
        public virtual void Get_FindingTheCalculator(Expect.Core.SpecificationDefinition spec)
        {
            spec.Context = Context;
            spec.Name = "Finding the calculator";
            FixtureDefinition fixture = null;

            fixture = spec.AddFixture();
#line 5 "Shop.expect"
            fixture.WithRow("Shop page");
#line 6 "Shop.expect"
            fixture.WithRow("Search for", "calculator");
#line 7 "Shop.expect"
            fixture.WithRow("The address is", "http://localhost:8080/search?q=calculator");
#line default
            fixture.EndRun();

        }
    }
}
