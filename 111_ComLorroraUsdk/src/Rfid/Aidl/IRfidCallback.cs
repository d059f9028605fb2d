using System;
using Android.Runtime;

namespace Com.Lorrora.Usdk.Rfid.Aidl
{

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.lorrora.usdk.rfid.aidl']/interface[@name='IRfidCallback']"
	[global::Android.Runtime.Register ("com/lorrora/usdk/rfid/aidl/IRfidCallback", "", "Com.Lorrora.Usdk.Rfid.Aidl.IRfidCallbackInvoker")]
	public interface IRfidCallback : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.rfid.aidl']/interface[@name='IRfidCallback']/method[@name='onInventoryTag' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[Register ("onInventoryTag", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "GetOnInventoryTag_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler:Com.Lorrora.Usdk.Rfid.Aidl.IRfidCallbackInvoker, BelviRia")]
		void OnInventoryTag (string p0, string p1, string p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.rfid.aidl']/interface[@name='IRfidCallback']/method[@name='onInventoryTagEnd' and count(parameter)=0]"
		[Register ("onInventoryTagEnd", "()V", "GetOnInventoryTagEndHandler:Com.Lorrora.Usdk.Rfid.Aidl.IRfidCallbackInvoker, BelviRia")]
		void OnInventoryTagEnd ();
	}
}
