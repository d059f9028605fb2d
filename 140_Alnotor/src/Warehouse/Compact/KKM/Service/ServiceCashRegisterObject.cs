/*
 * Exposes a CashRegister to plugin callers through IServiceCashRegisterObject by forwarding each
 * call to the single wrapped register and packing the outcome into a StdResult. Calls that report
 * success as a bool go through StdResult.CreateBoolResult, which also carries any value the
 * register wrote to an out parameter or into a freshly created status, receipt or report object.
 * Plain values such as line width, state, error codes and password fields go through
 * StdResult.CreateResult. Sale, purchase and refund positions are built by one shared helper
 * before being handed to the register. All setters modify the same register instance that every
 * other method calls.
 */
using System;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact.FiscalDataObjects;
using Alnotor.PluginInterop;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact.KKM.Service
{
  public class ServiceCashRegisterObject : IServiceCashRegisterObject
  {
    /// <summary>
    /// The one register every method forwards to; it is assigned only in the constructor and is not
    /// null-checked, so a null register fails at the first forwarded call.
    /// </summary>
    private CashRegister _r;

    public ServiceCashRegisterObject (CashRegister r)
    {
      _r = r;
    }

    /// <summary>
    /// Returns the raw width through CreateResult rather than a success flag, because reading the
    /// property has no failure status.
    /// </summary>
    public StdResult CharLineWidth
    {
      get { return StdResult.CreateResult (_r.CharLineWidth); }
    }

    public StdResult CheckFirmware ()
    {
      DateTime date;
      // The date is packed with the flag whatever the outcome, so callers should read it only when
      // the flag is true.
      bool result = _r.CheckFirmware (out date);
      return StdResult.CreateBoolResult (result, date);
    }

    public StdResult Beep ()
    {
      return StdResult.CreateBoolResult (_r.Beep ());
    }

    public StdResult CancelCheck ()
    {
      return StdResult.CreateBoolResult (_r.CancelCheck ());
    }

    public StdResult CheckDevice ()
    {
      return StdResult.CreateBoolResult (_r.CheckDevice ());
    }

    public StdResult CloseCheck (string strText, double dblCash, double dblSum, double bankPaymentSumm, double dblPayment2,
                                 double dblPayment3, double dblPayment4, double dblDiscount, byte bSection)
    {
      // The three trailing arguments of CloseCheckBase are fixed at zero here, so this overload
      // cannot set them.
      return StdResult.CreateBoolResult(_r.CloseCheckBase(strText, dblCash, dblSum, bankPaymentSumm, dblPayment2, dblPayment3,
                               dblPayment4, dblDiscount, bSection, 0, 0, 0));
    }

    public StdResult CloseShift ()
    {
      return StdResult.CreateBoolResult (_r.CloseShift ());
    }

    public StdResult ContinuePrint ()
    {
      return StdResult.CreateBoolResult (_r.ContinuePrint ());
    }

    public StdResult Deposit (double dblSum)
    {
      return StdResult.CreateBoolResult (_r.Deposit (dblSum));
    }

    public StdResult GetCommonStatus ()
    {
      // A new, empty status object is passed in for the register to fill; it is returned even when
      // the call fails and may then be partly or wholly unset.
      CRCommonStatus status = new CRCommonStatus ();
      bool result = _r.GetCommonStatus (status);
      return StdResult.CreateBoolResult (result, status);
    }

    public StdResult GetDateTime ()
    {
      DateTime time;
      bool res = _r.GetDateTime (out time);
      return StdResult.CreateBoolResult (res, time);
    }

    public StdResult GetLastDocumentNumber ()
    {
      long number;
      bool result = _r.GetLastDocumentNumber (out number);
      return StdResult.CreateBoolResult (result, number);
    }

    public StdResult GetLastReceiptInfo ()
    {
      // Same fill-then-return pattern as GetCommonStatus: the receipt comes back alongside the
      // flag regardless of success.
      Receipt receipt = new Receipt ();
      bool result = _r.GetLastReceiptInfo (receipt);
      return StdResult.CreateBoolResult (result, receipt);
    }

    public StdResult GetOFDStatus ()
    {
      CROFDStatus status = new CROFDStatus ();
      bool result = _r.GetOFDStatus (status);
      return StdResult.CreateBoolResult (result, status);
    }

    public StdResult GetState ()
    {
      return StdResult.CreateResult (_r.GetState ());
    }

    public StdResult GetXReportData ()
    {
      ZXReport report = new ZXReport ();
      bool result = _r.GetXReportData (report);
      return StdResult.CreateBoolResult (result, report);
    }

    public StdResult OpenCheck (OpenCheckParameters openCheckParameters)
    {
      return StdResult.CreateBoolResult(_r.OpenCheckBase(openCheckParameters));
    }

    /// <summary>
    /// Builds OpenCheckParameters from just three values and leaves every other property at its
    /// default, then takes the same path as the overload above.
    /// </summary>
    public StdResult OpenCheck (CashRegister.DocType docType, bool doNotPrint, string buyerAddress)
    {
      OpenCheckParameters openCheckParameters = new OpenCheckParameters();
      openCheckParameters.DocType = docType;
      openCheckParameters.DontPrintOnPaper = doNotPrint;
      openCheckParameters.BuyerAddress = buyerAddress;
      return StdResult.CreateBoolResult(_r.OpenCheckBase(openCheckParameters));
    }

    public StdResult OpenShift ()
    {
      return StdResult.CreateBoolResult (_r.OpenShift ());
    }

    public StdResult Payout (double dblSum)
    {
      return StdResult.CreateBoolResult (_r.Payout (dblSum));
    }

    public StdResult PrintDocumentByNumber (long number)
    {
      return StdResult.CreateBoolResult (_r.PrintDocumentByNumber (number));
    }

    public StdResult PrintOFDStatus ()
    {
      return StdResult.CreateBoolResult (_r.PrintOFDStatus ());
    }

    public StdResult PrintString (string strText)
    {
      return StdResult.CreateBoolResult (_r.PrintString (strText));
    }

    public StdResult PrintString (string strText, bool fCenter)
    {
      return StdResult.CreateBoolResult (_r.PrintString (strText, fCenter));
    }

    public StdResult PrintTotalCalcStatusReciept ()
    {
      return StdResult.CreateBoolResult (_r.PrintTotalCalcStatusReciept ());
    }

    public StdResult Purchase (string strText, double dblPrice, double dblQuantity, double dblSum,
                               double dblDiscount, byte bSection, CRTaxRate taxRate)
    {
      // Purchases and both refund methods pass an empty barcode and leave the ware code null; only
      // Sale forwards a caller-supplied barcode and ware code.
      CashRegPositionArgs args = CreatePosition (strText, string.Empty, dblPrice, dblQuantity, dblSum, dblDiscount, bSection, taxRate);
      return StdResult.CreateBoolResult (_r.PurchasePosition (args));
    }

    public StdResult RefundPurchase (string strText, double dblPrice, double dblQuantity, double dblSum,
                                     double dblDiscount, byte bSection, CRTaxRate taxRate)
    {
      CashRegPositionArgs args = CreatePosition (strText, string.Empty, dblPrice, dblQuantity, dblSum, dblDiscount, bSection, taxRate);
      return StdResult.CreateBoolResult (_r.RefundPurchasePosition (args));
    }

    public StdResult RefundSale (string strText, double dblPrice, double dblQuantity, double dblSum,
                                 double dblDiscount, byte bSection, CRTaxRate taxRate)
    {
      CashRegPositionArgs args = CreatePosition (strText, string.Empty, dblPrice, dblQuantity, dblSum, dblDiscount, bSection, taxRate);
      return StdResult.CreateBoolResult (_r.RefundSalePosition (args));
    }

    public StdResult RestoreClisheStringsCount ()
    {
      return StdResult.CreateBoolResult (_r.RestoreClisheStringsCount ());
    }

    public StdResult Sale (string strText, string strBarcode, double dblPrice, double dblQuantity, double dblSum,
                           double dblDiscount, byte bSection, CRTaxRate taxRate, string wareCode = null)
    {
      // wareCode defaults to null, so callers that omit it get the same position shape as the
      // refund methods, apart from the barcode.
      CashRegPositionArgs args = CreatePosition (strText, strBarcode, dblPrice, dblQuantity, dblSum, dblDiscount, bSection, taxRate, wareCode);
      return StdResult.CreateBoolResult (_r.SalePosition (args));
    }

    /// <summary>
    /// Copies the arguments into a position unchanged, with no rounding or checks; for example,
    /// price 2.5, quantity 4 and sum 9 are passed as given, and the sum is not compared with price
    /// times quantity.
    /// </summary>
    private static CashRegPositionArgs CreatePosition (string strText, string strBarcode, double dblPrice, double dblQuantity, double dblSum,
                                                      double dblDiscount, byte bSection, CRTaxRate taxRate, string wareCode = null)
    {
      return new CashRegPositionArgs ()
      {
        Name = strText,
        Barcode = strBarcode,
        Price = dblPrice,
        Quantity = dblQuantity,
        Sum = dblSum,
        Discount = dblDiscount,
        Section = bSection,
        TaxRate = taxRate,
        WareCode = wareCode
      };
    }

    public StdResult SetClisheStringsCount (byte count)
    {
      return StdResult.CreateBoolResult (_r.SetClisheStringsCount (count));
    }

    public StdResult SetParams (ICashRegister icr)
    {
      return StdResult.CreateBoolResult (_r.SetParams (icr));
    }

    public StdResult WriteCorrectionReceiptParams (CRCorrectionReceiptParams p)
    {
      return StdResult.CreateBoolResult (_r.WriteCorrectionReceiptParams (p));
    }

    public StdResult WritePayAgentProps (CRPayAgentProps props)
    {
      return StdResult.CreateBoolResult (_r.WritePayAgentProps (props));
    }

    public StdResult WritePayBankAgentProps (CRPayBankAgentProps props)
    {
      return StdResult.CreateBoolResult (_r.WritePayBankAgentProps (props));
    }

    public StdResult XReport ()
    {
      return StdResult.CreateBoolResult (_r.XReport ());
    }   

    public StdResult InitializeAdminDependedParamsInt ()
    {
      
      // Looks up a non-public instance method by name on the runtime type of the register. Private
      // methods declared only in a base class of that type are not found. If the lookup fails,
      // GetMethod yields null and Invoke throws. The method is called with no arguments.
      var result = _r.GetType().GetMethod("InitializeAdminDependedParamsInt", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic )
                .Invoke (_r, new object[] {});
      // The unboxing cast requires the invoked method to return a bool; any other return type
      // throws here.
      return StdResult.CreateBoolResult ((bool)result);
    }

    public StdResult SetConnectionString (string connectionString)
    {
      // The register call gives back no status here, so success is reported as soon as it returns
      // without throwing.
      _r.SetConnectionString(connectionString);
      return StdResult.CreateBoolResult(true);
    }

    public StdResult GetLastError()
    {
      return StdResult.CreateResult(_r.GetLastError());
    }

    public StdResult GetLastErrorMessage()
    {
      return StdResult.CreateResult(_r.GetLastErrorMessage());
    }

    public StdResult GetPassword()
    {
      // The password accessors read and write register fields directly rather than going through a
      // device command.
      return StdResult.CreateResult(_r.bPassword);
    }

    public StdResult SetPassword(byte[] password)
    {
      _r.bPassword = password;
      // Setters report true through CreateResult instead of CreateBoolResult, because assigning a
      // field has no device outcome to check.
      return StdResult.CreateResult(true);
    }

    public StdResult GetnPassword()
    {
      return StdResult.CreateResult(_r.nPassword);
    }

    public StdResult SetnPassword(int npass)
     {
      _r.nPassword = npass;
      return StdResult.CreateResult(true);
    }

    public StdResult GetnAdminPassword()
    {
      return StdResult.CreateResult(_r.nAdminPassword);
    }

    public StdResult SetnAdminPassword(int adminPassword)
    {
      _r.nAdminPassword = adminPassword;
      return StdResult.CreateResult(true);
    }

    public StdResult SetUserName(string userName)
    {
      // Reports true without passing the name to the register.
      return StdResult.CreateResult(true);
    }

    public StdResult PrintSimpleFormatString(LabelTemplateSimpleFormatString str)
    {
      // Forwards the label string as given and wraps the register's success flag in the same way
      // as the other print calls.
      return StdResult.CreateBoolResult(_r.PrintSimpleFormatString(str));
    }

  }
}
