/*
 * Wraps a ConfigurationFile for a service Web.config and exposes the impersonation attributes of
 * the system.web identity element. Changes stay in memory until Save writes the document.
 */
using Alnotor.Web.Configuration;

namespace Alnotor.Infrastructure
{
	public class ServiceWebConfigBase
	{
		protected ConfigurationFile _configFile;

		protected const string SERVICE_WEB_CONFIG_FILE_NAME = "Web.config";

		public ServiceWebConfigBase(string filename)
		{
			_configFile = new ConfigurationFile(filename);
		}

		public void Save()
		{
			_configFile.SaveDocument();
		}


		/// <summary>
		/// Reads false when the identity section or its impersonate attribute is absent. A value
		/// that bool.Parse rejects throws FormatException. The setter indexes the identity section
		/// directly.
		/// </summary>
		public bool Impersonate
		{
			get
			{
                if (!_configFile.SystemWebSettings.ContainsKey("identity"))
                    return false;
                if (!_configFile.SystemWebSettings["identity"].HasSetting("impersonate"))
					return false;
                return bool.Parse(_configFile.SystemWebSettings["identity"]["impersonate"]);
			}
			set
			{
                _configFile.SystemWebSettings["identity"]["impersonate"] = value.ToString();
			}
		}

		/// <summary>
		/// The stored user name passes through ImpersonateServiceUser.GetCreditValue on read, while
		/// the setter writes the given value unchanged.
		/// </summary>
		public string ImpersonateUser
		{
			get
			{
                if (!_configFile.SystemWebSettings.ContainsKey("identity"))
					return "";
                if (!_configFile.SystemWebSettings["identity"].HasSetting("userName"))
					return "";
				return ImpersonateServiceUser.GetCreditValue(_configFile.SystemWebSettings["identity"]["userName"]);
			}
			set
			{
                _configFile.SystemWebSettings["identity"]["userName"] = value;
			}
		}

		/// <summary>
		/// Reads the same way as ImpersonateUser: an empty string when the attribute is absent,
		/// otherwise the stored value passed through GetCreditValue.
		/// </summary>
		public string ImpersonatePassword
		{
			get
			{
                if (!_configFile.SystemWebSettings.ContainsKey("identity"))
					return "";
                if (!_configFile.SystemWebSettings["identity"].HasSetting("password"))
					return "";
                return ImpersonateServiceUser.GetCreditValue(_configFile.SystemWebSettings["identity"]["password"]);
			}
			set
			{
                _configFile.SystemWebSettings["identity"]["password"] = value;
			}
		}
	}
}
