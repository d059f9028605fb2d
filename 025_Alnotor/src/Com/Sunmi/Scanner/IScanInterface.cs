/*
 * Declares a binder interface with two parameterless calls, Scan and Stop, neither of which
 * returns a value.
 */
using Android.OS;
using Android.Runtime;
using Java.Interop;

namespace Com.Sunmi.Scanner 
{
	public interface IScanInterface : IInterface
	{
		void Scan();
		void Stop();
	}
}
