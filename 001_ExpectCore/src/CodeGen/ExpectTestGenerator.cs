/*
 * Turns a parsed specification into unit test source text. It builds a CodeDom namespace in memory
 * and hands it to the configured provider to render. Execute emits the regenerated half of a
 * partial class, and ExecuteContainer emits the user-editable half with the same name, so the two
 * halves compile as one class. The regenerated half gets a base class, framework attributes,
 * partial hook declarations, setup and teardown methods, and one test method per specification
 * node that has fixtures. Each test or preparation method calls a matching Get_ method that
 * rebuilds the fixtures and rows at run time, then asserts on the computed result.
 */
using System;
using System.Linq;
using System.CodeDom;
using System.Reflection;
using System.IO;
using System.Text;
using System.CodeDom.Compiler;
using Expect.Core;
using Expect.Core.BaseClasses;
using Expect.Core.Interfaces;
using Expect.Core.IO;


namespace Expect.Core.CodeGen
{
    /// <summary>
    /// Holds one generation request. DoExecute creates codeDomHelper on each run, and WriteFixture
    /// uses it, so the Generate methods must only be reached from inside DoExecute.
    /// </summary>
    public class ExpectTestGenerator
    {
        /// <summary>
        /// Turns file and specification names into the identifiers for class, test and Get_ method
        /// names. The call site and the Get_ method both pass spec.Name through it, so their names
        /// always match.
        /// </summary>
        private INameProvider _nameprovider;
        private GenerationInfo _info;
        private ParsingResult _parseInfo;
        /// <summary>
        /// Created from _info.Provider at the start of each DoExecute run.
        /// </summary>
        private CodeDomHelper codeDomHelper;

        /// <summary>
        /// Any framework other than NUnit, including None, falls back to the MSTest attribute name;
        /// the three properties below follow the same rule.
        /// </summary>
        public string ClassHeaderAttribute
        {
            get
            {
                if (_info.Config.Framework == UnitTestProviders.NUnit)
                {
                    return "TestFixture";
                }
                else
                    return "TestClass";
            }
        }

        public string TestInitAttribute
        {
            get
            {
                if (_info.Config.Framework == UnitTestProviders.NUnit)
                {
                    return "SetUp";
                }
                else
                    return "TestInitialize";
            }
        }

        public string TestCleanupAttribute
        {
            get
            {
                if (_info.Config.Framework == UnitTestProviders.NUnit)
                {
                    return "TearDown";
                }
                else
                    return "TestCleanup";
            }
        }

        public string TestMethodAttribute
        {
            get
            {
                if (_info.Config.Framework == UnitTestProviders.NUnit)
                {
                    return "Test";
                }
                else
                    return "TestMethod";
            }
        }

        /// <summary>
        /// Both arguments are only stored here; DoExecute and every Generate method read them, so
        /// they must be non-null before Execute or ExecuteContainer runs.
        /// </summary>
        public ExpectTestGenerator(GenerationInfo info, ParsingResult parseInfo)
        {
            this._parseInfo = parseInfo;
            this._info = info;
            this._nameprovider = new DefaultNameProvider();
        }

        CodeGeneratorOptions GenerationOptions()
        {
            // With the C bracing style, opening braces go on their own lines in the emitted
            // source.
            return new CodeGeneratorOptions() { BracingStyle = "C" };
        }

        public string Execute()
        {
            return DoExecute(false);
        }

        public string ExecuteContainer()
        {
            return DoExecute(true);
        }

