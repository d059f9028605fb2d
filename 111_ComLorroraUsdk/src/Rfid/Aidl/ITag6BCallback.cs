using System;
using Android.Runtime;

namespace Com.Lorrora.Usdk.Rfid.Aidl
{

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.lorrora.usdk.rfid.aidl']/interface[@name='ITag6BCallback']"
	[global::Android.Runtime.Register ("com/lorrora/usdk/rfid/aidl/ITag6BCallback", "", "Com.Lorrora.Usdk.Rfid.Aidl.ITag6BCallbackInvoker")]
	public interface ITag6BCallback : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.rfid.aidl']/interface[@name='ITag6BCallback']/method[@name='onExeCMDStatus' and count(parameter)=2 and parameter[1][@type='byte'] and parameter[2][@type='byte']]"
		[Register ("onExeCMDStatus", "(BB)V", "GetOnExeCMDStatus_BBHandler:Com.Lorrora.Usdk.Rfid.Aidl.ITag6BCallbackInvoker, BelviRia")]
		void OnExeCMDStatus (sbyte p0, sbyte p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.rfid.aidl']/interface[@name='ITag6BCallback']/method[@name='onInventory6BTag' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("onInventory6BTag", "(Ljava/lang/String;)V", "GetOnInventory6BTag_Ljava_lang_String_Handler:Com.Lorrora.Usdk.Rfid.Aidl.ITag6BCallbackInvoker, BelviRia")]
		void OnInventory6BTag (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.rfid.aidl']/interface[@name='ITag6BCallback']/method[@name='onLock6BTag' and count(parameter)=1 and parameter[1][@type='byte']]"
		[Register ("onLock6BTag", "(B)V", "GetOnLock6BTag_BHandler:Com.Lorrora.Usdk.Rfid.Aidl.ITag6BCallbackInvoker, BelviRia")]
		void OnLock6BTag (sbyte p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.rfid.aidl']/interface[@name='ITag6BCallback']/method[@name='onLockQuery6BTag' and count(parameter)=1 and parameter[1][@type='byte']]"
		[Register ("onLockQuery6BTag", "(B)V", "GetOnLockQuery6BTag_BHandler:Com.Lorrora.Usdk.Rfid.Aidl.ITag6BCallbackInvoker, BelviRia")]
		void OnLockQuery6BTag (sbyte p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.rfid.aidl']/interface[@name='ITag6BCallback']/method[@name='onRead6BTag' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("onRead6BTag", "(Ljava/lang/String;)V", "GetOnRead6BTag_Ljava_lang_String_Handler:Com.Lorrora.Usdk.Rfid.Aidl.ITag6BCallbackInvoker, BelviRia")]
		void OnRead6BTag (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.rfid.aidl']/interface[@name='ITag6BCallback']/method[@name='onWrite6BTag' and count(parameter)=1 and parameter[1][@type='byte']]"
		[Register ("onWrite6BTag", "(B)V", "GetOnWrite6BTag_BHandler:Com.Lorrora.Usdk.Rfid.Aidl.ITag6BCallbackInvoker, BelviRia")]
		void OnWrite6BTag (sbyte p0);
	}
}
