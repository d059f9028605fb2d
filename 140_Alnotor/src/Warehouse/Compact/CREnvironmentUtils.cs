/*
 * Returns an OFD status for a named cash register through one lazily created shared instance,
 * leaving the status at its defaults when the name is empty or no device matches.
 */
namespace Alnotor.Warehouse.Compact
{
	public class CREnvironmentUtils
	{
		private static CREnvironmentUtils _instance;
		private CREnvironmentUtils()
		{
		}

		public static CREnvironmentUtils Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new CREnvironmentUtils();
				}
				return _instance;
			}
		}

		public CROFDStatus GetOFDStatus(string cashRegister)
		{
			var result = new CROFDStatus();
			if (string.IsNullOrEmpty(cashRegister))
				return result;


			var device = CommonDevice.Current.GetCashRegister(cashRegister);
			if (device != null)
			{				
	            result.HasCashRegiter = true; 
				// A false return sets the error flag while HasCashRegiter stays true, so a failed
				// query differs from a missing device.
				if (!device.GetOFDStatus(result))
				    result.OFDStatusError = true; 				
			}

			return result;
		}
	}
}