        /// <summary>
        /// Every member is added to the namespace before the provider renders it, so text is
        /// written only once, after the whole tree is complete.
        /// </summary>
        string DoExecute(bool isContainer)
        {
            var outputContent = new CodeNamespace(_info.CodeFileNameSpace);
            codeDomHelper = new CodeDomHelper(_info.Provider);
            var helper = new DefaultNameProvider();
            var sb = new StringBuilder();
            using (var sr = new StringWriter(sb))
            {
                GenerateUsings(outputContent, isContainer);

                // Both modes use the file's element name plus "Container" as the class name, which
                // lets the regenerated half and the editable half merge as one partial class.
                var name = helper.ElementName(_info.CodeFileName);
                var generatedclass = codeDomHelper.CreateGeneratedTypeDeclaration(name + "Container", isContainer);
                generatedclass.IsPartial = true;
                generatedclass.TypeAttributes |= System.Reflection.TypeAttributes.Public;
                outputContent.Types.Add(generatedclass);
                if (isContainer)
                {
                    generatedclass.Comments.Add(new CodeCommentStatement(
                        "This file is intended to contain your fixtures, you could modify it's content freely because it won't be generated again"));
                    generatedclass.Comments.Add(new CodeCommentStatement(
                      "Please note that if you rename the parent .expect file, this file will not be renamed automatically"));
                }
                else
                {
                    var baseClassName = GetBaseClassName();
                    generatedclass.BaseTypes.Add(new CodeTypeReference(baseClassName));

                    // CodeFilePath must start with ProjectFolder. For folder "/p/" and file
                    // "/p/specs/a.expect", the Path argument becomes "specs/a.expect".
                    var specPath = _info.CodeFilePath.Substring(_info.ProjectFolder.Length);
                    generatedclass.CustomAttributes.Add(new CodeAttributeDeclaration(ClassHeaderAttribute));
                    // typeof(...).Name emits only the short attribute class name, so the generated
                    // file depends on its using list to resolve it.
                    generatedclass.CustomAttributes.Add(
                        new CodeAttributeDeclaration(typeof(SpecificationContainerAttribute).Name,
                            new CodeAttributeArgument("Name", new CodePrimitiveExpression(_info.CodeFileName)),
                            new CodeAttributeArgument("Path", new CodePrimitiveExpression(specPath))));
                    codeDomHelper.BindTypeToSourceFile(generatedclass, Path.GetFileName(_info.CodeFilePath));

                    generatedclass.Comments.Add(new CodeCommentStatement(
                       "This file is generated, if you modify content you will lose your modifications when the generator will regenerate the file"));

                    // The calls below run in the order the members appear in the class: hook
                    // declarations, the InitializeContext override, setup, teardown, then the
                    // tests with their Get_ methods.
                    GeneratePartialMethods(generatedclass);
                    GenerateClassConstructor(generatedclass);
                    GenerateContainerMethod(generatedclass);
                    GenerateTestInit(generatedclass);
                    GenerateTestTeardown(generatedclass);

                    // Walks the specification tree depth first and adds a test method and a Get_
                    // method for each node that has fixtures.
                    GenerateSpecification(_parseInfo.Specification, generatedclass, TestMethodAttribute);
                }

                _info.Provider.GenerateCodeFromNamespace(outputContent, sr, GenerationOptions());

            }
            return sb.ToString();
        }

        /// <summary>
        /// Precedence: a base class named in configuration wins over one named in the parsed file.
        /// AbstractSpecificationContainer's full name is used when both are null or empty.
        /// </summary>
        private string GetBaseClassName()
        {
            if (!string.IsNullOrEmpty(_info.Config.ContainerBaseClass))
            {
                return _info.Config.ContainerBaseClass;
            }
            else if (!string.IsNullOrEmpty(_parseInfo.ContainerBaseClass))
            {
                return _parseInfo.ContainerBaseClass;
            }

            return typeof(AbstractSpecificationContainer).FullName;
        }

        private void GenerateUsings(CodeNamespace codeNamespace, bool isContainer)
        {
            // should be generated in all cases
            codeNamespace.Imports.Add(new CodeNamespaceImport("System"));
            codeNamespace.Imports.Add(new CodeNamespaceImport("Expect.Core"));
            codeNamespace.Imports.Add(new CodeNamespaceImport("Expect.Core.Fixtures"));
            // With Framework None, neither test namespace is imported, although the attribute
            // properties still return the MSTest names.
            if (_info.Config.Framework == UnitTestProviders.MsTest)
            {
                codeNamespace.Imports.Add(new CodeNamespaceImport("Microsoft.VisualStudio.TestTools.UnitTesting"));
            }
            if (_info.Config.Framework == UnitTestProviders.NUnit)
            {
                codeNamespace.Imports.Add(new CodeNamespaceImport("NUnit.Framework"));
            }
        }


