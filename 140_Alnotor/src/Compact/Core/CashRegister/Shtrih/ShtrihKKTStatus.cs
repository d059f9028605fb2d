namespace Alnotor.Compact.Core.CashRegister.Shtrih
{
    using System;

    /// <summary>
    /// DTO object drom KKT GetStatus command:дата версия ККТ и другие параметры (сводный ответ I)
    /// </summary>
    class ShtrihKKTStatus
    {
        #region private variables

        /// <summary>
        /// Plain data holder filled from the register's combined status reply; every property is a
        /// direct field pass-through with no validation, so unset values stay at their defaults (0,
        /// DateTime.MinValue, null Inn).
        /// </summary>
        private int _operatorNumber;
        private int _softVersion;
        private int _softBuildVersion;
        private DateTime _softDate;
        private int _numberInRoom;
        private int _totalDocNumber;
        /// <summary>
        /// Bit set as reported by the device; test individual bits rather than comparing the whole
        /// value.
        /// </summary>
        private int _flags;
        /// <summary>
        /// Mode and SubMode are kept as the raw codes the device sends and are not range-checked
        /// here.
        /// </summary>
        private int _mode;
        private int _subMode;
        private int _port;
        /// <summary>
        /// The FM-prefixed properties read and write these FN-named fields; the two names refer to
        /// the same values.
        /// </summary>
        private int _FNSoftVersion;
        private int _FNBuildSoftVersion;
        private DateTime _FNSoftDate;
        /// <summary>
        /// Clock time as reported by the register, not the phone's time, so it can differ from
        /// DateTime.Now.
        /// </summary>
        private DateTime _now;
        private int _FNFlags;
        /// <summary>
        /// Stored as long because a factory serial number may not fit in an int.
        /// </summary>
        private long _factoryNumber;
        private int _lastClosedShift;
        /// <summary>
        /// Counts the free record slots in fiscal storage, so it decreases as records are written.
        /// </summary>
        private int _fNFreeRecordCount;
        /// <summary>
        /// FiscalisationCount and AllowFiscalisationCount are stored independently; nothing here
        /// keeps their sum fixed.
        /// </summary>
        private int _fiscalisationCount;
        private int _allowFiscalisationCount;
        /// <summary>
        /// Kept as a string so leading zeros in the taxpayer ID are preserved; it may be null if
        /// never set.
        /// </summary>
        private string _inn;
        private int _fp1Flags;
        /// <summary>
        /// Exposed through FMMode even though the field is named for Fp1.
        /// </summary>
        private int _fp1Mode;

        #endregion

        #region public attributes

        /// <summary>
        /// Operator number
        /// </summary>
        public int OperatorNumber
        {
            get { return _operatorNumber; }
            set { _operatorNumber = value; }
        }

        /// <summary>
        /// Current version of firmware.
        /// </summary>
        public int SoftVersion
        {
            get { return _softVersion; }
            set { _softVersion = value; }
        }

        /// <summary>
        /// Current builded version of firmware.
        /// </summary>
        public int SoftBuildVersion
        {
            get { return _softBuildVersion; }
            set { _softBuildVersion = value; }
        }

        /// <summary>
        /// Firmware release date.
        /// </summary>
        public DateTime SoftDate
        {
            get { return _softDate; }
            set { _softDate = value; }
        }

        /// <summary>
        /// The serial number in the hall registration test.
        /// </summary>
        public int NumberInRoom
        {
            get { return _numberInRoom; }
            set { _numberInRoom = value; }
        }

        /// <summary>
        /// The total number of documents.
        /// </summary>
        public int TotalDocNumber
        {
            get { return _totalDocNumber; }
            set { _totalDocNumber = value; }
        }

        /// <summary>
        /// If it is applied to it only bits value.
        /// </summary>
        public int Flags
        {
            get { return _flags; }
            set { _flags = value; }
        }

        /// <summary>
        /// KKT Mode.
        /// </summary>
        public int Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        /// <summary>
        /// Submode KKT.
        /// </summary>
        public int SubMode
        {
            get { return _subMode; }
            set { _subMode = value; }
        }

        /// <summary>
        /// Number of the device interface.
        /// </summary>
        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        /// <summary>
        /// Current version of FM
        /// </summary>
        public int FMSoftVersion
        {
            get { return _FNSoftVersion; }
            set { _FNSoftVersion = value; }
        }

        /// <summary>
        /// Current builded version of FM.
        /// </summary>
        public int FMBuildSoftVersion
        {
            get { return _FNBuildSoftVersion; }
            set { _FNBuildSoftVersion = value; }
        }

        /// <summary>
        /// FM release date.
        /// </summary>
        public DateTime FMSoftDate
        {
            get { return _FNSoftDate; }
            set { _FNSoftDate = value; }
        }

        /// <summary>
        /// Device time.
        /// </summary>
        public DateTime Now
        {
            get { return _now; }
            set { _now = value; }
        }

        /// <summary>
        /// FM flags.
        /// </summary>
        public int FMFlags
        {
            get { return _FNFlags; }
            set { _FNFlags = value; }
        }

        /// <summary>
        /// Factory number KKT.
        /// </summary>
        public long FactoryNumber
        {
            get { return _factoryNumber; }
            set { _factoryNumber = value; }
        }

        /// <summary>
        /// Last closed shift number.
        /// </summary>
        public int LastClosedShift
        {
            get { return _lastClosedShift; }
            set { _lastClosedShift = value; }
        }

        /// <summary>
        /// POS slots free in memory FM.
        /// </summary>
        public int FMFreeRecordCount
        {
            get { return _fNFreeRecordCount; }
            set { _fNFreeRecordCount = value; }
        }

        /// <summary>
        /// Number of registration operations performed.
        /// </summary>
        public int FiscalisationCount
        {
            get { return _fiscalisationCount; }
            set { _fiscalisationCount = value; }
        }

        /// <summary>
        /// Number of remaining registration operations.
        /// </summary>
        public int AllowFiscalisationCount
        {
            get { return _allowFiscalisationCount; }
            set { _allowFiscalisationCount = value; }
        }

        /// <summary>
        /// Taxpayer identification number.
        /// </summary>
        public string Inn
        {
            get { return _inn; }
            set { _inn = value; }
        }

        /// <summary>
        /// RNM fuel signs.
        /// </summary>
        public int Fp1Flags
        {
            get { return _fp1Flags; }
            set { _fp1Flags = value; }
        }

        /// <summary>
        /// RNM mode.
        /// </summary>
        public int FMMode
        {
            get { return _fp1Mode; }
            set { _fp1Mode = value; }
        }
        #endregion

    }
}
