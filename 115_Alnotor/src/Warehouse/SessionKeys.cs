using System;
using MultiLang;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Имена имен переменных сессии, существующих в SMARTS
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SessionKeys
    {
        public static readonly string FirstStorage = "FirstStorage";
        public static readonly string SecondStorage = "SecondStorage";
        public static readonly string SelectedProduct = "SelectedProduct";
        public static readonly string SelectedPallet = "SelectedPallet";
        public static readonly string SSCCPallet = "SSCCPallet";
        public static readonly string SelectedLine = "SelectedLine";
        public static readonly string DocumentDescription = "DocumentDescription";
        public static readonly string Buffer = "Buffer";
        public static readonly string WorkflowFinishedOnError = "WorkflowFinishedOnError";
        /// <summary>
        /// The field name and the stored key differ. Anything looking this up by string must use
        /// "CycleFinished", not "GroupFinished".
        /// </summary>
        public static readonly string GroupFinished = "CycleFinished";
        // Переменная с данными, полученными при однократном сканировании штрихкода.
        public static readonly string ScannedBarcode = "ScannedBarcode";
        public static readonly string SelectedLines = "SelectedLines";

        /// <summary>
        /// These are const, so their values are compiled into every assembly that uses them, and
        /// changing one means rebuilding those callers. The static readonly keys above are read at
        /// run time.
        /// </summary>
        public const string LocalFinished = "LocalFinished";
        public const string GlobalFinished = "GlobalFinished";

        /// <summary>
        /// Позволяет выполнить текущее действие и перейти к переходу по направлению Success, оставаясь в текущем действии.
        /// </summary>
        public const string ImmediatelyFinished = "Immediatelyfinished";
        /// <summary>
        /// Позволяет выполнить текущее действие и перейти к переходу по направлению 'Отмена', оставаясь в текущем действии.
        /// </summary>
        public const string ImmediatelyAborted = "Immediatelyaborted";

        public const string Result = "Result";
        public const string EAN128 = "EAN128";
    }
}
