/*
 * Lazily builds one shared, alphabetically sorted list of every concrete EditorCommand in this
 * assembly and filters it per selection. The list is only built the first time a fixture selection
 * is asked about, using that selection's package, and is reused afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Expect.VisualStudio.Extensions.Commands
{
    public static class CommandFactory
    {
        /// <summary>
        /// Static cache shared by all callers; null until the first fixture selection arrives.
        /// </summary>
        static List<ICommand> _commands;

        public static IEnumerable<ICommand> GetFixtureCommands(SelectionResolution resolution)
        {
            // Non-fixture selections get an empty list without building the cache.
            if (!resolution.IsFixture)
                return new List<ICommand>();

            if (_commands == null)
                InitCommands(resolution.ExpectPackage);

            return _commands.Where(c => c.ShowCommand(resolution)).ToList();
        }

        private static void InitCommands(IExpectPackage pkg)
        {
            _commands = new List<ICommand>();

            var commandTypes = typeof(CommandFactory).Assembly
                                                     .GetTypes()
                                                     .Where(t => t.IsSubclassOf(typeof(EditorCommand)) && !t.IsAbstract);

            ICommand command;
            foreach (var t in commandTypes)
            {
                // Each command type needs a public constructor that takes the package, otherwise
                // CreateInstance throws here.
                command = (ICommand)Activator.CreateInstance(t, pkg);
                _commands.Add(command);
            }

            // Sorting by DisplayText fixes the order in which commands are offered.
            _commands = _commands.OrderBy(c => c.DisplayText).ToList();
        }

    }
}
