using System.Collections.Concurrent;
using MelleVia;

namespace Alnotor.Warehouse
{
	/// <summary>The other half of the server's RFID read step (in no part; written from RfidReadAction.cs): its tag queue.</summary>
	public partial class RfidReadAction
	{
		/// <summary>The tags the readers reported, in order; the step takes the next one.</summary>
		private static readonly ConcurrentQueue<RfidTag> tags;
	}
}
