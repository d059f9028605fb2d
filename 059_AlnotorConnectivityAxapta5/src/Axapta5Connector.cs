/*
 * Holds the settings for a connection (credentials, company, language, server, configuration name,
 * timeout and timeout behaviour) as plain properties, with attributes that drive how a designer
 * property grid shows and edits them. The timeout behaviour is stored as an enum but exposed as a
 * string, so the grid can edit it through a converter and editor resolved by type name. The
 * action-related members return fixed values whatever action is passed.
 */
using System;
using System.ComponentModel;
using Alnotor.Warehouse;

namespace Alnotor.Connectivity.Axapta5
{
	public class Axapta5Connector : IConnector
	{
		public Axapta5Connector()
		{
		}

		private string id;
		private string userName;
		private string domain;
		private string password;
		private string company;
		private string language;
		private string objectServer;
		private string configurationName;
		private int timeout = 0;
		/// <summary>
		/// Starts at the enum's zero value, which the TimeoutBehavaior getter returns as its name
		/// until a setter call.
		/// </summary>
		private TimeoutBehavaior timeoutBehavaior = default(TimeoutBehavaior);
		private bool enabled = true;

		public string GetDisplayTextForAction(InvokeMethodAction action)
		{
			// Returns an empty string for every action, including null.
			return "";
		}

		public Type GetResultType(InvokeMethodAction action)
		{
			// Returns null for every action, so callers get no result type from this connector.
			return null;
		}

		[Browsable(false)]
		public bool Initialized
		{
			// Reports true regardless of whether any connection settings are filled in.
			get { return true; }
		}

		[Description("Тайм-аут в миллисекундах, 0 - тайм-аут не используется")]
		public int Timeout
		{
			get { return timeout; }
			set { timeout = value; }
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.TimeoutBehavaiorTypeEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverter("Alnotor.Warehouse.Design.TimeoutBehavaiorTypeConverter, Alnotor.ZalvaVik.Design")]
		public string TimeoutBehavaior
		{
			get { return timeoutBehavaior.ToString(); }
			// Parsing ignores case, so "abc" and "ABC" select the same member; a null value throws
			// ArgumentNullException and an unknown name throws ArgumentException, leaving the
			// stored value unchanged.
			set { timeoutBehavaior = (TimeoutBehavaior)Enum.Parse(typeof(TimeoutBehavaior), value, true); }
		}

		[Browsable(false)]
		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}

		[Description("Идентификатор.")]
		public string Id
		{
			get { return id; }
			set { id = value; }
		}

		[Description("Имя пользователя.")]
		public string UserName
		{
			get { return userName; }
			set { userName = value; }
		}

		[Description("Домен, в котором зарегистрирован пользователь.")]
		public string Domain
		{
			get { return domain; }
			set { domain = value; }
		}

		[Description("Пароль.")]
		public string Password
		{
			get { return password; }
			set { password = value; }
		}

		[Description("Компания.")]
		public string Company
		{
			get { return company; }
			set { company = value; }
		}

		[Description("Язык.")]
		public string Language
		{
			get { return language; }
			set { language = value; }
		}

		[Description("Object Server.")]
		public string ObjectServer
		{
			get { return objectServer; }
			set { objectServer = value; }
		}

		[Description("Наименование конфигурации.")]
		public string ConfigurationName
		{
			get { return configurationName; }
			set { configurationName = value; }
		}
	}
}
