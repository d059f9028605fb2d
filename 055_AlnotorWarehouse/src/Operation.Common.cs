/*
 * Describes an operation: a named pipeline of actions with input parameters, return fields,
 * display and hosting flags, and rules for its file name and directory. The file name comes from
 * the transliterated Name, and IActivity.IsGeneratedFileName compares the stored FilePath against
 * it. TestOperation switches the default directory and creates it under
 * PathConfiguration.DocumentsPath on demand.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
    public class Operation : IActivity
    {
        public Operation()
        {
        }

        #region Атрибуты не участвующие в сериализации

        /// <summary>
        /// Путь к файлу операции
        /// </summary>
        [XmlSerializable(XmlSerializationType.Attribute)]
        public string FilePath { get; set; }

        #endregion

        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        private string name = "";

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string GenerateFileName()
        {
            // The transliteration of Name is framed by "Operation_" and ".mslx"; this whole string
            // is what IsGeneratedFileName compares against.
            return "Operation_" + System.Translit.GetBestTranslit(this.Name, null) + ".mslx";
        }

        private string comment;
        
        /// <summary>
        /// Комментарий к операции
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        public string Comment
        {
            get { return comment; }
            set
            {
                var newVal = value;
                // Null and empty input are both stored as null, so Comment never returns an empty
                // string.
                if (string.IsNullOrEmpty(newVal))
                    comment = null;
                else
                    comment = newVal;
            }
        }

        private string _uni;
        /// <summary>
        /// unicode-char-hexvalues name, используется для генерирования имен файлов
        /// </summary>
        [XmlSerializable(XmlSerializationType.Attribute)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public string Uni
        {
            get
            {
                // Computed from Name on first read and cached. The setter discards its value, and
                // later changes to Name do not refresh the cached value.
                if (_uni == null)
                {
                    _uni = Translit.GetBestTranslit(this.Name, null);
                }
                return _uni;
            }
            set { }
        }

        private ActionCollection actions = new ActionCollection();
        
        /// <summary>
        /// Пайп операции
        /// </summary>
        public ActionCollection Actions
        {
            get { return actions; }
        }
		private InheritableBool fullscreen;
        public InheritableBool Fullscreen
        {
            get { return fullscreen; }
            set { fullscreen = value; }
        }

        /// <summary>
        /// An operation has no parent activity here, so Inherit reads false.
        /// </summary>
        public bool FullscreenValue
        {
            // Only InheritableBool.True maps to true; every other value reads as false.
            get { return fullscreen == InheritableBool.True; }
        }

        bool IActivity.IsGeneratedFileName
        {
            get
            {
                // True when no path is stored, or when the path's file name equals
                // GenerateFileName() ignoring case. A renamed operation whose file still has the
                // old generated name reads false.
                return string.IsNullOrEmpty(FilePath) ||
                    GenerateFileName().Equals(System.IO.Path.GetFileName(FilePath), StringComparison.OrdinalIgnoreCase);
            }
        }
        
        private FieldInfoCollection parameters = new FieldInfoCollection();

        /// <summary>
        /// Входные параметры операций
        /// </summary>
        public FieldInfoCollection Parameters
        {
            get { return parameters; }
        }

        private FieldInfoCollection returns = new FieldInfoCollection();

        public FieldInfoCollection Returns
        {
            get { return returns; }
        }


        /// <summary>
        /// Серверная операция (остается после исполнения на сервере)
        /// </summary>
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool ServerHosted { get; set; }

        /// <summary>
        /// Флаг [Shared] для 2.6
        /// </summary>
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool Shared { get; set; }

        /// <summary>
        /// [Lock] для 2.6
        /// </summary>
        public LockType Lock { get; set; }

        public static string DefaultFileDirectory
        {
            get { return "Operations"; }
        }
        public static string DefaultTestFileDirectory
        {
            get { return "TestOperations"; }
        }
        public virtual string GetDefaultFileDirectory()
        {
            return DefaultFileDirectory;
        }
    }

    public class TestOperation : Operation
    {
		public bool IsMainOperation { get; set; }

        /// <summary>
        /// Test operations are kept under "TestOperations" instead of "Operations".
        /// </summary>
        public override string GetDefaultFileDirectory()
        {
            return DefaultTestFileDirectory;
        }

        /// <summary>
        /// Makes sure the test operations folder exists. Any exception from building the path or
        /// creating the directory is swallowed, so a failure only shows up later when the file is
        /// used.
        /// </summary>
        public static void ValidateTestOperationDirectory()
        {
            try
            {
                var tstOpDir = System.IO.Path.Combine(PathConfiguration.DocumentsPath, Operation.DefaultTestFileDirectory);
                if (!System.IO.Directory.Exists(tstOpDir)) System.IO.Directory.CreateDirectory(tstOpDir);
            }
            catch { }
        }

        public static string GetDefaultTestOperationFullMacrosFileName(string fileName)
        {
            ValidateTestOperationDirectory();
            // The directory is recomputed here and combined with fileName; if fileName is
            // absolute, Path.Combine returns it unchanged.
            var opDir = System.IO.Path.Combine(PathConfiguration.DocumentsPath, Operation.DefaultTestFileDirectory);
            return System.IO.Path.Combine(opDir, fileName);
        }
    }
}
