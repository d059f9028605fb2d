using System;
using Android.Runtime;
using Java.Interop;
using Android.App;
using Android.OS;
using Android.Graphics;
using Android.Content;
using Java.Lang;

namespace Rs.Core {
	// Metadata.xml XPath interface reference: path="/api/package[@name='rs.core']/interface[@name='CoreInterface']"
	[global::Android.Runtime.Register ("rs/core/CoreInterface", "", "Rs.Core.ICoreInterfaceInvoker")]
	public interface ICoreInterface : global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable {

		// Metadata.xml XPath method reference: path="/api/package[@name='rs.core']/interface[@name='CoreInterface']/method[@name='CallExtension' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("CallExtension", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "GetCallExtension_Ljava_lang_String_Ljava_lang_String_Handler:Rs.Core.ICoreInterfaceInvoker, Alnotor.Compact.Core.Ixvenor.i6200s")]
		string CallExtension (string name, string @params);

		// Metadata.xml XPath method reference: path="/api/package[@name='rs.core']/interface[@name='CoreInterface']/method[@name='GetExtensions' and count(parameter)=0]"
		[global::Android.Runtime.Register ("GetExtensions", "()Ljava/lang/String;", "GetGetExtensionsHandler:Rs.Core.ICoreInterfaceInvoker, Alnotor.Compact.Core.Ixvenor.i6200s")]
		string GetExtensions ();

		// Metadata.xml XPath method reference: path="/api/package[@name='rs.core']/interface[@name='CoreInterface']/method[@name='IsExtensionsLoaded' and count(parameter)=0]"
		[global::Android.Runtime.Register ("IsExtensionsLoaded", "()Z", "GetIsExtensionsLoadedHandler:Rs.Core.ICoreInterfaceInvoker, Alnotor.Compact.Core.Ixvenor.i6200s")]
		bool IsExtensionsLoaded ();

		// Metadata.xml XPath method reference: path="/api/package[@name='rs.core']/interface[@name='CoreInterface']/method[@name='ReloadExtensions' and count(parameter)=0]"
		[global::Android.Runtime.Register ("ReloadExtensions", "()V", "GetReloadExtensionsHandler:Rs.Core.ICoreInterfaceInvoker, Alnotor.Compact.Core.Ixvenor.i6200s")]
		void ReloadExtensions ();

		// Metadata.xml XPath method reference: path="/api/package[@name='rs.core']/interface[@name='CoreInterface']/method[@name='fireNfc' and count(parameter)=0]"
		[global::Android.Runtime.Register ("fireNfc", "()V", "GetFireNfcHandler:Rs.Core.ICoreInterfaceInvoker, Alnotor.Compact.Core.Ixvenor.i6200s")]
		void FireNfc ();

		// Metadata.xml XPath method reference: path="/api/package[@name='rs.core']/interface[@name='CoreInterface']/method[@name='getDeviceModel' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getDeviceModel", "()Ljava/lang/String;", "GetGetDeviceModelHandler:Rs.Core.ICoreInterfaceInvoker, Alnotor.Compact.Core.Ixvenor.i6200s")]
		string GetDeviceModel ();

		// Metadata.xml XPath method reference: path="/api/package[@name='rs.core']/interface[@name='CoreInterface']/method[@name='showExtensionSettings' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("showExtensionSettings", "(Ljava/lang/String;)V", "GetShowExtensionSettings_Ljava_lang_String_Handler:Rs.Core.ICoreInterfaceInvoker, Alnotor.Compact.Core.Ixvenor.i6200s")]
		void ShowExtensionSettings (string name);

		// Metadata.xml XPath method reference: path="/api/package[@name='rs.core']/interface[@name='CoreInterface']/method[@name='unloadExtension' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("unloadExtension", "(Ljava/lang/String;)V", "GetUnloadExtension_Ljava_lang_String_Handler:Rs.Core.ICoreInterfaceInvoker, Alnotor.Compact.Core.Ixvenor.i6200s")]
		void UnloadExtension (string name);

		// Metadata.xml XPath method reference: path="/api/package[@name='rs.core']/interface[@name='CoreInterface']/method[@name='ReadFile' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("ReadFile", "(Ljava/lang/String;Ljava/lang/String;)[B", "GetReadFile_Ljava_lang_String_Ljava_lang_String_Handler:Rs.Core.ICoreInterfaceInvoker, Alnotor.Compact.Core.Ixvenor.i6200s")]
		byte[] ReadFile (string @extension, string name);

		// Metadata.xml XPath method reference: path="/api/package[@name='rs.core']/interface[@name='CoreInterface']/method[@name='isDeviceAvailable' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("isDeviceAvailable", "(Ljava/lang/String;)Z", "GetIsDeviceAvailable_Ljava_lang_String_Handler:Rs.Core.ICoreInterfaceInvoker, Alnotor.Compact.Core.Ixvenor.i6200s")]
		bool IsDeviceAvailable (string name);

