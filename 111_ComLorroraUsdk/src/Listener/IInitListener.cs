using System;
using Android.Runtime;

namespace Com.Lorrora.Usdk.Listener
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.lorrora.usdk.listener']/interface[@name='InitListener']"
	[global::Android.Runtime.Register ("com/lorrora/usdk/listener/InitListener", "", "Com.Lorrora.Usdk.Listener.IInitListenerInvoker")]
	public interface IInitListener : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.listener']/interface[@name='InitListener']/method[@name='onStatus' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("onStatus", "(Z)V", "GetOnStatus_ZHandler:Com.Lorrora.Usdk.Listener.IInitListenerInvoker, BelviRia")]
		void OnStatus (bool p0);
	}
}
