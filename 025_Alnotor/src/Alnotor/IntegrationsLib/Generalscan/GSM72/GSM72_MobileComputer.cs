/*
 * Describes the GSM72 terminal, which reuses the GSM52 scanner class and builds its model-and-code
 * string from the model name plus a fixed marker rather than a per-device value.
 */
using Android.Content;
using Alnotor.IntegrationsLib.Generalscan.GSM52;

namespace Alnotor.IntegrationsLib.Generalscan.GSM72
{
	/// <summary>
	/// ТСД <b>GENERAL SCAN GSM72</b>, сканнер GENERAL SCAN GSM52
	/// </summary>
	public class GSM72_MobileComputer : GeneralscanMobileComputer
	{
		protected override string Model { get { return "GSM72"; } }

		public GSM72_MobileComputer(Context context) : base(context, new GSM52_Scanner(context)) { }

		protected override string GetModelAndCode()
		{
			// The result is always "GSM72-#DEFAULTSERIALNEEDED#", identical on every unit.
			var whatDefaultDeviceIdIs = "#DEFAULTSERIALNEEDED#";
			return Model + "-" + whatDefaultDeviceIdIs;
		}
	}
}
