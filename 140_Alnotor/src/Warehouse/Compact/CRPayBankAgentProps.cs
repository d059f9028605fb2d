/*
 * Holds the bank payment agent details for a receipt: the agent's fee, the transfer operator's
 * INN, name, phone and address, two operation names, and the agent and subagent phones. The fee
 * uses decimal.MinValue to mean "not set", and NeedPrintBankAgentFee reports whether a real fee
 * was given; the strings stay null until assigned.
 */
namespace Alnotor.Warehouse.Compact
{
	public class CRPayBankAgentProps
	{
		/// <summary>
		/// decimal.MinValue marks a missing fee; any other value, including 0, counts as a fee to
		/// print, and setting MinValue back hides it again.
		/// </summary>
		private decimal _payBankAgentFee = decimal.MinValue;
		private string _payBankAgentTransmitOperatorINN;
		private string _payBankAgentTransmitOperatorName;
		private string _payBankAgentOperationName;
		private string _payBankSubAgentOperationName;
		private string _payBankAgentPhone;
		private string _payBankSubAgentPhone;
		private string _payBankAgentTransmitOperatorPhone;
		private string _payBankAgentTransmitOperatorAddress;

		#region Public Properties
		/// <summary>
		/// Example: a new instance gives false, and after PayBankAgentFee = 0 it gives true,
		/// because only the marker value counts as absent.
		/// </summary>
		public bool NeedPrintBankAgentFee
		{
			get { return PayBankAgentFee != decimal.MinValue; }
		}
		/// <summary>
		/// Сумма вознаграждения банковского платежного агента
		/// </summary>
		public decimal PayBankAgentFee
		{
			get { return _payBankAgentFee; }
			set { _payBankAgentFee = value; }
		}

		/// <summary>
		/// ИНН оператора перевода
		/// </summary>
		public string PayBankAgentTransmitOperatorINN
		{
			get { return _payBankAgentTransmitOperatorINN; }
			set { _payBankAgentTransmitOperatorINN = value; }
		}

		/// <summary>
		/// Наименование оператора перевода
		/// </summary>
		public string PayBankAgentTransmitOperatorName
		{
			get { return _payBankAgentTransmitOperatorName; }
			set { _payBankAgentTransmitOperatorName = value; }
		}

		/// <summary>
		/// Наименование операции
		/// </summary>
		public string PayBankAgentOperationName
		{
			get { return _payBankAgentOperationName; }
			set { _payBankAgentOperationName = value; }
		}

		/// <summary>
		/// Операция
		/// </summary>
		public string PayBankSubAgentOperationName
		{
			get { return _payBankSubAgentOperationName; }
			set { _payBankSubAgentOperationName = value; }
		}

		/// <summary>
		/// Телефон оператора платежного агента
		/// </summary>
		public string PayBankAgentPhone
		{
			get { return _payBankAgentPhone; }
			set { _payBankAgentPhone = value; }
		}

		/// <summary>
		/// Телефон оператора субагента
		/// </summary>
		public string PayBankSubAgentPhone
		{
			get { return _payBankSubAgentPhone; }
			set { _payBankSubAgentPhone = value; }
		}

		/// <summary>
		/// Телефон оператора перевода
		/// </summary>
		public string PayBankAgentTransmitOperatorPhone
		{
			get { return _payBankAgentTransmitOperatorPhone; }
			set { _payBankAgentTransmitOperatorPhone = value; }
		}

		/// <summary>
		/// Адрес оператора перевода
		/// </summary>
		public string PayBankAgentTransmitOperatorAddress
		{
			get { return _payBankAgentTransmitOperatorAddress; }
			set { _payBankAgentTransmitOperatorAddress = value; }
		} 
		#endregion
	}
}
