/*
 * Gives each server change a new GUID string as its read-only Uid.
 */
using System;

namespace Alnotor.Warehouse
{
	public abstract class ServerChange : Change
	{
		public ServerChange()
		{
			uid = Guid.NewGuid().ToString();
		}

		private string uid = "";
		public string Uid
		{
			get { return uid; }
		}

	}

}
