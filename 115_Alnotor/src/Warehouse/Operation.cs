/*
 * Describes an operation: its name, comment, actions, input and output parameters, fullscreen
 * setting, server hosting flag, and shared and lock settings. It also decides the operation's file
 * name. The file name is either generated from the transliterated name with the "mslx" extension,
 * or taken from FilePath. The isGeneratedFileName flag records which one applies and is recomputed
 * whenever FilePath is set. The Name setter does not recompute it, so the flag reflects the name
 * held when FilePath was last assigned or CheckGeneratedFileName last ran. The fullscreen setting
 * falls back to ParentActivity when set to Inherit. TestOperation only changes the default
 * directory and adds a flag.
 */
using System;
using Alnotor.Data.Common;
using Alnotor.Data.Xml;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection;
using System.Runtime.InteropServices;
using MultiLang;
using Alnotor.Warehouse.Processor;
using System.ComponentModel;
using System.Drawing.Design;
using System.Security.Cryptography.X509Certificates;
using System.IO;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Операция.
	/// </summary>
	[Alnotor.DataCollection.EntityType(Alnotor.DataCollection.EntityTypeCode.BusinessObject)]
	[Alnotor.DataCollection.EntityBind("Alnotor.Warehouse.Operation")]
	[Guid("1ED6CD4B-9AAB-465C-BFF3-B57A86EDB287")]
	[ComVisible(false)]
	[ProgId("Alnotor.Warehouse.Operation")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class Operation : IActivity, IExtEditable
	{
		private string _filePath;
		private string name;
		private bool serverHosted = false;
		private bool shared = false;
		private LockType lk;
		ActionCollection actions = null;

		/// <summary>
		/// This starts true, so a new operation with no path uses the generated file name.
		/// </summary>
		internal bool isGeneratedFileName = true;
		private string comment = null;
		private InheritableBool fullscreen = InheritableBool.Inherit;

		private IActivity parentActivity = null;
		private FieldInfoCollection parameters = new FieldInfoCollection();
		private FieldInfoCollection returns = new FieldInfoCollection();

		public Operation()
		{
			// The action collection is created once with this operation passed in as its owner,
			// and the Actions property has no setter.
			actions = new ActionCollection(this);
		}

		[Alnotor.DataCollection.Xml.XmlSerializable(Alnotor.DataCollection.Xml.XmlSerializationType.Inherit)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public string FilePath
		{
			get { return _filePath; }
			set
			{
				_filePath = value;
				// Setting the path re-runs the check, so a path whose file name matches the
				// generated one keeps the flag true.
				CheckGeneratedFileName();
			}
		}

		internal string GetGenFileName()
		{
			// If transliterating the name yields "Priemka", the result is
			// "Operation_Priemka.mslx".
			return "Operation_" + System.Translit.GetBestTranslit(this.Name, null) + "." + additionExtension;
		}

		internal string GetFileName()
		{
			// A generated name follows the current Name. Otherwise only the file-name part of
			// FilePath is returned, without the directories.
			if (isGeneratedFileName)
				return GetGenFileName();
			else
				return System.IO.Path.GetFileName(this.FilePath);
		}

		internal void CheckGeneratedFileName()
		{
			// With no name or no path there is nothing to compare, so the generated name is used.
			if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(this.FilePath))
			{
				isGeneratedFileName = true;
			}
			else
			{
				var genName = GetGenFileName();
				var actName = System.IO.Path.GetFileName(this.FilePath);
				// The comparison ignores case. A path ending in "operation_priemka.MSLX" matches
				// "Operation_Priemka.mslx" and sets the flag to true.
				isGeneratedFileName = genName.Equals(actName, StringComparison.OrdinalIgnoreCase);
			}
		}

		// Реализация IActivity

		bool IActivity.IsGeneratedFileName { get { return this.isGeneratedFileName; } }
		string IActivity.GenerateFileName() { return GetGenFileName(); }

		#region Основные свойства (имя, комментарии)

		/// <summary>
		/// Имя операции.
		/// </summary>
		public string Name
		{
			get { return name; }
			set
			{
				// The guard tests the current name, not the incoming value. Once the name equals
				// one of these five fixed strings, every later assignment is ignored.
				if (name == "При старте работы"
					|| name == "Перед завершением работы"
					|| name == "При начале работы пользователя"
					|| name == "При завершении работы пользователя"
					|| name == "При авторизации в системе")
					return;
				name = value;
			}
		}

		/// <summary>
		/// Комментарии.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		public string Comment
		{
			get { return comment; }
			set
			{
				// Empty and null are both stored as null, so Comment never returns an empty
				// string.
				if (string.IsNullOrEmpty(value))
					comment = null;
				else
					comment = value;
			}
		}

		#endregion

		#region Действия, макросы, выполнение

		[DefaultValue("code: new Alnotor.Warehouse.ActionCollection()")]
		[Browsable(false)]
		public ActionCollection Actions
		{
			get { return actions; }
		}

		#endregion

		#region Настройки

		/// <summary>
		/// Настройки: оключать полноэкранный режим.
		/// Значение наследуется от главной операции.
		/// </summary>
		[TypeConverter("Alnotor.Warehouse.Design.InheritableBoolConverter, Alnotor.ZalvaVik.Design")]
		[Editor("Alnotor.Warehouse.Design.InheritableBoolEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public InheritableBool Fullscreen
		{
			get { return fullscreen; }
			set { fullscreen = value; }
		}

		/// <summary>
		/// Настройки: оключать полноэкранный режим.
		/// Итоговое значение (с учётом наследования).
		/// </summary>
		public bool FullscreenValue
		{
			get
			{
				// An explicit True or False wins. Inherit asks the parent activity. If there is no
				// parent, or the parent is this same object, the result is false. The reference
				// check stops an operation that is its own parent from recursing into itself.
				if (fullscreen == InheritableBool.True)
					return true;
				else if (fullscreen == InheritableBool.False)
					return false;
				else if (parentActivity != null && !ReferenceEquals(parentActivity, this))
					return parentActivity.FullscreenValue;
				else
					return false;
			}
		}

		/// <summary>
		/// Операция верхнего уровня (или сам).
		/// Служит для наследования некоторых настроек.
		/// </summary>
		[Alnotor.DataCollection.Xml.XmlSerializable(Alnotor.DataCollection.Xml.XmlSerializationType.Inherit)]
		[Browsable(false)]
		public IActivity ParentActivity
		{
			get { return parentActivity; }
			set { parentActivity = value; }
		}

		

		#endregion

		#region Входные и выходные параметры

		/// <summary>
		/// Входные параметры.
		/// </summary>
		[DefaultValue("code: new Alnotor.Warehouse.FieldInfoCollection()")]
		[Browsable(false)]
		public FieldInfoCollection Parameters
		{
			get { return parameters; }
		}

		/// <summary>
		/// Выходные параметры.
		/// </summary>
		[DefaultValue("code: new Alnotor.Warehouse.FieldInfoCollection()")]
		[Browsable(false)]
		public FieldInfoCollection Returns
		{
			get { return returns; }
		}

		#endregion

		#region Выполнение на стороне сервера

		/// <summary>
		/// Выполнять на стороне сервера.
		/// </summary>
		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool ServerHosted
		{
			get { return this.serverHosted; }
			set { this.serverHosted = value; }
		}

		#endregion

		#region Разделяемость операции

		/// <summary>
		///  Признак общей (многопользовательской) операции. Определяет работу блокировок
		/// </summary>
		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool Shared
		{
			get
			{
				return this.shared;
			}
			set
			{
				this.shared = value;
			}
		}

		/// <summary>
		/// Лок для общей работы
		/// </summary>
		public LockType Lock
		{
			get
			{
				return this.lk;
			}
			set
			{
				this.lk = value;
			}
		}

		#endregion

		#region файловый менеджмент для операции (Сохранение/Загрузка - в отдельных файлах)

		/// <summary>
		/// The directory name for ordinary operations; it is also the base-class result of
		/// GetDefaultFileDirectory.
		/// </summary>
		public static string DefaultFileDirectory
		{
			get
			{
				return "Operations";
			}
		}

		public static string DefaultTestFileDirectory
		{
			get
			{
				return "TestOperations";
			}
		}

		[System.Runtime.InteropServices.ComVisible(false)]
		public virtual string GetDefaultFileDirectory()
		{
			// This method is virtual; TestOperation overrides it to return "TestOperations"
			// instead.
			return Alnotor.Warehouse.Operation.DefaultFileDirectory;
		}

		#endregion

		/// <summary>
		/// Shared by all operations and used by GetGenFileName. Changing it alters every generated
		/// name and therefore the match made in CheckGeneratedFileName.
		/// </summary>
		internal static string additionExtension = "mslx";  
	}



	public class TestOperation : Alnotor.Warehouse.Operation
	{
		[System.Runtime.InteropServices.ComVisible(false)]
		public override string GetDefaultFileDirectory()
		{
			return Alnotor.Warehouse.Operation.DefaultTestFileDirectory;
		}

		public bool IsMainOperation { get; set; }
	}
	
}