		// Metadata.xml XPath method reference: path="/api/package[@name='rs.core']/interface[@name='CoreInterface']/method[@name='isDeviceEnable' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("isDeviceEnable", "(Ljava/lang/String;)Z", "GetIsDeviceEnable_Ljava_lang_String_Handler:Rs.Core.ICoreInterfaceInvoker, Alnotor.Compact.Core.Ixvenor.i6200s")]
		bool IsDeviceEnable (string name);

		// Metadata.xml XPath method reference: path="/api/package[@name='rs.core']/interface[@name='CoreInterface']/method[@name='setDeviceEnabled' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean']]"
		[global::Android.Runtime.Register ("setDeviceEnabled", "(Ljava/lang/String;Z)V", "GetSetDeviceEnabled_Ljava_lang_String_ZHandler:Rs.Core.ICoreInterfaceInvoker, Alnotor.Compact.Core.Ixvenor.i6200s")]
		void SetDeviceEnabled (string name, bool on);

		// Metadata.xml XPath method reference: path="/api/package[@name='rs.core']/interface[@name='CoreInterface']/method[@name='Subscribe' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("Subscribe", "(Ljava/lang/String;)V", "GetSubscribe_Ljava_lang_String_Handler:Rs.Core.ICoreInterfaceInvoker, Alnotor.Compact.Core.Ixvenor.i6200s")]
		void Subscribe (string receiver);

		// Metadata.xml XPath method reference: path="/api/package[@name='rs.core']/interface[@name='CoreInterface']/method[@name='Unsubscribe' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("Unsubscribe", "(Ljava/lang/String;)V", "GetUnsubscribe_Ljava_lang_String_Handler:Rs.Core.ICoreInterfaceInvoker, Alnotor.Compact.Core.Ixvenor.i6200s")]
		void Unsubscribe (string receiver);

		// Metadata.xml XPath method reference: path="/api/package[@name='rs.core']/interface[@name='CoreInterface']/method[@name='nfcWrite' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("nfcWrite", "(Ljava/lang/String;)V", "GetNfcWrite_Ljava_lang_String_Handler:Rs.Core.ICoreInterfaceInvoker, Alnotor.Compact.Core.Ixvenor.i6200s")]
		void NfcWrite (string map);

		// Metadata.xml XPath method reference: path="/api/package[@name='rs.core']/interface[@name='CoreInterface']/method[@name='nfcWriteMap' and count(parameter)=0]"
		[global::Android.Runtime.Register ("nfcWriteMap", "()Ljava/lang/String;", "GetNfcWriteMapHandler:Rs.Core.ICoreInterfaceInvoker, Alnotor.Compact.Core.Ixvenor.i6200s")]
		string NfcWriteMap ();

		// Metadata.xml XPath method reference: path="/api/package[@name='rs.core']/interface[@name='CoreInterface']/method[@name='nfcWriteDone' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("nfcWriteDone", "(Ljava/lang/String;Ljava/lang/String;)V", "GetNfcWriteDone_Ljava_lang_String_Ljava_lang_String_Handler:Rs.Core.ICoreInterfaceInvoker, Alnotor.Compact.Core.Ixvenor.i6200s")]
		void NfcWriteDone (string id, string message);

		// Metadata.xml XPath method reference: path="/api/package[@name='rs.core']/interface[@name='CoreInterface']/method[@name='availableDevices' and count(parameter)=0]"
		[global::Android.Runtime.Register ("availableDevices", "()Ljava/lang/String;", "GetAvailableDevicesHandler:Rs.Core.ICoreInterfaceInvoker, Alnotor.Compact.Core.Ixvenor.i6200s")]
		string AvailableDevices ();

		// Metadata.xml XPath method reference: path="/api/package[@name='rs.core']/interface[@name='CoreInterface']/method[@name='getResultIntent' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getResultIntent", "(Ljava/lang/String;)V", "GetGetResultIntent_Ljava_lang_String_Handler:Rs.Core.ICoreInterfaceInvoker, Alnotor.Compact.Core.Ixvenor.i6200s")]
		void GetResultIntent (string name);

		// Metadata.xml XPath method reference: path="/api/package[@name='rs.core']/interface[@name='CoreInterface']/method[@name='getDeviceId' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getDeviceId", "()Ljava/lang/String;", "GetGetDeviceIdHandler:Rs.Core.ICoreInterfaceInvoker, Alnotor.Compact.Core.Ixvenor.i6200s")]
		string GetDeviceId ();

		// Metadata.xml XPath method reference: path="/api/package[@name='rs.core']/interface[@name='CoreInterface']/method[@name='getDeviceSerial' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getDeviceSerial", "()Ljava/lang/String;", "GetGetDeviceSerialHandler:Rs.Core.ICoreInterfaceInvoker, Alnotor.Compact.Core.Ixvenor.i6200s")]
		string GetDeviceSerial ();

		// Metadata.xml XPath method reference: path="/api/package[@name='rs.core']/interface[@name='CoreInterface']/method[@name='SetNFCKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("SetNFCKey", "(Ljava/lang/String;)Z", "GetSetNFCKey_Ljava_lang_String_Handler:Rs.Core.ICoreInterfaceInvoker, Alnotor.Compact.Core.Ixvenor.i6200s")]
		bool SetNFCKey (string key);

	}
}
