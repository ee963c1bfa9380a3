using System.Collections.Generic;
using Expect.Core;
namespace Expect.Core.Interfaces
{
    /// <summary>
    /// provides all useful objects to build and run specifications
    /// </summary>
    public interface IExecutionContext
    {
        /// <summary>
        /// Instance of the ExecutionSummary for the current process
        /// </summary>
        ExecutionSummary Summary { get; set; }
        /// <summary>
        /// should contain an instance of ISpecificationContainer the current
        /// specification belongs to
        /// </summary>
        object Container { get; set; }

        /// <summary>
        /// dictionary containing the datas passed back and forth per specification
        /// </summary>
        Dictionary<string, object> Data { get; }

        /// <summary>
        /// value of the data for the specified key
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        object this[string name] { get; set; }

        /// <summary>
        /// checks if a data exist for the specified key in the Data dictionary
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        bool HasDataFor(string name);

        /// <summary>
        /// instance of INameProvider to find strings
        /// </summary>
        INameProvider NameProvider { get; set; }

        /// <summary>
        /// instance of the IExpecCatalog to retrieve know types 
        /// </summary>
        IExpectCatalog Catalog { get; set; }
        
        /// <summary>
        /// only resolve without performing the actions in the fixture
        /// </summary>
        bool ResolveOnly { get; set; }

        /// <summary>
        /// charge back a Setup specification if it finds it
        /// </summary>
        /// <param name="spec"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        SpecificationDefinition GetSetupFrom(SpecificationDefinition spec, string name);

        /// <summary>
        /// charge back a Teardown specification if it finds it
        /// </summary>
        /// <param name="spec"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        SpecificationDefinition GetTeardownFrom(SpecificationDefinition spec, string name);
    }
}
