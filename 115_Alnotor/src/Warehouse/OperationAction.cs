using System;
using MultiLang;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Drawing.Design;
using Alnotor.Warehouse.Design;
using Alnotor.ComponentModel;




namespace Alnotor.Warehouse
{
    /// <summary>
    /// Действие, вызывающее заданную операцию. Параметры данного действия, предназначенные для процесса выполнения операции, передаются в качестве параметров вызова ` в операцию `. Во время выполнения операции данное действие является неактивным. По завершении операции данное действие считается выполненным.
    /// </summary>
    [ComVisible(false)]
    [ml_DisplayTypeName("BLL7rw-480", "Operation call")]
    [Icon("Action - Вызов операции")]
    [Alnotor.Warehouse.Design.Designer("Alnotor.Warehouse.Design.OperationActionDesigner, Alnotor.ZalvaVik.Design")]
    [ml_DisplayGroup("BLL7uw-482", "Programming")]
    [ServerHosted(true)]

    public class OperationAction : Action
    {
        /// <summary>
        /// Calls the named operation. This step stays inactive while the operation runs and counts
        /// as done when the operation finishes.
        /// </summary>
        public OperationAction()
        {
        }

        #region Fields

        string operationName = "";
        string abortDirection = "";
        /// <summary>
        /// InKeys and InValues are separate lists, paired by index. Index 0 of InKeys goes with
        /// index 0 of InValues, so both lists must be kept the same length and order. OutKeys and
        /// OutValues follow the same rule.
        /// </summary>
        StringCollection inkeys = new StringCollection();
        StringCollection invalues = new StringCollection();
        StringCollection outkeys = new StringCollection();
        StringCollection outvalues = new StringCollection();
        bool transactionNotch = false;
        /// <summary>
        /// Starts empty, meaning no asynchronous branch is set.
        /// </summary>
        string onAsyncDirection = "";

        #endregion

        #region Properties

        // OperationName

        /// <summary>
        /// Имя операции
        /// </summary>

        [Editor("Alnotor.Warehouse.Design.OperationReferenceEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string OperationName
        {
            get { return operationName; }
            set { operationName = value; }
        }

        // AbortDirection
        /// <summary>
        /// Направление перехода при аварийном прерывании операции
        /// </summary>

        [Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        [DefaultEmptyDirection]
        [TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public string AbortDirection
        {
            get { return abortDirection; }
            set { abortDirection = value; }
        }

        // InKeys

        /// <summary>
        /// Массив входных ключей
        /// </summary>
        [Browsable(false)]
        public StringCollection InKeys
        {
            get
            {
                return inkeys;
            }
        }

        // InValues

        /// <summary>
        /// Массив значений входных переменных
        /// </summary>
        [Browsable(false)]
        public StringCollection InValues
        {
            get
            {
                return invalues;
            }
        }

        // OutKeys

        /// <summary>
        /// Массив выходных ключей
        /// </summary>
        [Browsable(false)]
        public StringCollection OutKeys
        {
            get
            {
                return outkeys;
            }
        }

        // OutValues

        /// <summary>
        /// Массив имен выходных переменных
        /// </summary>
        [Browsable(false)]
        public StringCollection OutValues
        {
            get
            {
                return outvalues;
            }
        }

        // TransactionNotch

        /// <summary>
        /// Признак для вызываемой операции: начинать транзакцию или нет
        /// </summary>
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        [Browsable(false)]
        public bool TransactionNotch
        {
            get { return transactionNotch; }
            set { transactionNotch = value; }
        }

        /// <summary>
        /// Таймаут в секундах или 0, чтобы игнорировать таймауты. Быстрые операции будут выполнены немедленно, асинхронные - прерваны по таймауту
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string Timeout { get; set; }

        /// <summary>
        /// Переход при достижении таймаута. Только при этом переходе можно будет получить выходные параметры операции.
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        [DefaultEmptyDirection]
        [TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        [ml_DisplayName("BLL7xA-483", "Time-out transition")]
        [ml_Description("BLL7uA-481", "Transition when the timeout expires")]
        public string TimeoutDirection { get; set; }

        /// <summary>
        /// Асинхронно запускать операцию, действие сработает по выполнении независимо от окончания операции
        /// </summary>
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool IsAsync { get; set; }

        /// <summary>
        /// Куда идти на асинхронных событиях. Только при этом переходе можно будет получить выходные параметры операции. По этому переходу будет автоматически отменена выполняемая операция (останется висеть в таблице Active).
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        [DefaultEmptyDirection]
        [TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public string OnAsyncDirection
        {
            get { return onAsyncDirection; }
            set { onAsyncDirection = value; }
        }
        #endregion
    }
}
