/*
 * Contract for a cash register device service in which every member, the CharLineWidth property
 * included, returns a StdResult, so outcomes and values are read from that wrapper rather than
 * from typed returns. Members cover receipt building, shift and report operations, deposit and
 * payout of sums, printing, and configuration such as connection string, passwords and user name.
 * The line-item methods share one parameter shape: text, price, quantity, sum, discount, section
 * byte and a CRTaxRate.
 */
using Alnotor.CompactForms;
using Alnotor.PluginInterop;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Compact.KKM.Service
{
    public interface IServiceCashRegisterObject
    {
        StdResult CharLineWidth { get; }
        StdResult Beep();
        StdResult CancelCheck();
        StdResult CheckDevice();
        StdResult CheckFirmware();
        /// <summary>
        /// The receipt total is split across cash, bank payment and three further payment amounts,
        /// with a discount and a section byte.
        /// </summary>
        StdResult CloseCheck(string strText, double dblCash, double dblSum, double bankPaymentSumm, double dblPayment2, double dblPayment3, double dblPayment4, double dblDiscount, byte bSection);
        StdResult CloseShift();
        StdResult ContinuePrint();
        StdResult Deposit(double dblSum);
        StdResult GetCommonStatus();
        StdResult GetDateTime();
        StdResult GetLastDocumentNumber();
        StdResult GetLastReceiptInfo();
        StdResult GetOFDStatus();
        StdResult GetState();
        StdResult GetXReportData();
        StdResult OpenCheck(OpenCheckParameters openCheckParameters);
        StdResult OpenShift();
        StdResult Payout(double dblSum);
        StdResult PrintDocumentByNumber(long number);
        StdResult PrintOFDStatus();
        StdResult PrintString(string strText);
        /// <summary>
        /// Overload that adds a flag for centered output.
        /// </summary>
        StdResult PrintString(string strText, bool fCenter);
        StdResult PrintTotalCalcStatusReciept();
        StdResult Purchase(string strText, double dblPrice, double dblQuantity, double dblSum, double dblDiscount, byte bSection, CRTaxRate taxRate);
        StdResult RefundPurchase(string strText, double dblPrice, double dblQuantity, double dblSum, double dblDiscount, byte bSection, CRTaxRate taxRate);
        StdResult RefundSale(string strText, double dblPrice, double dblQuantity, double dblSum, double dblDiscount, byte bSection, CRTaxRate taxRate);
        StdResult RestoreClisheStringsCount();
        /// <summary>
        /// Sale alone adds a barcode and an optional wareCode that defaults to null.
        /// </summary>
        StdResult Sale(string strText, string strBarcode, double dblPrice, double dblQuantity, double dblSum, double dblDiscount, byte bSection, CRTaxRate taxRate, string wareCode = null);
        StdResult SetClisheStringsCount(byte count);
        StdResult SetParams(ICashRegister icr);
        StdResult WriteCorrectionReceiptParams(CRCorrectionReceiptParams p);
        StdResult WritePayAgentProps(CRPayAgentProps props);
        StdResult WritePayBankAgentProps(CRPayBankAgentProps props);
        StdResult XReport();
        StdResult InitializeAdminDependedParamsInt();
        StdResult SetConnectionString(string connectionString);
        StdResult GetLastError();
        StdResult GetLastErrorMessage();
        StdResult GetPassword();
        /// <summary>
        /// The password is set as raw bytes here, while SetnPassword and SetnAdminPassword take
        /// integers.
        /// </summary>
        StdResult SetPassword(byte[] password);
        StdResult GetnPassword();
        StdResult SetnPassword(int npass);
        StdResult GetnAdminPassword();
        StdResult SetnAdminPassword(int adminPassword);
        StdResult SetUserName(string userName);
        StdResult PrintSimpleFormatString(LabelTemplateSimpleFormatString str);
    }
}
