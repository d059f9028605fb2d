using Alnotor.Parsing;
using Alnotor.Warehouse;

namespace Alnotor.ZalvaVik {
	/// <summary>
	/// Tells a converter what to do with a row it cannot parse.
	/// </summary>
	public enum IncorrectRowBehaviorEnum {
		/// <summary>
		/// Throw an exception
		/// </summary>
		error,

		/// <summary>
		/// Write a warning to console and proceed with this error
		/// </summary>
		warn,

		/// <summary>
		/// Make it silentlly and proceed with document
		/// </summary>
		silent
	}
}