        /// <summary>
        /// The generated override calls base.InitializeContext first and then the
        /// PrepareContextExtension hook, so a container half can act on the context after the base
        /// call.
        /// </summary>
        private void GenerateContainerMethod(CodeTypeDeclaration generatedclass)
        {
            var method = new CodeMemberMethod();
            method.Attributes = MemberAttributes.Public | MemberAttributes.Override;
            method.Name = "InitializeContext";

            method.ReturnType = new CodeTypeReference(typeof(void));
            method.Statements.Add(new CodeMethodInvokeExpression(new CodeBaseReferenceExpression(), "InitializeContext"));
            method.Statements.Add(new CodeMethodInvokeExpression(null, "PrepareContextExtension"));
            generatedclass.Members.Add(method);
        }


        private void GenerateTestTeardown(CodeTypeDeclaration generatedclass)
        {
            // For a file whose element name is "Orders", the method is named
            // "OrdersClass_TestTeardown".
            var methodname = _nameprovider.ElementName(_info.CodeFileName) + "Class_TestTeardown";
            // Teardown passes no action to run before the hook calls. Its GetTeardownFrom call is
            // added after the teardown's own fixtures are resolved.
            GenerateTestPreparation(generatedclass, _parseInfo.Specification.Teardown, TestCleanupAttribute,
                methodname, beforeteardownevent, afterteardownevent, typeof(TeardownProviderAttribute), null, null,
                (method) => 
                {
                    if (!string.IsNullOrEmpty(_parseInfo.GetTeardownFrom))
                    {
                        method.Statements.Add(new CodeMethodInvokeExpression(
                            new CodePropertyReferenceExpression(null, "Context"), "GetTeardownFrom",
                            new CodeVariableReferenceExpression("spec"),
                            new CodePrimitiveExpression(_parseInfo.GetTeardownFrom)));
                    }
                });

        }

        private void GenerateTestInit(CodeTypeDeclaration generatedclass)
        {
            var methodname = _nameprovider.ElementName(_info.CodeFileName) + "Class_TestInit";
            // The generated setup method calls InitializeContext before anything else.
            // GetSetupFrom is added before the setup's own fixtures are resolved, the reverse of
            // teardown.
            GenerateTestPreparation(generatedclass, _parseInfo.Specification.Setup, TestInitAttribute,
                methodname, beforeinitevent, afterinitevent, typeof(SetupProviderAttribute),
                (method) => 
                {
                    method.Statements.Add(new CodeMethodInvokeExpression(null, "InitializeContext"));
                },
                (method) => {
                    if (!string.IsNullOrEmpty(_parseInfo.GetSetupFrom))
                    {

                        method.Statements.Add(new CodeMethodInvokeExpression(
                            new CodePropertyReferenceExpression(null, "Context"), "GetSetupFrom",
                            new CodeVariableReferenceExpression("spec"),
                            new CodePrimitiveExpression(_parseInfo.GetSetupFrom)));
                    }
                }, null);
        }

        /// <summary>
        /// Emits a preparation method in this order: the optional leading action, the Before hook
        /// and its Extension, a new spec, customactionBefore, then Get_(spec) if spec has fixtures,
        /// customactionAfter, the result checks, and finally the After hook and its Extension. Only
        /// when spec has fixtures does it also add a Get_ method tagged with mmethAttr.
        /// </summary>
        private void GenerateTestPreparation(CodeTypeDeclaration generatedclass, SpecificationDefinition spec, 
            string attrname, string methodname, string beforeevent, string afterevent, Type mmethAttr,
            Action<CodeMemberMethod> action, Action<CodeMemberMethod> customactionBefore, Action<CodeMemberMethod> customactionAfter)
        {
            var method = new CodeMemberMethod();
            method.Attributes = MemberAttributes.Public;
            method.CustomAttributes.Add(new CodeAttributeDeclaration(attrname));
            method.Name = methodname;

            method.ReturnType = new CodeTypeReference(typeof(void));

            // The method is added before its statements are filled in. The class collection holds
            // the same object, so the statements added below still appear in the output.
            generatedclass.Members.Add(method);

            if (action != null)
            {
                action(method);
            }

            method.Statements.Add(new CodeMethodInvokeExpression(null, beforeevent));
            method.Statements.Add(new CodeMethodInvokeExpression(null, beforeevent + "Extension"));


            // An empty snippet statement renders as a blank line between the hook calls and the
            // spec body.
            method.Statements.Add(new CodeSnippetStatement(string.Empty));
            method.Statements.Add(new CodeVariableDeclarationStatement("SpecificationDefinition", "spec",
                new CodeObjectCreateExpression("SpecificationDefinition")));

            if(customactionBefore != null)
                customactionBefore(method);

            // When spec is null or has no fixtures, no Get_ method or call is emitted, but the
            // result checks are still emitted.
            if (spec != null && spec.Fixtures.Any())
            {
                GenerateSpecResolution(method, spec);
                GenerateSpecificationMethodContent(generatedclass, spec, mmethAttr);
            }
            
            if(customactionAfter != null)
                customactionAfter(method);


            // The Assert calls in the conclusion throw, so an inconclusive or failed preparation
            // stops the method before the After hook calls below.
            GenerateTestConclusion(method);

            method.Statements.Add(new CodeSnippetStatement(string.Empty));
            method.Statements.Add(new CodeMethodInvokeExpression(null, afterevent));
            method.Statements.Add(new CodeMethodInvokeExpression(null, afterevent + "Extension"));
        }


