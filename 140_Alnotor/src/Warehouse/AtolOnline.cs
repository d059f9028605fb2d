using System;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// AtolOnlineCashRegister
    /// </summary>
    public class AtolOnline : CashRegister, IWebCashRegister
    {
        /// <summary>
        /// Values are kept as integers 0 to 5; saved settings depend on these numbers, so they must
        /// not be renumbered.
        /// </summary>
        public enum TaxationSystemEnumType
        {
            Common = 0,
            Simplified = 1,
            SimplifiedMinusOutlay = 2,
            UnifiedImputedIncome = 3,
            UnifiedAgricultural = 4,
            Patent = 5,
        }

        /// <summary>
        /// The underlying byte holds the document format number written without its dot, for
        /// example 105 and 120.
        /// </summary>
        public enum FfdVersion : byte
        {
            Version105 = 105,
            Version12 = 120,
        }

       
        public AtolOnline()
        {
            CashRegisterName = "AtolOnline";
        }

        /// <summary>
        /// Text settings are trimmed on assignment, so pasted values carry no stray spaces. Null
        /// and empty are stored unchanged.
        /// </summary>
        private string _email;
        public string Email
        {
            get => _email;
            set
            {
                if (!string.IsNullOrEmpty(value))
                    _email = value.Trim();
                else
                    _email = value;
            }
        }

        private string _login;
        public string Login
        {
            get => _login;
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
            get => _password;
            set
            {
                if (!string.IsNullOrEmpty(value))
                    _password = value.Trim();
                else
                    _password = value;
            }
        }

        private string _baseURL = "https://online.atol.ru/possystem/v4/";
        public string BaseURL
        {
            get => _baseURL;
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
            get => _inn;
            set
            {
                if (!string.IsNullOrEmpty(value))
                    _inn = value.Trim();
                else
                    _inn = value;
            }
        }

        private string _group;
        public string Group
        {
            get => _group;
            set
            {
                if (!string.IsNullOrEmpty(value))
                    _group = value.Trim();
                else
                    _group = value;
            }
        }

        /// <summary>
        /// Unlike the other text settings, the payment address is stored without trimming.
        /// </summary>
        private string _address;
        public string PaymentAddress
        {
            get => _address;
            set => _address = value;
        }

        public FfdVersion FFDVersion { get; set; } = FfdVersion.Version105;

        private string _uniqueCashboxNumber;

        public string UniqueCashboxNumber
        {
            get => _uniqueCashboxNumber;
            set
            {
                if (!string.IsNullOrEmpty(value))
                    _uniqueCashboxNumber = value.Trim();
                else
                    _uniqueCashboxNumber = value;
            }
        }

        private string _receiptTemplateFileName = "CashRegisterReceipt.lbl";
        public string ReceiptTeplateFileName
        {
            get => _receiptTemplateFileName;
            set => _receiptTemplateFileName = value;
        }

        private string _ZXReportTemplateFileName = "CashRegisterZXReport.lbl";
        public string ZXReportTemplateFileName
        {
            get => _ZXReportTemplateFileName;
            set => _ZXReportTemplateFileName = value;
        }

        private string _printStringTemplateFileName = "CashRegisterPrintString.lbl";
        public string PrintStringTemplateFileName
        {
            get => _printStringTemplateFileName;
            set => _printStringTemplateFileName = value;
        }

        private string _shiftTotalTemplateFileName = "CashRegisterShiftTotal.lbl";
        public string ShiftTotalTemplateFileName
        {
            get => _shiftTotalTemplateFileName;
            set => _shiftTotalTemplateFileName = value;
        }

        private string _depositTemplateFileName = "CashRegisterDeposit.lbl";
        public string DepositTemplateFileName
        {
            get => _depositTemplateFileName;
            set => _depositTemplateFileName = value;
        }

        private string _payoutTemplateFileName = "CashRegisterPayout.lbl";
        public string PayoutTemplateFileName
        {
            get => _payoutTemplateFileName;
            set => _payoutTemplateFileName = value;
        }

        private string _slipTemplateFileName = "CashRegisterSlip.lbl";
        public string SlipTemplateFileName
        {
            get => _slipTemplateFileName;
            set => _slipTemplateFileName = value;
        }

        private TaxationSystemEnumType _defaultTaxSystem;
        public TaxationSystemEnumType DefaultTaxSystem
        {
            get => _defaultTaxSystem;
            set => _defaultTaxSystem = value;
        }

        public string OFD { get; set; }

        public bool IsmOptional { get; set; }

        /// <summary>
        /// View для настроек в списке устройств
        /// </summary>
        /// <returns>View для списка устройств</returns>
        public CashRegisterDeviceView GetCashRegisterDeviceView()
        {
            var view = new CashRegisterDeviceView()
            {
                Name = "Atol Online",
                IsWebKassa = true
            };

            return view;
        }

        /// <summary>Создание экземпляра фактического объекта классов, которые описываются в этом файле.
        /// В этом методе должна стоять только строчка инициализации нужного класса Run-Time объекта.
        /// </summary>
        public override Compact.CashRegister CreateCashRegister()
        {
            // The runtime register object is created here; this class only holds its settings.
            return new global::ZalvaVik.AtolOnlineDataCashRegister.AtolOnlineDataCashRegister();
        }

    }
}
