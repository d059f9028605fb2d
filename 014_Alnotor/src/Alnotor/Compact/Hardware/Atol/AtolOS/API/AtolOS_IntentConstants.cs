namespace Alnotor.Compact.Hardware.Atol.AtolOS.API
{
    /// <summary>
    /// Android broadcast actions and extra keys used to drive the scan service and to receive
    /// decoded barcodes.
    /// </summary>
    static class AtolOS_IntentConstants
    {
        /// <summary>
        /// Package and class of the receiving service component; both are private to this class.
        /// </summary>
        const string PACKAGE = "ru.atol.barcodeservice";
        const string CLASS = "ru.atol.barcodeservice.app.service.ScanReceiver";

        /// <summary>
        /// Константы триггера сканирования.
        /// </summary>
        internal static class ScanTrigger
        {
            /// <summary>
            /// Action начала сканирования.
            /// </summary>
            internal const string ACTION_START_SCAN = "com.xcheng.scanner.action.OPEN_SCAN_BROADCAST";
            /// <summary>
            /// Action остановки сканирования.
            /// </summary>
            internal const string ACTION_STOP_SCAN = "com.xcheng.scanner.action.CLOSE_SCAN_BROADCAST";

            /// <summary>
            /// extra-ключ scankey - код кнопки сканирования.
            /// </summary>
            internal const string EXTRA_SCANKEY = "scankey";
        }

        /// <summary>
        /// Константы типов штрихкода.
        /// </summary>
        internal static class BarcodeTypes
        {
            /// <summary>
            /// Action отключения типа штрихкода.
            /// </summary>
            internal const string ACTION_DISABLE_TYPE = "com.xcheng.scanner.action.DISABLE_SCANTYPE_BROADCAST";
            /// <summary>
            /// Action включения типа штрихкода.
            /// </summary>
            internal const string ACTION_ENABLE_TYPE = "com.xcheng.scanner.action.ENABLE_SCANTYPE_BROADCAST";
            /// <summary>
            /// extra-ключ scantype - тип штрихкода.
            /// </summary>
            internal const string EXTRA_TYPE = "scantype";
        }

        /// <summary>
        /// Константы события включения/выключения сканера.
        /// </summary>
        internal static class ControlScanTrigger
        {
            /// <summary>
            /// Action включения/выключения сканера.
            /// </summary>
            internal const string ACTION_CONTROL_SCANKEY = "com.xcheng.scanner.action.ACTION_CONTROL_SCANKEY";
            /// <summary>
            /// extra-ключ extra_scankey_code - код кнопки сканирования.
            /// </summary>
            internal const string EXTRA_SCANKEY_CODE = "extra_scankey_code";
            /// <summary>
            /// extra-ключ extra_scankey_STATUS - статус кнопки сканирования.
            /// (true - включена; false - выключена)
            /// </summary>
            internal const string EXTRA_SCANKEY_ENABLED_STATUS = "extra_scankey_STATUS";
        }

        //Константы передачи полученного штрихкода
        internal static class Receiver
        {
            /// <summary>
            /// Action расшифровки штрихкода
            /// </summary>
            internal const string ACTION_DECODING_BROADCAST = "com.xcheng.scanner.action.BARCODE_DECODING_BROADCAST";

            /// <summary>
            /// extra-ключ EXTRA_BARCODE_DECODING_DATA - расшифрованные данные
            /// </summary>
            internal const string EXTRA_BARCODE_DATA = "EXTRA_BARCODE_DECODING_DATA";

            /// <summary>
            /// extra-ключ EXTRA_BARCODE_DECODING_SYMBOLE - символика расшифрованного штрихкода
            /// </summary>
            internal const string EXTRA_BARCODE_TYPE = "EXTRA_BARCODE_DECODING_SYMBOLE";
        }
    }
}
