namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The designer's side of the handheld's debugger: one per designer (Instance), called back by the
	/// handheld through DebuggerService. Written from its callers; so far what the declarations need.
	/// </summary>
	public class Debugger
	{
		private static readonly Debugger instance = new Debugger();

		public static Debugger Instance
		{
			get { return instance; }
		}

		/// <summary>A handheld is being debugged (Connect sets it, Disconnect clears it).</summary>
		public bool Connected { get; private set; }

		/// <summary>What Evaluate computes; the values are the handheld debugger's.</summary>
		public enum EvaluateType
		{
			Expression,
			Template,
			TemplateToFormattedString
		}
	}
}
