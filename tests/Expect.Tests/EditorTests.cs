/*
 * Checks the editor's resolution of a clicked line against a fixed specification text and a
 * hand-built set of class maps: which kind of element each line becomes, and which commands are
 * offered for it. Click builds the maps, resolves the file item, then resolves a one-line
 * selection.
 */
using System.Collections.Generic;
using System.Linq;
using Expect.Core;
using Expect.VisualStudio.Extensions;
using Expect.VisualStudio.Extensions.Commands;
using Xunit;

namespace Expect.Tests
{
    /// <summary>
    /// The package's resolution of a clicked line and the commands it offers, with class maps
    /// as the package builds them from the project's code model.
    /// </summary>
    public class EditorTests
    {
        private static readonly string[] Lines =
        {
            "@specification Orders",
            "Clear display",
            "",
            "Switch on | 0",
            "",
            "Price list | 10",
            "Item | Price",
            "pen | 2",
            "",
            "# a comment",
            "Order lines",
            "Item | Qty",
            "pen | 2",
            "book | 1"
        };

        private static SelectionResolution Click(int line)
        {
            var nameProvider = new DefaultNameProvider();
            var container = new ClassMap { ClassName = "ShopContainer", FullName = "Specs.ShopContainer", IsContainer = true };
            // This hint is what makes the Price list table resolve to a container method taking
            // fixture data in the first test.
            container.MethodsHints.Add("Price list|10");
            var classes = new List<ClassMap>
            {
                container,
                new ClassMap { ClassName = "SwitchOnFixture", FullName = "Specs.SwitchOnFixture", IsFixture = true },
                new ClassMap { ClassName = "Orders", FullName = "Specs.Orders", IsSpecification = true }
            };
            // Each map is reduced with the same name provider that the item resolution below
            // receives.
            classes.ForEach(c => c.Reduce(nameProvider));

            var item = new ExpectItemResolution();
            item.Resolve("/project/Specs/Shop.expect", null, classes, nameProvider);
            // StartLine is the zero-based index of the clicked line in FullText, whose lines are
            // joined with CRLF, while Text holds only that line.
            var resolution = new SelectionResolution(null, item)
            {
                Selection = new CurrentTextSelection { Text = Lines[line], StartLine = line, FullText = string.Join("\r\n", Lines) }
            };
            resolution.Resolve();
            return resolution;
        }

        [Fact]
        public void A_clicked_line_resolves_to_its_kind()
        {
            var fluent = Click(1);
            Assert.Equal(FixtureResolutionKind.Unknown, fluent.FixtureResKind);
            Assert.True(fluent.IsFixture && !fluent.IsResolvedFixture);
            Assert.Equal("Orders", fluent.Specification.Name);
            Assert.Equal("Specs.Orders", fluent.SpecItem.FullName);
            Assert.Equal("Clear display", fluent.ClickedRow[0].Text);
            Assert.Equal("Specs.ShopContainer", fluent.Context.ContainerClassFullName);

            var fixtureClass = Click(3);
            Assert.Equal(FixtureResolutionKind.Class, fixtureClass.FixtureResKind);
            Assert.True(fixtureClass.IsResolvedFixture);
            Assert.Equal("SwitchOnFixture", fixtureClass.FixtureMap.ClassName);

            var table = Click(6);
            Assert.Equal(FixtureResolutionKind.MethodWithFixtureData, table.FixtureResKind);
            Assert.Equal("Price list", table.Fixture.Rows[0][0].Text);

            var comment = Click(9);
            Assert.True(comment.IsComment);
            Assert.False(comment.IsFixture);
            Assert.Equal(FixtureResolutionKind.None, comment.FixtureResKind);
            Assert.True(Click(0).IsSpecification);
        }

        [Fact]
        public void The_commands_offered_fit_the_clicked_row()
        {
            // These are the commands for an unresolved single-row fixture, in alphabetical order
            // of display text.
            var single = new[]
            {
                "Container => create method", "Fixture class => create actor fixture class", "Fixture class => create column fixture class",
                "Fixture class => create fixture class", "Fixture class => create object feed fixture class", "Specification => create method"
            };
            Assert.Equal(single, CommandFactory.GetFixtureCommands(Click(1)).Select(c => c.DisplayText));

            // A row in a multi-row table adds two fixture-data variants. OrderBy keeps the
            // expected list alphabetical, so the sequence comparison also checks the order of the
            // commands.
            var table = single.Concat(new[] { "Container => create method with fixture data", "Specification => create method with fixture data" }).OrderBy(t => t);
            Assert.Equal(table, CommandFactory.GetFixtureCommands(Click(11)).Select(c => c.DisplayText));

            // A fixture already bound to a class offers only navigation, and a comment offers
            // nothing.
            Assert.Equal(new[] { "Go to fixture" }, CommandFactory.GetFixtureCommands(Click(3)).Select(c => c.DisplayText));
            Assert.Empty(CommandFactory.GetFixtureCommands(Click(9)));
        }
    }
}
