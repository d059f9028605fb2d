/*
 * Asks an implementer whether a given command executed successfully, returning a nullable bool.
 */
using System.Windows.Input;

namespace Alnotor.Windows.Controls
{
	public interface ICommandFeedback
	{
		bool? WasExecutedOK(ICommand command);
	}
}
