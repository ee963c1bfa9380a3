using System.Linq;
using EnvDTE;
using EnvDTE80;
using Expect.Core;
using Microsoft.VisualStudio.Shell.Interop;

namespace Expect.VisualStudio.Extensions.Commands.Handlers
{
    /// <summary>
    /// Creates in the container class the method that the clicked row calls, and opens it.
    /// </summary>
    class CreateContainerMethod : UnresolvedFixtureCommand
    {
        public CreateContainerMethod(IExpectPackage pkg)
            : base(pkg, CommandIDs.cmdidCreateContainerMethod)
        {
        }

        public override string DisplayText
        {
            get { return "Container => create method"; }
        }

        public override bool ShowCommand(SelectionResolution resolution)
        {
            return base.ShowCommand(resolution) && resolution.ClickedRow != null && resolution.Context.Container != null;
        }

        public override void ExecuteCommand(SelectionResolution resolution)
        {
            DTE2 dte = (DTE2)GetVSService(typeof(SDTE));
            CodeClass containerClass = GetContainerCodeClass(resolution, dte);
            CodeFunction2 method = GetFixtureMethod(resolution, resolution.ClickedRow, containerClass);
            TextPoint point = method.GetStartPoint(vsCMPart.vsCMPartBody);

            Window window = containerClass.ProjectItem.Open(EnvDTE.Constants.vsViewKindPrimary);
            window.Activate();
            EditorHelper.SetCursorTo(dte, window, point.Line, 0);
        }

        /// <summary>
        /// The container class of the selected file, in the user's half.
        /// </summary>
        public static CodeClass GetContainerCodeClass(SelectionResolution resolution, DTE2 dte)
        {
            ClassMap container = resolution.Context.Container;
            return CodeModelHelpers.GetClass(container.Item.FileCodeModel.CodeElements, container.ClassName);
        }

        public static CodeFunction2 GetFixtureMethod(SelectionResolution resolution, FixtureRow row, CodeClass codeClass)
        {
            string methodName = resolution.NameProvider.ElementName(row.NamesForFluent().ToArray());
            return GetFixtureMethod(resolution, row, methodName, row.ArgsForFluent().ToArray(), codeClass);
        }

        /// <summary>
        /// The method of the class taking the row's arguments, added when it is missing: public,
        /// one string parameter per argument, with the row as its FixtureHint.
        /// </summary>
        public static CodeFunction2 GetFixtureMethod(SelectionResolution resolution, FixtureRow row, string methodName, string[] methodArgs, CodeClass codeClass)
        {
            CodeFunction2 method = codeClass.HasFixtureMethod(resolution.NameProvider, methodName, methodArgs);
            if (method != null)
                return method;

            method = (CodeFunction2)codeClass.AddFunction(methodName, vsCMFunction.vsCMFunctionFunction, vsCMTypeRef.vsCMTypeRefVoid, -1, vsCMAccess.vsCMAccessPublic, System.Reflection.Missing.Value);
            foreach (string arg in methodArgs)
            {
                method.AddParameter("param_for_" + resolution.NameProvider.ElementName(arg), "string", method.Parameters.Count);
            }
            method.AddAttribute(typeof(FixtureHintAttribute).Name.Replace("Attribute", ""), "\"" + FixturesHelpers.ToHint(row) + "\"", -1);
            return method;
        }

        /// <summary>
        /// The method of the class taking the row's arguments and a trailing FixtureData; when it is
        /// missing, the row's method is found or added and the FixtureData parameter appended last.
        /// </summary>
        public static CodeFunction2 GetFixtureMethodWithFixtureData(SelectionResolution resolution, FixtureRow row, CodeClass codeClass)
        {
            string methodName = resolution.NameProvider.ElementName(row.NamesForFluent().ToArray());
            CodeFunction2 method = codeClass.HasFixtureMethodWithFixtureData(resolution.NameProvider, methodName, row.ArgsForFluent().ToArray());
            if (method != null)
                return method;

            method = GetFixtureMethod(resolution, row, codeClass);
            method.AddParameter("data", typeof(FixtureData).FullName, method.Parameters.Count);
            return method;
        }
    }
}
