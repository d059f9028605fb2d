using NLog;
using NLog.Config;
using NLog.Targets;
using MultiLang;

namespace Alnotor
{
	/// <summary>
	/// Уровень логирования.
	/// </summary>
	public enum LevelLog
	{
		/// <summary>
		/// Members are ordered from least to most verbose, so comparisons by numeric value follow
		/// verbosity.
		/// </summary>
		[ml_Description("Only Fatal errors", "Only Fatal errors")]
		Fatal,
		[ml_Description("Errors", "Errors")]
		Error,
		[ml_Description("Errors and warnings", "Errors and warnings")]
		ErrorWarning,
		[ml_Description("Errors, warnings and infos", "Errors, warnings and infos")]
		All,
		[ml_Description("Debug (all messages)", "Debug (all messages)")]
		Debug,
		// The level a service's Web.config gives when it names none (141's PrintServiceWebConfig); the print
		// service starts its log at "All".
		Normal = All,
	}

	public enum LoggerFilterType
	{
		[ml_Description("AkdBUA-174", "IP адрес")]
		IP,
		[ml_Description("AkdB2w-175", "Вызываемая функция")]
		FUNCTION
	}
}
