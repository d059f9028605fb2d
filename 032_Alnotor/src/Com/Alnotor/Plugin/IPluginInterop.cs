/*
 * Declares the single remote call of the plugin link: a method name and serialized argument
 * strings go in, and one serialized result string comes out.
 */
using Android.OS;
using Android.Runtime;
using Java.Interop;
using System;

namespace Com.Alnotor.Plugin
{
	/// <summary>
	/// Remote plugin interface
	/// </summary>
	public interface IPluginInterop : Android.OS.IInterface, Android.Runtime.IJavaObject, System.IDisposable, Java.Interop.IJavaPeerable
	{
		string Invoke(string methodName, params string[] @params);
	}
}
