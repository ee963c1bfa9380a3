/*
 * Commands supply display text, visibility and execution from a SelectionResolution.
 */
namespace Expect.VisualStudio.Extensions.Commands
{
	public interface ICommand
	{
		string DisplayText { get; }

		bool ShowCommand(SelectionResolution resolution);

		void ExecuteCommand(SelectionResolution resolution);

	}
}
