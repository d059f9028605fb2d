
/*
 * A Channel whose server object is the debug service given at construction, whatever URL is
 * requested.
 */
namespace Alnotor.Warehouse.Design
{
	class DebugChannel : Channel
	{
		object debugService;
		public DebugChannel(object debugService, string name, int port)
			: base(name, port)
		{
			this.debugService = debugService;
		}

		public override object GetServerObject(string requestUrl)
		{
			return debugService;
		}
	}
}
