namespace Alnotor.Warehouse.Compact.PiTECH
{
    /**
     * Описывает интерфейс для регистрации события считывания штрихкода с помощью кнопки приспособления.
     * @see Scan#Scan(DecodeCallback)
     */
    public interface DecodeCallback
    {
        /// <summary>
        /// The barcode arrives as raw bytes with a separate length; use nBarcodeLength when reading
        /// the bytes.
        /// </summary>
        void onDecodeComplete(int nBarcodeType, int nBarcodeLength, byte[] arrBarcode);

        /// <summary>
        /// Non-decode events from the reader, carried as two integers plus an optional data block.
        /// </summary>
        void onEvent(int nParam1, int nParam2, byte[] arrData);
    }
}
