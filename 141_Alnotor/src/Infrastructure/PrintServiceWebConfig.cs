/*
 * Reads and writes the logLevel application setting of a print service Web.config, adding to the
 * identity settings and Save inherited from ServiceWebConfigBase.
 */
using System.IO;

namespace Alnotor.Infrastructure
{
	public class PrintServiceWebConfig : ServiceWebConfigBase
	{
		public PrintServiceWebConfig(string filename): base(filename)
		{
		}

		/// <summary>
		/// The configuration path is folderPath combined with Web.config.
		/// </summary>
		public static PrintServiceWebConfig CreateByFolder(string folderPath)
		{
			return new PrintServiceWebConfig(Path.Combine(folderPath, SERVICE_WEB_CONFIG_FILE_NAME));
		}

		/// <summary>
		/// A missing or unparsable value reads as LevelLog.Normal. Setting stores the enum name,
		/// which reaches disk only after Save.
		/// </summary>
		public LevelLog LogLevel
		{
			get
			{
				if (!_configFile.AppSettings.ContainsKey("logLevel"))
					return LevelLog.Normal;
				LevelLog res;
				if (LevelLogHelper.TryParseLevelLog(_configFile.AppSettings["logLevel"], out res)) 
					return res;
				return LevelLog.Normal;
			}
			set
			{
				_configFile.AppSettings["logLevel"] = value.ToString();
			}
		}
	}
}
