namespace Alnotor.Warehouse.Compact
{
	public class CRPayAgentProps
	{
		/// <summary>
		/// decimal.MinValue means the fee is not set. Then NeedPrintPayAgnetFee is false.
		/// </summary>
		private decimal _payAgentFee = decimal.MinValue;
		private string _payAgentPhone;
		private string _paySubAgentPhone;
		private string _payRecvOperatorPhone;

		#region Public Properties

		/// <summary>
		/// Сумма вознаграждения платежного агента
		/// </summary>
		public decimal PayAgentFee
		{
			get { return _payAgentFee; }
			set { _payAgentFee = value; }
		}

		/// <summary>
		/// Номер телефона оператора по приему платежей
		/// </summary>
		public string PayAgentPhone
		{
			get { return _payAgentPhone; }
			set { _payAgentPhone = value; }
		}

		/// <summary>
		/// Номер телефона субагента (принципала)
		/// </summary>
		public string PaySubAgentPhone
		{
			get { return _paySubAgentPhone; }
			set { _paySubAgentPhone = value; }
		}

		/// <summary>
		/// Номер телефона, уполномоченный на прием платежей
		/// </summary>
		public string PayRecvOperatorPhone
		{
			get { return _payRecvOperatorPhone; }
			set { _payRecvOperatorPhone = value; }
		} 

		public bool NeedPrintPayAgnetFee
		{
			get { return PayAgentFee != decimal.MinValue; }
		}
	

		#endregion
	}
}