        /// <summary>
        /// These hook names are shared by the partial declarations and the generated calls. Each
        /// call site also appends "Extension" to reach the partial method.
        /// </summary>
        const string beforeinitevent = "BeforeInit";
        const string afterinitevent = "AfterInit";
        const string beforeteardownevent = "BeforeTeardown";
        const string afterteardownevent = "AfterTeardown";
        const string preparecontextevent = "PrepareContext";

        private void GeneratePartialMethods(CodeTypeDeclaration generatedclass)
        {
            GeneratePartialMethod(generatedclass, preparecontextevent);
            GeneratePartialMethod(generatedclass, beforeinitevent);
            GeneratePartialMethod(generatedclass, afterinitevent);
            GeneratePartialMethod(generatedclass, beforeteardownevent);
            GeneratePartialMethod(generatedclass, afterteardownevent);
        }

        /// <summary>
        /// Emits a field whose type text is "partial void" and whose name ends in "()", so the
        /// rendered line reads as a partial method declaration such as BeforeInitExtension(). A
        /// partial method with no implementation in the container half has its calls removed by the
        /// C# compiler.
        /// </summary>
        private void GeneratePartialMethod(CodeTypeDeclaration generatedclass, string methodname)
        {
            var field = new CodeMemberField();
            field.Attributes = MemberAttributes.ScopeMask;
            field.Name = methodname + "Extension()";
            field.Type = new CodeTypeReference("partial void");
            generatedclass.Members.Add(field);
        }

        private void GenerateContextProperty(CodeTypeDeclaration generatedclass)
        {
            var field = new CodeMemberField(typeof(IExecutionContext), "_context");
            generatedclass.Members.Add(field);
            var prop = new CodeMemberProperty();
            prop.Attributes = MemberAttributes.Public;
            prop.Type = new CodeTypeReference(typeof(IExecutionContext));
            prop.Name = "Context";
            prop.HasGet = true;
            prop.GetStatements.Add(new CodeSnippetExpression("return _context"));
            generatedclass.Members.Add(prop);

        }

        void GenerateClassConstructor(CodeTypeDeclaration generatedclass)
        {
        }


        /// <summary>
        /// A node without fixtures still recurses into ChildSpecs, so a grouping spec that has only
        /// children produces tests for the children only.
        /// </summary>
        void GenerateSpecification(SpecificationDefinition spec, CodeTypeDeclaration generatedclass, string testAttribute)
        {
            if (spec != null && spec.Fixtures.Any())
            {
                var memberMethod = GenerateSpecificationTestMethod(spec, generatedclass, testAttribute);

                GenerateSpecificationMethodContent(generatedclass, spec, typeof(SpecificationProviderAttribute));
            }

            foreach (var childSpec in spec.ChildSpecs)
            {
                GenerateSpecification(childSpec, generatedclass, testAttribute);
            }
        }

        /// <summary>
        /// The result is computed first, then the inconclusive check, then the failure check; the
        /// failure check relies on the inconclusive one running before it.
        /// </summary>
        private void GenerateTestConclusion(CodeMemberMethod method)
        {
            method.Statements.Add(new CodeMethodInvokeExpression(
                     new CodeVariableReferenceExpression("spec"), "CalculateResult"));
            
            method.Statements.Add(new CodeSnippetStatement(string.Empty));

            InconclusiveTest(method);

            FailedTest(method);
        }

