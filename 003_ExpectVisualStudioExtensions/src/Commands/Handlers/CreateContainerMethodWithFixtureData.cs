/*
 * Adds a container menu entry that generates a method from a fixture's data and opens the
 * container source with the cursor in the new method. ShowCommand adds fixture-shape checks to the
 * base test. ExecuteCommand finds the container class, builds the method from the first fixture
 * row, opens the class's file, and moves the cursor to the line where the method body starts.
 */
using System;
using Expect.Core;
using EnvDTE80;
using EnvDTE;
using Microsoft.VisualStudio.Shell.Interop;
using EnvDTE90;
using System.ComponentModel.Design;
using Expect.VisualStudio.Extensions.Commands.Handlers;
using Expect.VisualStudio.Extensions.Commands;

namespace Expect.VisualStudio.Extensions.Commands.Handlers
{
    class CreateContainerMethodWithFixtureData : UnresolvedFixtureCommand
    {
        public CreateContainerMethodWithFixtureData(IExpectPackage pkg)
            : base(pkg, 514)
        {
        }

        public override string DisplayText
        {
            get { return "Container => create method with fixture data"; }
        }

        public override bool ShowCommand(SelectionResolution resolution)
        {
            // Rows.Count > 2 needs at least three rows, so a fixture with exactly two rows is
            // rejected before the cell-count check runs.
            if (base.ShowCommand(resolution) 
                && resolution.IsFixture
                && resolution.Fixture != null
                && resolution.Fixture.Rows.Count > 2
                && resolution.Fixture.RowsHaveSameNumberOfCells(1))
            {
                return true;
            }
        return false;
       }

        public override void ExecuteCommand(SelectionResolution resolution)
        {
            
                DTE2 vsSvce = (DTE2)(GetVSService(typeof(SDTE)));
                CodeClass containerClass = CreateContainerMethod.GetContainerCodeClass(resolution,vsSvce);
                // The first row is the one passed as the row that shapes the generated method.
                CodeFunction2 fxtMethod = CreateContainerMethod.GetFixtureMethodWithFixtureData(resolution, resolution.Fixture.Rows[0], containerClass);
                TextPoint pt = fxtMethod.GetStartPoint(vsCMPart.vsCMPartBody);

                Window fxtWnd = containerClass.ProjectItem.Open("{00000000-0000-0000-0000-000000000000}");
                fxtWnd.Activate();

                // Column 0 puts the cursor at the start of the body's first line.
                EditorHelper.SetCursorTo(vsSvce, fxtWnd, pt.Line, 0);
           
        }


    }
}
