/*
 * Gives the application base a fixed name and version string.
 */
using System;
using Alnotor.Core;

namespace MelleVia.ManagedCOMDriver1C
{
	public class ManagedCOMDriver1CApp : ApplicationBase<ManagedCOMDriver1CApp>
	{
		public override string AppName
		{
			get { return "RFID.ManagedCOMDriver1C"; }
		}

		public override string Version
		{
			get { return "V1.0"; }
		}
	}
}
