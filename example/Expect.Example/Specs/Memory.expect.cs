namespace Expect.Example.Specs
{
    using System;
    using Expect.Core;
    using Expect.Core.Fixtures;
    using NUnit.Framework;
    
    
    // This file is generated, if you modify content you will lose your modifications when the generator will regenerate the file
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Expect", "1.0.0.0")]
    [TestFixture()]
    [SpecificationContainerAttribute(Name="Memory", Path="Specs/Memory.expect")]
    public partial class MemoryContainer : Expect.Core.AbstractSpecificationContainer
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
        public virtual void MemoryClass_TestInit()
        {
            InitializeContext();
            BeforeInit();
            BeforeInitExtension();

            SpecificationDefinition spec = new SpecificationDefinition();
            Context.GetSetupFrom(spec, "Calculator");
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
        public virtual void MemoryClass_TestTeardown()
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
        public virtual void Memory_Remembering()
        {
            SpecificationDefinition spec = new SpecificationDefinition();
            Get_Remembering(spec);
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
        
        [SpecificationProviderAttribute(Name="Remembering")]
        public virtual void Get_Remembering(Expect.Core.SpecificationDefinition spec)
        {
            spec.Context = Context;
            spec.Name = "Remembering";
            FixtureDefinition fixture = null;

            fixture = spec.AddFixture();
#line 5 "Memory.expect"
            fixture.WithRow("Enter", "4", "plus", "4");
#line 6 "Memory.expect"
            fixture.WithRow("Store in memory");
#line 7 "Memory.expect"
            fixture.WithRow("The memory holds", "8");
#line default
            fixture.EndRun();

            fixture = spec.AddFixture();
#line 9 "Memory.expect"
            fixture.WithRow("Stored numbers");
#line 10 "Memory.expect"
            fixture.WithRow("Number");
#line 11 "Memory.expect"
            fixture.WithRow("7");
#line 12 "Memory.expect"
            fixture.WithRow("9");
#line default
            fixture.EndRun();

            fixture = spec.AddFixture();
#line 14 "Memory.expect"
            fixture.WithRow("The memory holds", "9");
#line default
            fixture.EndRun();

        }
    }
}
