using Alnotor.Barcoding;
using System;

namespace Alnotor.Warehouse.Compact.EnvironmentTest
{
    /// <summary>
    /// Contract for an environment test macro recorder. Steps are appended through the Add methods
    /// between Start and Stop.
    /// </summary>
    public interface IEnvironmentTestMacrosRecorder
    {
        /// <summary>Добавить функцию теста окружения</summary>
        /// <param name="functionName">имя функции</param>
        /// <param name="args">аргументы, которые требуется передать функции</param>
        void AddTO(string functionName, params object[] args);

        void Start();
        void Stop();

        void AddWaitForMainForm();

        /// <summary>Ожидание появления окна выбора документа</summary>
        void AddWaitForDocumentSelectionForm();

        /// <summary>
        /// Accepts an arbitrary delegate as a step, besides the fixed step kinds.
        /// </summary>
        void AddWaitForAction(Action action);
        void AddSleep(int sleepTimeoutMsek);
        void AddSelectProductFormResult(bool canceled, string scannedBarcode, KeyToAction kta, PackedProduct selectedProduct);
        /// <summary>
        /// Three overloads take a scan as event arguments, a raw string or BarcodeData.
        /// </summary>
        void AddPerformScan(ScanEventArgs sea);
        void AddPerformScan(string barcode);
        void AddPerformScan(BarcodeData barcode);
        void AddGoTo(string direction);

        /// <summary>Создать и запустить документ</summary>
        /// <param name="documentTypeName">тип документа</param>
        void AddCreateAndStartDocument(string documentTypeName);
        /// <summary>Открыть существующий документ</summary>
        /// <param name="documentType">тип документа</param>
        /// <param name="documentId">ID документа</param>
        void AddOpenDocument(string documentType, string documentId);

        void SaveToFile();

        Boolean IsStarted { get; }
    }

    /// <summary>
    /// Declared without an access modifier, so it is internal to the assembly, unlike LogEntryType.
    /// </summary>
    enum EnivronmentTestEventType
    {
        ActionBegin,
        ActionEnd
    }
    public enum LogEntryType
    {
        Common,
        OperationBegin,
        OperationEnd,
        Assert
    }
}
