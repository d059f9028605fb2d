namespace Alnotor.Infrastructure
{
	/// <summary>
	/// The server-side settings cache as AppInstanceSettings uses it (implemented by AppInstanceSettingsProxyCache).
	/// </summary>
	internal interface IAppInstanceSettingsProxyCache
	{
		object GetValue(string name, DataStorage server);
		Alnotor.Common.SettingsValueNode GetSetting(string name, DataStorage ds);
		void RemoveValue(string name, DataStorage server);
		void Reset();
		void Save(DataStorage server);
		void SetValue(string name, object value);
		void ResetToDefault(bool onlyDefault, DataStorage server);
	}
}
