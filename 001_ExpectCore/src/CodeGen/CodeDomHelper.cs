using System.CodeDom;
using System.CodeDom.Compiler;

namespace Expect.Core.CodeGen
{
    /// <summary>
    /// Language-dependent parts of the generated code. Source line mapping is written for C#
    /// only.
    /// </summary>
    public class CodeDomHelper
    {
        private string _sourceFile;

        public CodeDomHelper(CodeDomProvider provider)
        {
            switch (provider.FileExtension.TrimStart('.').ToLowerInvariant())
            {
                case "cs":
                    TargetLanguage = GenerationTargetLanguage.CSharp;
                    break;
                case "vb":
                    TargetLanguage = GenerationTargetLanguage.VB;
                    break;
                default:
                    TargetLanguage = GenerationTargetLanguage.Other;
                    break;
            }
        }

        public GenerationTargetLanguage TargetLanguage { get; private set; }

        /// <summary>
        /// The generated half is marked as generated code; the user's half is not.
        /// </summary>
        public CodeTypeDeclaration CreateGeneratedTypeDeclaration(string className, bool isUserPart)
        {
            var type = new CodeTypeDeclaration(className);
            if (!isUserPart)
            {
                type.CustomAttributes.Add(new CodeAttributeDeclaration(
                    new CodeTypeReference(typeof(GeneratedCodeAttribute)),
                    new CodeAttributeArgument(new CodePrimitiveExpression("Expect")),
                    new CodeAttributeArgument(new CodePrimitiveExpression(typeof(CodeDomHelper).Assembly.GetName().Version.ToString()))));
            }
            return type;
        }

        /// <summary>
        /// Names the source file that the line pragmas of the type's statements point to.
        /// </summary>
        public void BindTypeToSourceFile(CodeTypeDeclaration type, string fileName)
        {
            _sourceFile = fileName;
        }

        public void AddSourceLinePragmaStatement(CodeStatementCollection statements, int lineNumber)
        {
            if (TargetLanguage == GenerationTargetLanguage.CSharp)
            {
                statements.Add(new CodeSnippetStatement(string.Format("#line {0} \"{1}\"", lineNumber, _sourceFile)));
            }
        }

        public void AddDisableSourceLinePragmaStatement(CodeStatementCollection statements)
        {
            if (TargetLanguage == GenerationTargetLanguage.CSharp)
            {
                statements.Add(new CodeSnippetStatement("#line default"));
            }
        }
    }
}
