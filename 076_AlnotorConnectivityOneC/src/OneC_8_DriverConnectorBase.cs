/*
 * Holds the settings that the Wi-Fi driver connector variants share: connection parameters and
 * timeout options, exposed as properties for a property grid. The IConnector members here return
 * fixed empty results rather than describing any action. Each concrete version subclass adds only
 * its registration attributes and inherits all of this.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using Alnotor.Warehouse;
using System.ComponentModel;

using Alnotor.Connectivity;


namespace Alnotor.Connectivity.OneC
{
	public abstract class OneC_8_DriverConnectorBase : IConnector
	{
		#region IConnector Members

		/// <summary>
		/// Returns an empty string for every action, so no action-specific display text is given.
		/// </summary>
		public string GetDisplayTextForAction(InvokeMethodAction action)
		{
			return "";
		}

		/// <summary>
		/// Returns null for every action, so no result type is reported.
		/// </summary>
		public Type GetResultType(InvokeMethodAction action)
		{
			return null;
		}

		#endregion

		private string connectionString;
		private string id;
		private bool enabled;

		/// <summary>
		/// Инициализирован ли объект
		/// </summary>
		[Browsable(false)]
		public bool Initialized
		{
			// Always true, because no initialization step is tracked here.
			get { return true; }
		}

		private int timeout = 0;
		[Description("Тайм-аут в миллисекундах, 0 - тайм-аут не используется")]
		public int Timeout
		{
			get { return this.timeout; }
			set { this.timeout = value; }
		}

		/// <summary>
		/// Stays IgnoreErrors until the TimeoutBehavaior string property is assigned.
		/// </summary>
		private TimeoutBehavaior timeoutBehavaior = Alnotor.Connectivity.TimeoutBehavaior.IgnoreErrors;
        [TypeConverter("Alnotor.Warehouse.Design.TimeoutBehavaiorTypeConverter, Alnotor.ZalvaVik.Design")]
        [Editor("Alnotor.Warehouse.Design.TimeoutBehavaiorTypeEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string TimeoutBehavaior
		{
			// Shown as the enum member name, so the grid edits a string through the named
			// converter and editor.
			get	{ return ((TimeoutBehavaior)this.timeoutBehavaior).ToString(); }
			// Parsing ignores case. A name that is not in the enum, or null, makes Enum.Parse
			// throw, and the previous value is kept.
			set { this.timeoutBehavaior = (TimeoutBehavaior)Enum.Parse(typeof(TimeoutBehavaior), value, true); }
		}

		#region Параметры соединения

		private string path;
		private string user;
		private string password;
		private string server;
		private string database;
		/// <summary>
		/// This preset processor name is used until DataProcessorPath is assigned.
		/// </summary>
		private string dataProcessorPath = "ВнешниеВызовы";

		/// <summary>
		/// Read-only and hidden from the property grid, so the grid cannot edit it.
		/// </summary>
		[Browsable(false)]
		public string ConnectionString
		{
			get { return connectionString; }
		}

		/// <summary>
		/// Идентификатор.
		/// </summary>
		[Description("Идентификатор.")]
		public string Id
		{
			get { return id; }
			set { id = value; }
		}
		[Browsable(false)]
		public bool Enabled
		{
			get { return enabled; }
			// Only stores the flag and triggers nothing else.
			set
			{
				enabled = value;
			}
		}
		[Description("Путь к папке с базой данных (При работе с файловой БД).")]
		public string Path
		{
			get { return path; }
			set { path = value; }
		}
		[Description("Имя пользователя.")]
		public string User
		{
			get { return user; }
			set { user = value; }
		}
		[Description("Пароль."), TypeConverter("Alnotor.Warehouse.Design.PasswordConverter, Alnotor.ZalvaVik.Design")]
		public string Password
		{
			get { return password; }
			set { password = value; }
		}
		[Description("Сервер 1С:Предприятие (при работе с серверной БД 1С:Предприятие).")]
		public string Server
		{
			get { return server; }
			set { server = value; }
		}
		[Description("Имя базы данных на сервере 1С:Предприятие (при работе с серверной БД 1С:Предприятие).")]
		public string Database
		{
			get { return database; }
			set { database = value; }
		}
		[Description("Имя обработки драйвера.")]
		public string DataProcessorPath
		{
			get { return this.dataProcessorPath; }
			set { this.dataProcessorPath = value; }
		}
		#endregion
	}
}
