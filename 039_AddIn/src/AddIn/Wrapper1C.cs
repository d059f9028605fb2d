/*
 * Plugs an RfidDriver1CImpl into AlnotorInterop as its interop object and leaves the lifecycle
 * hooks empty.
 */
using MelleVia.ManagedCOMDriver1C;
using Alnotor.Core;


namespace AddIn
{
	public class Wrapper1C : AlnotorInterop
	{
		static Wrapper1C()
		{
			// Runs before first use of the type, so logging targets this file.
			Log.FileName = "AddIn.Wrapper1C.log";
		}

		protected override object CreateInteropObject()
		{
			return new RfidDriver1CImpl();
		}
		protected override void DisposeImpl()
		{
		}
		protected override void DoneImpl()
		{
		}
		protected override void InitImpl()
		{
		}
	}
}
