using System;
using System.Text.RegularExpressions;

namespace Alnotor.Warehouse
{
	using Parsing;
	using DataCollection;

    /// <summary>
    /// Settings for an online fiscal register: credentials, endpoint, receipt templates and
    /// taxation system.
    /// </summary>
    public class AtolOnline : CashRegister
    {
		private string _baseURL = "https://online.atol.ru/possystem/v4/";

		/// <summary>
		/// Версия формата фискальных данных (ФФД)
		/// </summary>
		public enum FfdVersion : byte
		{
			/// <summary>
			/// ФФД 1.05, Приказ ФНС по РФ от 02.12.2019 N ММВ-7-20/565@.
			/// </summary>
			Version105 = 105,

			/// <summary>
			/// ФФД 1.2, Приказ ФНС РФ от 27.09.2021 N ЕА-4-20/14462@.
			/// </summary>
			Version12 = 120,
		}

		/// <summary>
		/// Настройка версии ФФД в используемой ККТ.
		/// Разные ОФД поддерживают разные версии ФФД и требуют передачи чеков онлайн (исходя из меньшей или большей версии).
		/// А также для FfdVersion.Version12 обязательным становится передача информации о товаре через поля ProductCode и in_product_data
		/// </summary>
		public FfdVersion FFDVersion { get; set; } = FfdVersion.Version105;

		private string _email;
		public string Email
		{
			get { return _email; }
			set 
			{
				// Every credential setter trims surrounding whitespace; null and empty are stored
				// as they are.
				if (!string.IsNullOrEmpty(value))
					_email = value.Trim(); 
				else
					_email = value;
			}
		}

		private string _login;
		public string Login
		{
			get { return _login; }
			set 
			{
				if (!string.IsNullOrEmpty(value))
					_login = value.Trim(); 
				else
					_login = value;
			}
		}

		private string _password;
		public string Password
		{
			get { return _password; }
			set 
			{
				if (!string.IsNullOrEmpty(value))
					_password = value.Trim(); 
				else
					_password = value;
			}
		}

		//Устанавливает базовый URL для отправки чеков на эквайринг.
		public string BaseURL
		{
			get { return _baseURL; }
			set
			{
				if (!string.IsNullOrEmpty(value))
					_baseURL = value.Trim();
				else
					_baseURL = value;
			}
		}

		private string _inn;
		public string INN
		{
			get { return _inn; }
			set
			{
				if (!string.IsNullOrEmpty(value))
					_inn = value.Trim();
				else
					_inn = value;
			}
		}

		private string _address;
		/// <summary>
		/// Место проведения расчетов (торговая точка).
		/// </summary>
		public string PaymentAddress
		{
			get { return _address; }
			// Stored untrimmed, unlike the other text settings.
			set { _address = value; }
		}

		private string _uniqueCashboxNumber;
		/// <summary>
		/// УНиК (уникальный номер кассы) оборудования, указанный в регистрационных документах.
		/// </summary>
		public string UniqueCashboxNumber
		{
			get { return _uniqueCashboxNumber; }
			set 
			{ 
				if (!string.IsNullOrEmpty(value))
					_uniqueCashboxNumber = value.Trim();
				else
					_uniqueCashboxNumber = value; 
			}
		}

		/// <summary>
		/// Template file names are stored unchanged; null is accepted.
		/// </summary>
		private string _receiptTemplateFileName = "CashRegisterReceipt.lbl";
		public string ReceiptTeplateFileName
		{
			get { return _receiptTemplateFileName; }
			set { _receiptTemplateFileName = value; }
		}

		private string _group;
		/// <summary>
		/// Группа устройств в системе «АТОЛ Онлайн».
		/// </summary>
		public string Group
		{
			get
			{
				return _group;
			}
			set
			{
				if (!string.IsNullOrEmpty(value))
					_group = value.Trim();
				else
					_group = value;
			}
		}

		private string _ZXReportTemplateFileName = "CashRegisterZXReport.lbl";
		public string ZXReportTemplateFileName
		{
			get { return _ZXReportTemplateFileName; }
			set { _ZXReportTemplateFileName = value; }
		}

		private string _printStringTemplateFileName = "CashRegisterPrintString.lbl";
		public string PrintStringTemplateFileName
		{
			get { return _printStringTemplateFileName; }
			set { _printStringTemplateFileName = value; }
		}

		private string _shiftTotalTemplateFileName = "CashRegisterShiftTotal.lbl";
		public string ShiftTotalTemplateFileName
		{
			get { return _shiftTotalTemplateFileName; }
			set { _shiftTotalTemplateFileName = value; }
		}

		private string _depositTemplateFileName = "CashRegisterDeposit.lbl";
		public string DepositTemplateFileName
		{
			get { return _depositTemplateFileName; }
			set { _depositTemplateFileName = value; }
		}

		private string _payoutTemplateFileName = "CashRegisterPayout.lbl";
		public string PayoutTemplateFileName
		{
			get { return _payoutTemplateFileName; }
			set { _payoutTemplateFileName = value; }
		}

		private string _slipTemplateFileName = "CashRegisterSlip.lbl";
		public string SlipTemplateFileName
		{
			get { return _slipTemplateFileName; }
			set { _slipTemplateFileName = value; }
		}

		/// <summary>
		/// Тип системы налогообложения (СНО).
		/// </summary>
		public enum TaxationSystemEnumType
		{
			/// <summary>
			/// Общая
			/// </summary>
			Common = 0,

			/// <summary>
			/// Упрощённая (УСН, доходы)
			/// </summary>
			Simplified = 1,

			/// <summary>
			/// Упрощённая (УСН, доходы минус расходы)
			/// </summary>
			SimplifiedMinusOutlay = 2,

			/// <summary>
			/// Единый налог на вмененный доход (ЕНВД)
			/// </summary>
			UnifiedImputedIncome = 3,

			/// <summary>
			/// Единый сельскохозяйственный налог (ЕСН)
			/// </summary>
			UnifiedAgricultural = 4, 

			/// <summary>
			/// Патентная (ПСН)
			/// </summary>
			Patent = 5,
		}

		/// <summary>
		/// Defaults to Common (0) when not set.
		/// </summary>
		private TaxationSystemEnumType _defaultTaxSystem;
		public TaxationSystemEnumType DefaultTaxSystem
		{
			get { return _defaultTaxSystem; }
			set { _defaultTaxSystem = value; }
		}

		public string OFD { get; set; }

		public bool IsmOptional { get; set; }

		public AtolOnline() : base() 
		{
			// Fixed register name for this type.
			CashRegisterName = "AtolOnline";
		}
	}
}
