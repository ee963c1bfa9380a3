/*
 * Builds source code, in the language of the provider in GenerationInfo, for a public class named
 * ReportMetadata from a list of report files and folders. Execute parses metadata text through
 * TextReportMetadataReader into an InternalReportMetadata and hands it to a new generator.
 * Generate then assembles a CodeDom namespace holding the imports, the attributed class and an
 * Initialize override, and writes it out as a string. Initialize replays each metadata entry, in
 * enumeration order, as an AddFile or AddFolder call.
 */
using System.CodeDom;
using System.CodeDom.Compiler;
using System.IO;
using System.Text;
using Expect.Core.IO;
using Expect.Core.Reports;

namespace Expect.Core.CodeGen
{
    public class ReportMetadataGenerator
    {
        private GenerationInfo _info;
        private string _inputfile;
        /// <summary>
        /// Entries enumerated by GenerateInitializeMethod, each with a Kind and a Name.
        /// </summary>
        private ReportMetadataBase _data;
        private CodeDomHelper _codeDomHelper;

        /// <summary>
        /// For example, content "[docs]" followed by "readme.txt" yields AddFolder("docs") then
        /// AddFile("readme.txt") inside Initialize.
        /// </summary>
        public static string Execute(GenerationInfo info, string inputfile, string content)
        {
            var metadata = new InternalReportMetadata();
            var reader = new TextReportMetadataReader(metadata);
            reader.ReadReportMetadata(content);
            var generator = new ReportMetadataGenerator(info, inputfile, metadata);
            return generator.Generate();
        }

        public ReportMetadataGenerator(GenerationInfo info, string inputfile, ReportMetadataBase data)
        {
            _info = info;
            _data = data; 
            _inputfile = inputfile;
        }

        public string Generate()
        {
            var codeNamespace = new CodeNamespace(_info.CodeFileNameSpace);

            // Recreated on every Generate call from the current provider.
            _codeDomHelper = new CodeDomHelper(_info.Provider);
            var builder = new StringBuilder();
            using (var writer = new StringWriter(builder))
            {
                GenerateUsings(codeNamespace);
                var generatedclass = new CodeTypeDeclaration("ReportMetadata");
                generatedclass.Comments.Add(new CodeCommentStatement("This class is generated, any modification will be lost when the source file is altered"));
                // The base type and the attribute are referenced by simple name, so they resolve
                // only through the imports added by GenerateUsings.
                generatedclass.BaseTypes.Add(typeof(ReportMetadataBase).Name);
                // Path is CodeFilePath with its first ProjectFolder.Length characters cut off,
                // which assumes the file lies under the project folder: folder "C:\p" and file
                // "C:\p\r\m.cs" give "\r\m.cs". Substring throws if the path is shorter than the
                // folder.
                generatedclass.CustomAttributes.Add(new CodeAttributeDeclaration(typeof(ReportMetadataAttribute).Name, 
                    new CodeAttributeArgument("Name", new CodePrimitiveExpression(_inputfile)),
                    new CodeAttributeArgument("Path", new CodePrimitiveExpression(_info.CodeFilePath.Substring(_info.ProjectFolder.Length)))
                    ));
                generatedclass.IsPartial = false;
                generatedclass.TypeAttributes = generatedclass.TypeAttributes | System.Reflection.TypeAttributes.Public;
                codeNamespace.Types.Add(generatedclass);
                GenerateInitializeMethod(generatedclass);

                // The class and its Initialize body must be complete before this call, since the
                // provider writes the whole namespace into the builder at once.
                _info.Provider.GenerateCodeFromNamespace(codeNamespace, writer, GenerationOptions());

            }

            return builder.ToString();
        }

        private void GenerateInitializeMethod(CodeTypeDeclaration generatedclass)
        {
            var methoddecl = new CodeMemberMethod();
            methoddecl.Attributes = MemberAttributes.Public | MemberAttributes.Override;
            methoddecl.Name = "Initialize";
            methoddecl.ReturnType = new CodeTypeReference(typeof(void));
            generatedclass.Members.Add(methoddecl);

            foreach (var item in _data)
            {
                var command = "AddFile";
                // Any kind other than Folder is emitted as a file.
                if (item.Kind == ReportItemKind.Folder)
                {
                    command = "AddFolder";
                }
                // A null target emits an unqualified call, so it binds to the method the generated
                // class inherits.
                methoddecl.Statements.Add(new CodeMethodInvokeExpression(null, command, 
                    new CodePrimitiveExpression(item.Name)));
            }
        }

        private void GenerateUsings(CodeNamespace codeNamespace)
        {
            codeNamespace.Imports.Add(new CodeNamespaceImport("Expect.Core"));
            codeNamespace.Imports.Add(new CodeNamespaceImport("Expect.Core.Reports"));
        }

        private CodeGeneratorOptions GenerationOptions()
        {
            // "C" bracing places each opening brace on its own line.
            return new CodeGeneratorOptions()
            {
                BracingStyle = "C"
            };
        }
    }
}
