// In no part; written from DataServiceWebConfig's LoggerDebugSettings property (its load from and save to the web.config's
// appSettings) and the ILoggerDebugSettings members the hosting log reads.
using System;
using System.Collections.Generic;

using AppSettingsElements = Alnotor.Web.Configuration.ConfigurationFile.AppSettingsElements;

namespace Alnotor.Infrastructure
{
	/// <summary>
	/// What the server writes to its message log about each request and response, kept in the appSettings of its
	/// web.config: one key a switch, and one key a filter ("LogFilterInclude1" = "IP:regex").
	/// </summary>
	public class LoggerDebugSettings : ILoggerDebugSettings
	{
		public bool LogRequestHeader { get; set; }
		public bool LogRequestBody { get; set; }
		public bool LogResponseHeader { get; set; }
		public bool LogResponseBody { get; set; }
		public bool LogResponseBodyStream { get; set; }
		public IList<LoggerFilter> FilterInclude { get; set; } = new List<LoggerFilter>();
		public IList<LoggerFilter> FilterExclude { get; set; } = new List<LoggerFilter>();

		public static LoggerDebugSettings LoadFromAppSettings(AppSettingsElements appSettings)
		{
			return new LoggerDebugSettings
			{
				LogRequestHeader = appSettings["LogRequestHeader"] == bool.TrueString,
				LogRequestBody = appSettings["LogRequestBody"] == bool.TrueString,
				LogResponseHeader = appSettings["LogResponseHeader"] == bool.TrueString,
				LogResponseBody = appSettings["LogResponseBody"] == bool.TrueString,
				LogResponseBodyStream = appSettings["LogResponseBodyStream"] == bool.TrueString,
				FilterInclude = LoadFilters(appSettings, "LogFilterInclude"),
				FilterExclude = LoadFilters(appSettings, "LogFilterExclude"),
			};
		}

		public static void SaveToAppSettings(LoggerDebugSettings settings, AppSettingsElements appSettings)
		{
			appSettings["LogRequestHeader"] = settings.LogRequestHeader.ToString();
			appSettings["LogRequestBody"] = settings.LogRequestBody.ToString();
			appSettings["LogResponseHeader"] = settings.LogResponseHeader.ToString();
			appSettings["LogResponseBody"] = settings.LogResponseBody.ToString();
			appSettings["LogResponseBodyStream"] = settings.LogResponseBodyStream.ToString();
			SaveFilters(settings.FilterInclude, appSettings, "LogFilterInclude");
			SaveFilters(settings.FilterExclude, appSettings, "LogFilterExclude");
		}

		static IList<LoggerFilter> LoadFilters(AppSettingsElements appSettings, string key)
		{
			var filters = new List<LoggerFilter>();
			for (int i = 1; !string.IsNullOrEmpty(appSettings[key + i]); i++)
			{
				string[] filter = appSettings[key + i].Split(new[] { ':' }, 2);
				filters.Add(new LoggerFilter { FilterType = (LoggerFilterType)Enum.Parse(typeof(LoggerFilterType), filter[0]), RegEx = filter[1] });
			}
			return filters;
		}

		static void SaveFilters(IList<LoggerFilter> filters, AppSettingsElements appSettings, string key)
		{
			int i = 1;
			foreach (LoggerFilter filter in filters)
				appSettings[key + i++] = filter.FilterType + ":" + filter.RegEx;
			for (; appSettings.ContainsKey(key + i); i++)
				appSettings[key + i] = "";
		}
	}
}
