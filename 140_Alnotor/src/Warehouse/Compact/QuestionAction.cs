namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// The configuration's question step (buttons, each with its direction), in no part for the client; written from its
	/// callers (050's configurations), with only the settings they give. Its run is in no part.
	/// </summary>
	public class QuestionAction : VisualAction
	{
		public string WelcomeText { get; set; }
		public StringCollection ButtonTexts { get; } = new StringCollection();
		public StringCollection ButtonDirections { get; } = new StringCollection();
		public Alnotor.CompactForms.Length DefaultButtonHeight { get; set; }
	}

	/// <summary>
	/// The configuration's yes/no question step, in no part for the client; written from its callers (050's
	/// configurations), with only the setting they give. Its run is in no part.
	/// </summary>
	public class QuestionYesNoAction : VisualAction
	{
		public string Message { get; set; }
		public string YesDirection { get; set; }
		public string NoDirection { get; set; }
	}
}
