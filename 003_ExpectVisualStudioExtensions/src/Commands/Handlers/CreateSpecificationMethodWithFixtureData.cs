using System;
using System.ComponentModel.Design;
using System.IO;
using EnvDTE;
using EnvDTE80;
using Expect.Core;
using Expect.VisualStudio.Extensions.Services;
using Microsoft.VisualStudio.Shell.Interop;

namespace Expect.VisualStudio.Extensions.Commands.Handlers
{
    /// <summary>
    /// Creates a specification method for the fixture's first row and adds a FixtureData parameter
    /// carrying the rows under it.
    /// </summary>
    class CreateSpecificationMethodWithFixtureData : UnresolvedFixtureCommand
    {

        /// <summary>
        /// Initalizes a new instance of the <see cref="CreateSpecificationMethodWithFixtureData"/> class.
        /// Adds our command handlers for menu (commands must exist in the command table file)
        /// </summary>
        /// <param name="pkg">Owner package, not null.</param>
        public CreateSpecificationMethodWithFixtureData(IExpectPackage pkg)
            : base(pkg, 519)
        {
        }

        public override string DisplayText
        {
            get { return "Specification => create method with fixture data"; }
        }

        public override bool ShowCommand(SelectionResolution resolution)
        {
            // Hidden when the specification has the same name as the file it is in.
            if (resolution.Specification == null || resolution.Specification.Name == System.IO.Path.GetFileNameWithoutExtension(resolution.Context.FileName))
                return false;

            if (!base.ShowCommand(resolution))
                return false;

            if (!resolution.IsFixture)
                return false;

            // More than two rows are needed: the first row names the method and at least two rows
            // must follow as data.
            if (resolution.Fixture.Rows.Count <= 2)
                return false;

            // The rows from index 1 on must all have the same number of cells to be read as a
            // table.
            if (!resolution.Fixture.RowsHaveSameNumberOfCells(1))
                return false;

            return true;
        }

        public override void ExecuteCommand(SelectionResolution resolution)
        {
            var dte = (DTE2)base.GetVSService(typeof(SDTE));

            var specClass = CreateSpecificationMethod.GetSpecificationCodeClass(_pkg, resolution, dte);
            // Null when a new specification class cannot be created; a message has already been shown.
            if (specClass == null) return;

            CodeFunction2 classCodeFunction = CreateContainerMethod.GetFixtureMethodWithFixtureData(resolution, resolution.Fixture.Rows[0], specClass);

            // open file and goto method
            var point = classCodeFunction.GetStartPoint(vsCMPart.vsCMPartBody);
            EnvDTE.Window specWindow = specClass.ProjectItem.Open(EnvDTE.Constants.vsViewKindPrimary);
            specWindow.Activate();
            EditorHelper.SetCursorTo(dte, specWindow, point.Line, 0);
        }
    }
}
