/*
 * Holds one static AppInstance reference that callers set and read.
 */
using Alnotor.Infrastructure;

namespace Alnotor.Warehouse
{
	public class Main
	{
		#region Properties

		public static AppInstance AppInstance { get; set; }
		#endregion Properties
	}
}