        /// <summary>
        /// Emits "if (spec.Status.Success.Value == false)
        /// Assert.Fail(spec.GetMessageForFailedResult())". The inconclusive check runs first and
        /// throws when Success has no value, so Value is only read when a result exists.
        /// </summary>
        private void FailedTest(CodeMemberMethod method)
        {
            var successProperty = new CodePropertyReferenceExpression(

                    new CodePropertyReferenceExpression(
                        new CodePropertyReferenceExpression(
                            new CodeArgumentReferenceExpression(
                                "spec"),
                            "Status"),
                            "Success"),
                            "Value");

            var trueEquality = new CodeBinaryOperatorExpression(successProperty, CodeBinaryOperatorType.ValueEquality, new CodePrimitiveExpression(false));
            var assertFail = new CodeMethodInvokeExpression(
              new CodeTypeReferenceExpression("Assert"), "Fail", new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("spec"), "GetMessageForFailedResult"));

            var cond = new CodeConditionStatement();
            cond.Condition = trueEquality;
            cond.TrueStatements.Add(assertFail);
            method.Statements.Add(cond);
        }

        /// <summary>
        /// Emits a "Success.HasValue == false" check. It calls Assert.Inconclusive under MSTest or
        /// Assert.Ignore under NUnit, passing the spec's inconclusive message.
        /// </summary>
        private void InconclusiveTest(CodeMemberMethod method)
        {
            var hasValueEquality = new CodePropertyReferenceExpression(

                          new CodePropertyReferenceExpression(
                              new CodePropertyReferenceExpression(
                                  new CodeArgumentReferenceExpression(
                                      "spec"),
                                  "Status"),
                                  "Success"),
                                  "HasValue");

            var anEquality = new CodeBinaryOperatorExpression(hasValueEquality, CodeBinaryOperatorType.ValueEquality, new CodePrimitiveExpression(false));
            var aString = "Inconclusive";
            if (_info.Config.Framework == UnitTestProviders.NUnit)
                aString = "Ignore";
            var assertCommand = new CodeMethodInvokeExpression(
              new CodeTypeReferenceExpression("Assert"), aString, new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("spec"), "GetMessageForInconclusiveResult"));
              
