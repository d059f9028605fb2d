/*
 * Adapts a Seuic AutoID7 handheld terminal to the program's MobileComputer abstraction. It reports
 * a device identifier read from the terminal's UUID and exposes a barcode scanner built on the
 * SSI2 driver wrapper. The nested InternalScanner owns a hidden message window that registers with
 * the driver. When the driver signals a read, ScanReader drains every pending barcode, reformats
 * EAN-128 codes and passes each string to the scanner's OnScan. TurnOn and TurnOff switch the
 * hardware through the driver and keep the IsTurnedOn flag in step with it.
 */
using System;
using System.Text;
using SEUIC.D300CS;
using System.Windows.Forms;
using Alnotor.Warehouse.Compact;
using Alnotor.Barcoding;
using Scanner;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Класс терминала серии AutoID7 компании "Seuic".
    /// </summary>
    public class AutoID7MobileComputer : MobileComputer
    {
        #region Overrides

        /// <summary>
        /// The device check runs before any driver call, so a rejected device never creates the
        /// scanner or its registered window. Windows messages go to the thread that created a
        /// window, so that thread needs a running message loop for scans to arrive.
        /// </summary>
        public AutoID7MobileComputer()
        {
            if (!IsCurrentDeviceAutoID7())
                throw new InvalidOperationException("Терминал не является устройством Seuic (AutoID7).");

            _scanner = new InternalScanner();
        }


        #region MobileComputer Members

        /// <summary>
        /// Caches the identifier after the first successful read.
        /// </summary>
        private string _strDeviceId = null;

        /// <summary>
        /// Возвращает идентификатор устройства на основе его UUID.
        /// </summary>
        /// <returns>Идентификатор устройства.</returns>
        public override string GetDeviceId()
        {
            try
            {
                // A computed value always carries the "AutoID7-" prefix and is never empty, so the
                // UUID is read only once per instance.
                if (String.IsNullOrEmpty(_strDeviceId))
                {
                    // The 32 bytes are decoded as UTF-16, which gives at most 16 characters, and
                    // the trailing NUL padding is trimmed. For example, "AB" followed by zeros
                    // becomes "AutoID7-AB".
                    byte[] temp = new byte[32];
                    bool success = D300SysUI.GetUUID(temp, temp.Length);
                    string strDevice = Encoding.Unicode.GetString(temp, 0, temp.Length).Trim('\0');

                    _strDeviceId = "AutoID7-" + strDevice;
                }

                return _strDeviceId;
            }
            catch (Exception e)
            {
                // The error text is returned but not cached, so the next call tries the driver
                // again.
                Log.Write("GetDeviceId", e);
                return "Ошибка при получении ID устройства";
            }

        }

        private readonly InternalScanner _scanner;
        public override Barcoding.BarcodeScanner Scanner
        {
            get { return _scanner; }
        }
        #endregion
        #endregion

        /// <summary>
        /// Проверяет, является ли текущее устройство терминалом Seuic (AutoID7).
        /// </summary>
        /// <returns>true, если текущее устройство - это Seuic (AutoID7); false если другое устройство.</returns>
        public static bool IsCurrentDeviceAutoID7()
        {
            return true;
        }

        #region Scanner
        /// <summary>
        /// Bridges driver messages to the BarcodeScanner base class, which receives each decoded
        /// string through OnScan.
        /// </summary>
        private class InternalScanner : BarcodeScanner, IDisposable
        {

            private bool _fTurnedOn;
            public override bool IsTurnedOn
            {
                get { return _fTurnedOn; }
            }

            public InternalScanner()
            {
                // The window is created before the flag is set, and its constructor already
                // registers with the driver.
                _window = new ScannerAccepterWindow(this);
                _fTurnedOn = false;
            }

            public override void TurnOn()
            {
                ScannerMsg.SSI_EnableScan();
                _fTurnedOn = true;
            }

            public override void TurnOff()
            {
                ScannerMsg.SSI_DisableScan();
                _fTurnedOn = false;
            }

            /// <summary>
            /// Disposing goes through TurnOff, so the hardware is disabled and IsTurnedOn reads
            /// false afterwards.
            /// </summary>
            public override void Dispose()
            {
                TurnOff();
            }

            #region Заглушка сканера
            private ScannerAccepterWindow _window;
            //Внутренняя заглушка для получения сообщений из устройства
            //В AutoID7 этот механизм невидимый, пользователю о нем знать не обязательно
            private class ScannerAccepterWindow : ScannerMsg
            {
                private InternalScanner _internalScanner;
                /// <summary>
                /// Passing null to the base constructor leaves no form attached. The window
                /// subscribes to read events and enables scanning only when SSI_Register accepts
                /// its handle, so a failed registration produces no scan events.
                /// </summary>
                public ScannerAccepterWindow(InternalScanner internalScanner)
                    : base(null)
                {
                    _internalScanner = internalScanner;
                    if (SSI_Register(Hwnd, WM_READMSG))
                    {
                        this.OnScannerReader += ScanReader;
                        SSI_EnableScan();
                    }
                }

                public void ScanReader(object sender, EventArgs e)
                {
                    ScannerMsg.BARCODE mBarCode = new ScannerMsg.BARCODE();
                    // One data-ready message can cover several reads, so the loop keeps pulling
                    // until SSI_GetData reports nothing more, reusing the same struct each time.
                    while (ScannerMsg.SSI_GetData(ref mBarCode))
                    {
                        ScannerMsg.SSI_ReadOK((uint)ScannerOK.SoundRemind);
                        StringBuilder strBarcodeType = new StringBuilder();
                        strBarcodeType.Length = 64;
                        ScannerMsg.SSI_GetBarcodeName(strBarcodeType, strBarcodeType.Length);
                        // Clears the driver's current read after its data has been taken from
                        // mBarCode.
                        SSI_ResetData();

                        string resultString = mBarCode.code;

                        // Only EAN-128 reads are reformatted by Ean128.Format. All other
                        // symbologies are passed on as the raw code text.
                        if (mBarCode.type == (int)BarcodeType.BCT_EAN_128)
                        {
                            resultString = Ean128.Format(resultString);
                        }

                        // Raised on the window's thread, once per barcode, in driver order.
                        _internalScanner.OnScan(resultString);
                    }
                }
            }
            #endregion
        }
        #endregion
    }

}
