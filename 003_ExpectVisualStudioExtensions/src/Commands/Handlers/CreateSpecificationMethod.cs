/*
 * Adds a menu entry that creates, in a specification class, a method for the clicked fixture row.
 * The specification class is looked up in the existing spec item, or generated as a new file when
 * there is none. Generation can refuse and return null, which stops the command. The method name
 * comes from the NameProvider applied to the row's fluent names, and building the method itself is
 * delegated to CreateContainerMethod.
 */
using System;
using System.Collections.Generic;
using Expect.Core;
using EnvDTE80;
using EnvDTE;
using Microsoft.VisualStudio.Shell.Interop;
using System.IO;
using EnvDTE90;
using System.ComponentModel.Design;
using Expect.VisualStudio.Extensions.Commands.Handlers;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio;
using Expect.Core.BaseClasses;
using Expect.VisualStudio.Extensions.Services;
using System.Linq;

namespace Expect.VisualStudio.Extensions.Commands.Handlers
{
    class CreateSpecificationMethod : UnresolvedFixtureCommand
    {
        public CreateSpecificationMethod(IExpectPackage pkg) 
            : base(pkg, 518)
        {
        }

        public override string DisplayText
        {
            get { return "Specification => create method"; }
        }
        
        public override bool ShowCommand(SelectionResolution resolution)
        {
            // The base test must pass before the specification name is compared with the file
            // name.
            if (! base.ShowCommand(resolution)) return false;

            // Hidden when the specification has the same name as the current file minus its
            // extension, e.g. a specification named Orders inside Orders.expect.
            if (resolution.Specification.Name == Path.GetFileNameWithoutExtension(resolution.Context.FileName))
                return false;

            return true;
        }

        public override void ExecuteCommand(SelectionResolution resolution)
        {
            DTE2 vsSvce = (DTE2)(GetVSService(typeof(SDTE)));
            CodeClass specclass = GetSpecificationCodeClass(_pkg,resolution,vsSvce);

            // Null means generation refused because of a name or file clash, and the user has
            // already been told.
            if (specclass == null) return;
            
            CodeFunction2 fxtMethod = GetFixtureMethod(resolution, resolution.ClickedRow, specclass);
         
            TextPoint pt = fxtMethod.GetStartPoint(vsCMPart.vsCMPartBody);

            Window specWnd = specclass.ProjectItem.Open("{00000000-0000-0000-0000-000000000000}");
            specWnd.Activate();

            EditorHelper.SetCursorTo(vsSvce, specWnd, pt.Line, 0);
        }

        public static CodeFunction2 GetFixtureMethod(SelectionResolution resolution,
            FixtureRow row, CodeClass specclass)
        {
            // The row's fluent name parts are joined into one identifier by the NameProvider, and
            // its fluent arguments become the parameter list.
            string fxtMethodName = resolution.NameProvider.ElementName(row.NamesForFluent().ToArray());
            string[] methodArgs = row.ArgsForFluent().ToArray();
            return CreateContainerMethod.GetFixtureMethod(resolution,row,fxtMethodName,methodArgs,specclass);
           
        }

        public static CodeClass GetSpecificationCodeClass(IExpectPackage pkg,SelectionResolution resolution,DTE2 dte)
        {
            // The class name is derived from the name of the fixture's parent.
            string specClassName = resolution.NameProvider.ElementName(
                  resolution.Fixture.Parent.Name);

            // Without a SpecItem there is no existing file to search, so a new class is generated
            // instead.
            if (resolution.SpecItem == null)
            {
              return GenerateSpecificationCodeClass(pkg,resolution, dte, specClassName);
            }

            return (CodeClass)CodeModelHelpers.GetClass(

                resolution.SpecItem.Item.FileCodeModel.CodeElements
              ,specClassName
              );
           
        }



        public static CodeClass GenerateSpecificationCodeClass(IExpectPackage pkg ,SelectionResolution resolution, DTE2 dte, string specClassName)
        {
            // The new file goes beside the current file, e.g. C:\specs\Orders.expect with class
            // OrdersSpec gives C:\specs\OrdersSpec.cs.
            string directory = Path.GetDirectoryName(resolution.Context.FileName);
            string specPath = Path.Combine(directory, specClassName + ".cs");
            // The namespace is the container's full name up to its last dot, e.g. A.B.Container
            // gives A.B.
            string namespaceName = resolution.Context.ContainerClassFullName.
              Substring(0,resolution.Context.ContainerClassFullName.LastIndexOf("."));

            string classFullName = namespaceName + "." + specClassName;

            Dictionary<string, List<ProjectItem>> specs = new Dictionary<string, List<ProjectItem>>();
            // Any project item already holding a class with this full name blocks generation.
            SolutionHelpers.GetProjectItemForClassName(resolution.Context.Item.ContainingProject, specs, classFullName);
            if (specs.Count > 0)
            {
                CommandSet.ShowMessage(pkg, "Enable to create the specification class " + classFullName + " because a class with this name already exists");
                return null;
            }
            if (File.Exists(specPath))
            {
                CommandSet.ShowMessage(pkg, "A file with path " + specPath + " already exists");
                return null;
            }



            CodeModel codeModel = resolution.Context.Item.ContainingProject.CodeModel;
            // Position -1 appends the namespace at the end of the new file.
            CodeNamespace ns = codeModel.AddNamespace(namespaceName, specPath, -1);
             EditPoint nsEditPoint = ns.GetStartPoint(vsCMPart.vsCMPartWholeWithAttributes).CreateEditPoint();
            // Inserted at the namespace's start point, so the using line lands above the namespace
            // declaration.
            nsEditPoint.Insert("using System;\r\n");

            object[] bases = {typeof(AbstractSpecImplementation).FullName};
            object[] interfaces = {};
            // The new class is public and derives from AbstractSpecImplementation, named by the
            // full type name.
            CodeClass specClass = ns.AddClass(specClassName, -1, bases, interfaces, vsCMAccess.vsCMAccessPublic);
            return specClass;
        }
    }
}