            var aCondition = new CodeConditionStatement();
            aCondition.Condition = anEquality;
            aCondition.TrueStatements.Add(assertCommand);
            method.Statements.Add(aCondition);
        }

        /// <summary>
        /// If the file and spec element names are "Orders" and "Create", the method is
        /// "Orders_Create"; if both are "Orders", it is just "Orders".
        /// </summary>
        private CodeMemberMethod GenerateSpecificationTestMethod(SpecificationDefinition spec, CodeTypeDeclaration generatedclass, string testAttribute)
        {
            var memberMethod = new CodeMemberMethod();
            memberMethod.Attributes = MemberAttributes.Public;
            memberMethod.CustomAttributes.Add(new CodeAttributeDeclaration(
                           testAttribute));

            memberMethod.Comments.Add(new CodeCommentStatement(new System.CodeDom.CodeComment("TestComment")));
            var classname = _nameprovider.ElementName(_info.CodeFileName);
            var nameFragment = _nameprovider.ElementName(spec.Name);
            var methodname = nameFragment;
            if (nameFragment != classname)
                methodname = classname + "_" + nameFragment;
            memberMethod.Name = methodname;
            
            memberMethod.ReturnType = new CodeTypeReference(typeof(void));

            generatedclass.Members.Add(memberMethod);
            // Each generated test builds its own SpecificationDefinition and passes it to the Get_
            // method before computing the result.
            memberMethod.Statements.Add(new CodeVariableDeclarationStatement("SpecificationDefinition", "spec",
                new CodeObjectCreateExpression("SpecificationDefinition")));

            GenerateSpecResolution(memberMethod, spec);
            GenerateTestConclusion(memberMethod);

            return memberMethod;
        }

        /// <summary>
        /// Emits "Get_&lt;element name&gt;(spec)"; the name is built the same way as in
        /// GenerateSpecificationMethodContent.
        /// </summary>
        private void GenerateSpecResolution(CodeMemberMethod memberMethod, SpecificationDefinition spec)
        {
            memberMethod.Statements.Add(new CodeMethodInvokeExpression(
                       null, "Get_" + _nameprovider.ElementName(spec.Name), new CodeVariableReferenceExpression("spec")));
        }

        /// <summary>
        /// Emits a public Get_ method that takes the spec. The method sets the spec's Context and
        /// Name, then adds each fixture with its rows. The attribute type carries spec.Name and
        /// marks the method as test, setup or teardown content.
        /// </summary>
        private void GenerateSpecificationMethodContent(CodeTypeDeclaration generatedclass, SpecificationDefinition spec, Type attrType)
        {
            var specmeth = new CodeMemberMethod();
            specmeth.Attributes = MemberAttributes.Public;
            specmeth.CustomAttributes.Add(new CodeAttributeDeclaration(
                  attrType.Name, new CodeAttributeArgument("Name", new CodePrimitiveExpression(spec.Name))));
            specmeth.Name = "Get_" + _nameprovider.ElementName(spec.Name);
            generatedclass.Members.Add(specmeth);
            specmeth.Parameters.Add(new CodeParameterDeclarationExpression(typeof(SpecificationDefinition), "spec"));

            // A field reference with no target renders as the bare name "Context", which resolves
            // against the class's own Context member.
            specmeth.Statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("spec"), "Context"),
                new CodeFieldReferenceExpression() { FieldName = "Context" }));
            specmeth.Statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("spec"), "Name"),
                new CodePrimitiveExpression(spec.Name)));
            // "fixture" is declared once and reassigned for each fixture, so every WriteFixture
            // call can reuse the same variable.
            specmeth.Statements.Add(
                 new CodeVariableDeclarationStatement("FixtureDefinition", "fixture", new CodePrimitiveExpression(null)));
            specmeth.Statements.Add(new CodeSnippetStatement(string.Empty));
            foreach (var fixture in spec)
            {
                WriteFixture(specmeth, fixture);
                specmeth.Statements.Add(new CodeSnippetStatement(string.Empty));
            }
        }

        /// <summary>
        /// Emits "fixture = spec.AddFixture&lt;T&gt;()", or AddFixture() when the fixture has no
        /// class, then one WithRow call per row, then fixture.EndRun().
        /// </summary>
        private void WriteFixture(CodeMemberMethod method, FixtureDefinition fixture)
        {
            var addfixtureinvoke = new CodeMethodInvokeExpression(
                            new CodeVariableReferenceExpression("spec"), "AddFixture");
            if (fixture.HasClass)
            {
                // Only the short type name is emitted, so the fixture class must be reachable
                // through the generated file's namespace or imports.
                addfixtureinvoke.Method.TypeArguments.Add(fixture.ClassType.Name);
            }
            var rowsb = new StringBuilder();
            method.Statements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("fixture"), addfixtureinvoke));

            foreach (var aRow in fixture)
            {
                // Before each row, the helper is given that row's line number in the spec file;
                // after the last row, it is told to disable the mapping, so EndRun is not tied to
                // a row line.
                codeDomHelper.AddSourceLinePragmaStatement(method.Statements, aRow.MetaData.LineNumber);
                method.Statements.Add(new CodeMethodInvokeExpression(
                    new CodeVariableReferenceExpression("fixture"), "WithRow", RowString(aRow)));
            }
            codeDomHelper.AddDisableSourceLinePragmaStatement(method.Statements);
            method.Statements.Add(new CodeMethodInvokeExpression(
                new CodeVariableReferenceExpression("fixture"), "EndRun"));
        }

        void AddDescription(StringBuilder sb, string descname, string desc)
        {
            if (!string.IsNullOrEmpty(desc))
            {
                sb.AppendLine("." + descname + "(\"" + desc + "\")");
            }
        }

        /// <summary>
        /// Each cell's text becomes one string argument, in cell order; a row with cells a, b, c
        /// emits WithRow("a", "b", "c").
        /// </summary>
        private CodePrimitiveExpression[] RowString(FixtureRow row)
        {
            return row.Cells.Select(c => new CodePrimitiveExpression(c.Text)).ToArray();
        }
    }
}
