using System;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// A call of the client's SOAP proxy to the data server begins: Started names its web method (the scan statistics
	/// list the methods a scan called; the Android bottom bar shows the exchange). In no part: written from its callers.
	/// </summary>
	public partial class DataStorage
	{
		public static event EventHandler<ExchangeEventArgs> Started;

		protected new object[] Invoke(string methodName, object[] parameters)
		{
			Started?.Invoke(this, new ExchangeEventArgs(0, methodName, ExchangeMessageState.Process) { MethodName = methodName });
			return base.Invoke(methodName, parameters);
		}
	}
}
