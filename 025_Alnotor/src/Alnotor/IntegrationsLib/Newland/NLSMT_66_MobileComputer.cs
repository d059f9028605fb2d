/*
 * Newland model that builds its device ID from a serial in three ways. A serial listed in
 * _dicUsedId maps to its stored ID. A serial that starts with the model name loses that prefix
 * before CreateDeviceId joins the two. Any other serial is joined unchanged.
 */
using System.Collections.Generic;
using Android.Content;

namespace Alnotor.IntegrationsLib.Newland
{
	public class NLSMT_66_MobileComputer : NLSMT_MobileComputer
	{
		protected Dictionary<string, string> _dicUsedId;

		public NLSMT_66_MobileComputer(Context context) : base(context)
		{
			Log.Write(" NLSMT_66_MobileComputer Ctor", Log.LogType.Info);

			_dicUsedId = new Dictionary<string, string>
			{
				{ "MT90502WE8A00784", "MT90-MT90502WE8A00784" },
				{ "MT90502WE8A00938", "MT90-MT90502WE8A00938" },
				{ "MT90512W9G09586", "MT90-MT90512W9G09586" },
				{ "MT90512W9G09799", "MT90-MT90512W9G09799" },
				{ "MT90512W9G09801", "MT90-MT90512W9G09801" },
				{ "MT90512WE8K03365", "MT90-MT90512WE8K03365" },
				{ "MT90512WE8K03711", "MT90-MT90512WE8K03711" },
				{ "MT90512WE8K07048", "MT90-MT90512WE8K07048" },
			};
		}

		protected override string GetModelAndCode()
		{
			var serialNumber = "#DEFAULTSERIALNEEDED#";
			var model = GetModelName();
			if(_dicUsedId.ContainsKey(serialNumber))
			{
				return _dicUsedId[serialNumber];
			}
			// For model "MT90" and serial "MT90X1" this gives "MT90-X1"; the length check keeps a
			// serial equal to the model whole.
			if(serialNumber.StartsWith(model) && serialNumber.Length > model.Length)
			{
				return CreateDeviceId(model, serialNumber.Substring(model.Length));
			}

			return CreateDeviceId(model, serialNumber);
		}
	}
}
