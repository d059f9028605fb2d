/*
 * Provides Environment.NewLine as a carriage return plus line feed, which Settings.ToString uses
 * between lines.
 */
namespace System
{
	public static class Environment
	{
		public static string NewLine {
			get { return "\r\n"; }
		}
	}
}
