namespace Expect.Example.Specs
{
    using System;
    using Expect.Core;
    using Expect.Core.Fixtures;
    using NUnit.Framework;
    
    
    // This file is intended to contain your fixtures, you could modify it's content freely because it won't be generated again
    // Please note that if you rename the parent .expect file, this file will not be renamed automatically
    public partial class ShopContainer
    {
    }
}
