/*
 * Tree node for terminals connected by cable. When a Debugger instance exists, it passes the
 * connect and break commands to that instance, and it sends every other command to the base class.
 */
using DevExpress.XtraTreeList;

namespace Alnotor.Warehouse.Design
{
	class PDARapiManager : EnvObjectManager
	{
		public PDARapiManager(EnvironmentHost host) : base(new object(), host)
		{
		}

		public override string GetDisplayText()
		{
			return MultiLang.TR.Translate("BLJdxA-2342", "Connected via cable");
		}

		public override bool ExecuteCommand(Command command)
		{
			if (Debugger.Instance != null)
			{
				if (command == Commands.DebuggerConnect)
				{
					return Debugger.Instance.ClientConnect();
				}
				else if (command == Commands.DebuggerBreak)
				{
					return Debugger.Instance.Break();
				}
			}
			return base.ExecuteCommand(command);
		}
	}
}
