using Alnotor.Eaf;

namespace Alnotor.Windows.Controls
{
	/// <summary>
	/// Content that shows the broken rules of a failed save.
	/// </summary>
	public interface IErrorShow
	{
		void ShowErrors(ValidationResult result);

		/// <summary>Brings the content to the place of one broken rule (chosen in the validation panel).</summary>
		void ShowError(BrokenRule rule);
	}
}
