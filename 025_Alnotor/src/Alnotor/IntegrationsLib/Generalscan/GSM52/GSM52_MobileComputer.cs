/*
 * Describes the GSM52 terminal: it reports model "GSM52" and gives the base class a GSM52_Scanner
 * built on the same context.
 */
using Android.Content;

namespace Alnotor.IntegrationsLib.Generalscan.GSM52
{
	/// <summary>
	/// ТСД <b>GENERAL SCAN GSM52</b>
	/// </summary>
	public class GSM52_MobileComputer : GeneralscanMobileComputer
	{
		protected override string Model { get { return "GSM52"; } }

		public GSM52_MobileComputer(Context context) : base(context, new GSM52_Scanner(context)) { }
	}
}
