/*
 * Lets C# code read and write the static String fields of the Java class com/garveza/ParamNames as
 * static properties, each backed by one JNI field access. All properties share the one static
 * _members table. A get resolves its field by name and String signature and copies the Java string
 * into a new managed string. A set builds a Java string, stores it in the field and then releases
 * its own JNI local reference. The members near the end hand that same table to the
 * Java.Lang.Object base so inherited calls and type checks resolve against this Java class. The
 * public constructor creates a fresh Java instance; the protected one only wraps an existing
 * handle.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Garveza {
	/// <summary>
	/// This is the managed view of the Java class com/garveza/ParamNames.
	/// DoNotGenerateAcw=true means no Java wrapper is generated for it, so the Java class must
	/// already be packaged with the app. Every property is a static Java String field that is read
	/// or written through JNI on each access. Nothing is cached on the managed side, so a value
	/// written from Java code is seen by the next get.
	/// </summary>
	[global::Android.Runtime.Register ("com/garveza/ParamNames", DoNotGenerateAcw=true)]
	public class ParamNames : global::Java.Lang.Object {
		/// <summary>
		/// Wraps the Java static field Communication_Gpioctrants. The name appears three times: in
		/// the Register attribute and in both __id constants. JNI lookups are case-sensitive, so
		/// all three copies must match the Java declaration exactly.
		/// </summary>
		[global::Android.Runtime.Register ("Communication_Gpioctrants")]
		public static string CommunicationGpioctrants {
			// Each get makes one JNI field read plus one string copy. Code that reads the value
			// repeatedly pays that cost every time, so keep the result in a local when it is
			// reused.
			get {
				// The __id packs the field name and its JNI type signature, split at the dot.
				// "Ljava/lang/String;" is the JNI signature of java.lang.String, so the lookup
				// fails if the Java field has any other type.
				const string __id = "Communication_Gpioctrants.Ljava/lang/String;";
				// GetObjectValue returns a JNI local reference to whatever object the field holds
				// at this moment; the getter does not inspect or check it.
				var __v = _members.StaticFields.GetObjectValue (__id);
				// TransferLocalRef hands the local reference to GetString, which copies the
				// characters into a managed string and releases the reference. That is why the
				// getter needs no finally block, unlike the setter.
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			// Because the field is static, a set replaces the value for every Java and managed
			// reader in the process, not just for one object.
			set {
				const string __id = "Communication_Gpioctrants.Ljava/lang/String;";
				// NewString copies the managed string into a new Java String and returns a local
				// reference that belongs to this setter until the finally block releases it.
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				// The try/finally releases the local reference even if SetValue throws, for
				// example when the field name or signature in __id does not resolve.
				try {
					// SetValue stores the reference in the static field. From then on the field
					// itself keeps the Java string reachable, independent of the local reference.
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					// Local references pile up in a limited per-thread table until native code
					// returns to Java. Without this delete, many sets in a loop could exhaust that
					// table. Deleting it does not affect the value already stored in the field.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds Communication_Hardware. The property name is the Java field name with underscores
		/// removed: Communication_Hardware becomes CommunicationHardware. Only the strings, never
		/// the C# name, decide which field is touched.
		/// </summary>
		[global::Android.Runtime.Register ("Communication_Hardware")]
		public static string CommunicationHardware {
			get {
				const string __id = "Communication_Hardware.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Communication_Hardware.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// The Java name Communication_isGpioCtrant keeps its lower-case "is", while the property
		/// capitalises it to IsGpioCtrant. Both __id strings must keep the Java spelling, or the
		/// lookup will not find the field.
		/// </summary>
		[global::Android.Runtime.Register ("Communication_isGpioCtrant")]
		public static string CommunicationIsGpioCtrant {
			get {
				const string __id = "Communication_isGpioCtrant.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Communication_isGpioCtrant.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// In Communication_mode the lower-case "mode" must stay lower-case in both __id strings.
		/// Writing "Communication_Mode" would name a field JNI cannot find, and this would only
		/// fail at run time.
		/// </summary>
		[global::Android.Runtime.Register ("Communication_mode")]
		public static string CommunicationMode {
			get {
				const string __id = "Communication_mode.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Communication_mode.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Communication_module is a different field from Communication_mode even though the names
		/// share a prefix. Each property's __id selects exactly one field.
		/// </summary>
		[global::Android.Runtime.Register ("Communication_module")]
		public static string CommunicationModule {
			get {
				const string __id = "Communication_module.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Communication_module.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Communication_update travels as a plain string in both directions. The wrapper neither
		/// validates nor converts it, so any format rules belong to the code that fills or reads
		/// the field.
		/// </summary>
		[global::Android.Runtime.Register ("Communication_update")]
		public static string CommunicationUpdate {
			get {
				const string __id = "Communication_update.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Communication_update.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds InitMode_APP_SIGN. The property InitModeAPPSIGN is formed by dropping both
		/// underscores and keeping the upper-case letters unchanged.
		/// </summary>
		[global::Android.Runtime.Register ("InitMode_APP_SIGN")]
		public static string InitModeAPPSIGN {
			get {
				const string __id = "InitMode_APP_SIGN.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "InitMode_APP_SIGN.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// No value is held on the managed side. Two gets of InitMode_BLUE_NAME in a row can return
		/// different strings if Java code or another thread sets the field in between.
		/// </summary>
		[global::Android.Runtime.Register ("InitMode_BLUE_NAME")]
		public static string InitModeBLUENAME {
			get {
				const string __id = "InitMode_BLUE_NAME.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "InitMode_BLUE_NAME.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Whatever InitMode_FREQUENCY carries, the signature in __id types it as String. Callers
		/// that need a number must parse the returned text themselves.
		/// </summary>
		[global::Android.Runtime.Register ("InitMode_FREQUENCY")]
		public static string InitModeFREQUENCY {
			get {
				const string __id = "InitMode_FREQUENCY.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "InitMode_FREQUENCY.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Renaming the property InitModeHIGHRSSI does not affect JNI binding. Renaming the Java
		/// field requires editing the attribute and both __id strings together.
		/// </summary>
		[global::Android.Runtime.Register ("InitMode_HIGH_RSSI")]
		public static string InitModeHIGHRSSI {
			get {
				const string __id = "InitMode_HIGH_RSSI.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "InitMode_HIGH_RSSI.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// InitMode_POWER is a separate static field from the Reader_Radio power fields further
		/// down. This setter writes only InitMode_POWER.
		/// </summary>
		[global::Android.Runtime.Register ("InitMode_POWER")]
		public static string InitModePOWER {
			get {
				const string __id = "InitMode_POWER.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "InitMode_POWER.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// InitMode_Q_VALUE, Reader_Gen2_Q and Reader_Perma_Gen2_Q are three distinct static
		/// fields. A value set through one of these properties is not visible through the others.
		/// </summary>
		[global::Android.Runtime.Register ("InitMode_Q_VALUE")]
		public static string InitModeQVALUE {
			get {
				const string __id = "InitMode_Q_VALUE.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "InitMode_Q_VALUE.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// The property is static, so no ParamNames instance is needed. _members is initialised
		/// before this accessor first uses it, so the first access may also pay that setup cost.
		/// </summary>
		[global::Android.Runtime.Register ("InitMode_READ_ADDRESS")]
		public static string InitModeREADADDRESS {
			get {
				const string __id = "InitMode_READ_ADDRESS.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "InitMode_READ_ADDRESS.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// A string read back after a set of InitMode_READ_BANK is a new managed copy. It is equal
		/// by value to the string passed in, but not the same object.
		/// </summary>
		[global::Android.Runtime.Register ("InitMode_READ_BANK")]
		public static string InitModeREADBANK {
			get {
				const string __id = "InitMode_READ_BANK.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "InitMode_READ_BANK.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds InitMode_READ_LENGTH. A misspelt field name or wrong signature in __id is not
		/// caught by the compiler; it surfaces as an exception when the accessor first runs.
		/// </summary>
		[global::Android.Runtime.Register ("InitMode_READ_LENGTH")]
		public static string InitModeREADLENGTH {
			get {
				const string __id = "InitMode_READ_LENGTH.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "InitMode_READ_LENGTH.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// InitMode_READ_MODE follows the same get and set pattern as every other property here.
		/// The attribute and the two __id strings are the only places that name the Java field.
		/// </summary>
		[global::Android.Runtime.Register ("InitMode_READ_MODE")]
		public static string InitModeREADMODE {
			get {
				const string __id = "InitMode_READ_MODE.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "InitMode_READ_MODE.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// InitMode_READ_PASSWORD crosses JNI as an ordinary Java String in both directions. The
		/// wrapper applies no special handling to it compared with the other fields.
		/// </summary>
		[global::Android.Runtime.Register ("InitMode_READ_PASSWORD")]
		public static string InitModeREADPASSWORD {
			get {
				const string __id = "InitMode_READ_PASSWORD.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "InitMode_READ_PASSWORD.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// InitMode_REGION is a separate field from Reader_Region_Id and Reader_Perma_Region_Id.
		/// Setting this one leaves those two unchanged.
		/// </summary>
		[global::Android.Runtime.Register ("InitMode_REGION")]
		public static string InitModeREGION {
			get {
				const string __id = "InitMode_REGION.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "InitMode_REGION.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// InitMode_RFU is matched exactly by JNI and is not a prefix match, so it never reads or
		/// writes InitMode_RFU2.
		/// </summary>
		[global::Android.Runtime.Register ("InitMode_RFU")]
		public static string InitModeRFU {
			get {
				const string __id = "InitMode_RFU.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "InitMode_RFU.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds InitMode_RFU2. The digit stays attached in the property name InitModeRFU2, so its
		/// counterpart InitModeRFU differs from it only by that final character.
		/// </summary>
		[global::Android.Runtime.Register ("InitMode_RFU2")]
		public static string InitModeRFU2 {
			get {
				const string __id = "InitMode_RFU2.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "InitMode_RFU2.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds InitMode_SELECT_ADDRESS as InitModeSELECTADDRESS. As with all these fields, the
		/// get result is whatever string Java last stored there.
		/// </summary>
		[global::Android.Runtime.Register ("InitMode_SELECT_ADDRESS")]
		public static string InitModeSELECTADDRESS {
			get {
				const string __id = "InitMode_SELECT_ADDRESS.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "InitMode_SELECT_ADDRESS.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// InitMode_SELECT_FILTER_DATA loses its two inner underscores in the property name
		/// InitModeSELECTFILTERDATA. The Java spelling with underscores must stay in __id.
		/// </summary>
		[global::Android.Runtime.Register ("InitMode_SELECT_FILTER_DATA")]
		public static string InitModeSELECTFILTERDATA {
			get {
				const string __id = "InitMode_SELECT_FILTER_DATA.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "InitMode_SELECT_FILTER_DATA.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// InitMode_SELECT_LENGTH is read and written as text. Any numeric meaning must be parsed
		/// by the caller, because the wrapper returns exactly the characters stored.
		/// </summary>
		[global::Android.Runtime.Register ("InitMode_SELECT_LENGTH")]
		public static string InitModeSELECTLENGTH {
			get {
				const string __id = "InitMode_SELECT_LENGTH.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "InitMode_SELECT_LENGTH.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds InitMode_SELECT_OPTION. Getter and setter each declare their own __id constant, so
		/// a rename must change both, plus the Register attribute.
		/// </summary>
		[global::Android.Runtime.Register ("InitMode_SELECT_OPTION")]
		public static string InitModeSELECTOPTION {
			get {
				const string __id = "InitMode_SELECT_OPTION.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "InitMode_SELECT_OPTION.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// InitMode_SENDTIME has no underscore between its words in Java, so the property
		/// InitModeSENDTIME keeps the same run of capitals.
		/// </summary>
		[global::Android.Runtime.Register ("InitMode_SENDTIME")]
		public static string InitModeSENDTIME {
			get {
				const string __id = "InitMode_SENDTIME.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "InitMode_SENDTIME.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// InitMode_SESSION is independent of Reader_Gen2_Session and Reader_Perma_Gen2_Session.
		/// Each of the three properties touches only its own static field.
		/// </summary>
		[global::Android.Runtime.Register ("InitMode_SESSION")]
		public static string InitModeSESSION {
			get {
				const string __id = "InitMode_SESSION.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "InitMode_SESSION.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// InitMode_TARGET is independent of Reader_Gen2_Target and Reader_Perma_Gen2_Target. A set
		/// through this property writes only InitMode_TARGET.
		/// </summary>
		[global::Android.Runtime.Register ("InitMode_TARGET")]
		public static string InitModeTARGET {
			get {
				const string __id = "InitMode_TARGET.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "InitMode_TARGET.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// InitMode_TIMEOUT is a separate field from Reader_CommandTimeout and
		/// Reader_TransportTimeout. Its value is returned as the raw stored string.
		/// </summary>
		[global::Android.Runtime.Register ("InitMode_TIMEOUT")]
		public static string InitModeTIMEOUT {
			get {
				const string __id = "InitMode_TIMEOUT.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "InitMode_TIMEOUT.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds InitMode_WORK_MODE, surfaced as InitModeWORKMODE. It is not linked to
		/// Reader_Perma_WorkProfile, which is its own field.
		/// </summary>
		[global::Android.Runtime.Register ("InitMode_WORK_MODE")]
		public static string InitModeWORKMODE {
			get {
				const string __id = "InitMode_WORK_MODE.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "InitMode_WORK_MODE.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds InitMode_XBCUSTOM. The exact upper-case spelling must be kept in __id, since JNI
		/// field names are case-sensitive.
		/// </summary>
		[global::Android.Runtime.Register ("InitMode_XBCUSTOM")]
		public static string InitModeXBCUSTOM {
			get {
				const string __id = "InitMode_XBCUSTOM.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "InitMode_XBCUSTOM.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds Reader_Antenna_CheckPort. It is distinct from Reader_Perma_Antenna_CheckPort;
		/// setting one does not change the other.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Antenna_CheckPort")]
		public static string ReaderAntennaCheckPort {
			get {
				const string __id = "Reader_Antenna_CheckPort.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Antenna_CheckPort.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// The Java name Reader_Antenna_ConnectedPortList ends in List, but the field is typed as a
		/// single String. Any separator format inside it is decided by whoever sets it.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Antenna_ConnectedPortList")]
		public static string ReaderAntennaConnectedPortList {
			get {
				const string __id = "Reader_Antenna_ConnectedPortList.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Antenna_ConnectedPortList.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Reader_Antenna_PortList is one String field, not an array. The getter returns the whole
		/// stored text without splitting it.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Antenna_PortList")]
		public static string ReaderAntennaPortList {
			get {
				const string __id = "Reader_Antenna_PortList.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Antenna_PortList.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Reader_BaudRate is exchanged as text like every field here. A caller that needs an
		/// integer must parse the result and handle text that does not parse.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_BaudRate")]
		public static string ReaderBaudRate {
			get {
				const string __id = "Reader_BaudRate.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_BaudRate.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Reader_CommandTimeout is returned exactly as stored. The wrapper adds no unit or range
		/// check, so any limits are enforced elsewhere.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_CommandTimeout")]
		public static string ReaderCommandTimeout {
			get {
				const string __id = "Reader_CommandTimeout.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_CommandTimeout.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds Reader_Flash as ReaderFlash; the single underscore is the only difference between
		/// the two names.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Flash")]
		public static string ReaderFlash {
			get {
				const string __id = "Reader_Flash.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Flash.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Reader_Gen2_AccessPassword moves through NewString and GetString like the other fields.
		/// No extra copying or clearing is done for it here.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Gen2_AccessPassword")]
		public static string ReaderGen2AccessPassword {
			get {
				const string __id = "Reader_Gen2_AccessPassword.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Gen2_AccessPassword.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds Reader_Gen2_BLF. It is a separate field from Reader_ISO18000_6B_BLF, which shares
		/// the BLF suffix.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Gen2_BLF")]
		public static string ReaderGen2BLF {
			get {
				const string __id = "Reader_Gen2_BLF.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Gen2_BLF.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds Reader_Gen2_Q. The property ReaderGen2Q keeps the digit between Gen and the final
		/// letter exactly as in the Java name.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Gen2_Q")]
		public static string ReaderGen2Q {
			get {
				const string __id = "Reader_Gen2_Q.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Gen2_Q.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Reader_Gen2_Session is distinct from Reader_Perma_Gen2_Session. Reading one never
		/// returns the value stored in the other.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Gen2_Session")]
		public static string ReaderGen2Session {
			get {
				const string __id = "Reader_Gen2_Session.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Gen2_Session.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds Reader_Gen2_TagEncoding; the mixed-case TagEncoding part must be kept as written
		/// in both __id strings.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Gen2_TagEncoding")]
		public static string ReaderGen2TagEncoding {
			get {
				const string __id = "Reader_Gen2_TagEncoding.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Gen2_TagEncoding.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Reader_Gen2_Target is its own field. A set here stores the string only in
		/// Reader_Gen2_Target.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Gen2_Target")]
		public static string ReaderGen2Target {
			get {
				const string __id = "Reader_Gen2_Target.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Gen2_Target.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds Reader_Gen2_Tari; the lower-case "ari" must match the Java field exactly.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Gen2_Tari")]
		public static string ReaderGen2Tari {
			get {
				const string __id = "Reader_Gen2_Tari.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Gen2_Tari.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds Reader_Gen2_WriteMode. The value is opaque text to this wrapper, returned and
		/// stored without conversion.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Gen2_WriteMode")]
		public static string ReaderGen2WriteMode {
			get {
				const string __id = "Reader_Gen2_WriteMode.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Gen2_WriteMode.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Reader_Gpio_InputList is a single String field despite the List suffix. Its internal
		/// layout is whatever the writer put there.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Gpio_InputList")]
		public static string ReaderGpioInputList {
			get {
				const string __id = "Reader_Gpio_InputList.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Gpio_InputList.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Reader_Gpio_OutputList is separate from Reader_Gpio_InputList. Each is read and written
		/// only through its own property.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Gpio_OutputList")]
		public static string ReaderGpioOutputList {
			get {
				const string __id = "Reader_Gpio_OutputList.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Gpio_OutputList.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds Reader_Ipinfo. Only the first letter of "info" segment differs in case from
		/// typical naming, and JNI requires the exact "Ipinfo" spelling.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Ipinfo")]
		public static string ReaderIpinfo {
			get {
				const string __id = "Reader_Ipinfo.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Ipinfo.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Removing underscores from Reader_ISO18000_6B_BLF joins the digits, so the property reads
		/// ReaderISO180006BBLF. The original boundaries survive only in the __id strings.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_ISO18000_6B_BLF")]
		public static string ReaderISO180006BBLF {
			get {
				const string __id = "Reader_ISO18000_6B_BLF.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_ISO18000_6B_BLF.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Reader_Perma_Antenna_CheckPort is independent of Reader_Antenna_CheckPort. A set on this
		/// property leaves the non-Perma field as it was.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Perma_Antenna_CheckPort")]
		public static string ReaderPermaAntennaCheckPort {
			get {
				const string __id = "Reader_Perma_Antenna_CheckPort.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Perma_Antenna_CheckPort.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds Reader_Perma_Gen2_Millerm. The lower-case "m" at the end is part of the Java name
		/// and must stay so in __id.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Perma_Gen2_Millerm")]
		public static string ReaderPermaGen2Millerm {
			get {
				const string __id = "Reader_Perma_Gen2_Millerm.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Perma_Gen2_Millerm.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Reader_Perma_Gen2_Q is distinct from Reader_Gen2_Q and InitMode_Q_VALUE. Each of these
		/// properties names exactly one field.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Perma_Gen2_Q")]
		public static string ReaderPermaGen2Q {
			get {
				const string __id = "Reader_Perma_Gen2_Q.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Perma_Gen2_Q.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds Reader_Perma_Gen2_Session. As with every property here, the get copies the current
		/// Java value into a new managed string.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Perma_Gen2_Session")]
		public static string ReaderPermaGen2Session {
			get {
				const string __id = "Reader_Perma_Gen2_Session.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Perma_Gen2_Session.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds Reader_Perma_Gen2_Target. Its __id differs from that of Reader_Gen2_Target only by
		/// the Perma segment.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Perma_Gen2_Target")]
		public static string ReaderPermaGen2Target {
			get {
				const string __id = "Reader_Perma_Gen2_Target.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Perma_Gen2_Target.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Reader_Perma_Radio_PortPowerList is a single String field. It is separate from
		/// Reader_Radio_PortPowerList, so the two can hold different text.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Perma_Radio_PortPowerList")]
		public static string ReaderPermaRadioPortPowerList {
			get {
				const string __id = "Reader_Perma_Radio_PortPowerList.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Perma_Radio_PortPowerList.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds Reader_Perma_Region_HopTable. It is independent of Reader_Region_HopTable, which
		/// has no Perma segment.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Perma_Region_HopTable")]
		public static string ReaderPermaRegionHopTable {
			get {
				const string __id = "Reader_Perma_Region_HopTable.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Perma_Region_HopTable.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Reader_Perma_Region_HopTime has no counterpart without Perma among these properties. It
		/// is read and written like the rest.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Perma_Region_HopTime")]
		public static string ReaderPermaRegionHopTime {
			get {
				const string __id = "Reader_Perma_Region_HopTime.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Perma_Region_HopTime.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Reader_Perma_Region_Id and Reader_Region_Id are two fields. Changing one through its
		/// setter does not update the other.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Perma_Region_Id")]
		public static string ReaderPermaRegionId {
			get {
				const string __id = "Reader_Perma_Region_Id.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Perma_Region_Id.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// The Java name Reader_Perma_reset has a lower-case "reset", while the property
		/// capitalises it as ReaderPermaReset. The lower-case form must be kept in __id.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Perma_reset")]
		public static string ReaderPermaReset {
			get {
				const string __id = "Reader_Perma_reset.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Perma_reset.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds Reader_Perma_WorkProfile. Like every field here, it is typed as String by the
		/// signature after the dot in __id.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Perma_WorkProfile")]
		public static string ReaderPermaWorkProfile {
			get {
				const string __id = "Reader_Perma_WorkProfile.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Perma_WorkProfile.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds Reader_PowerMode. The wrapper offers get and set for this field just as for all
		/// the others, with no read-only variant.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_PowerMode")]
		public static string ReaderPowerMode {
			get {
				const string __id = "Reader_PowerMode.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_PowerMode.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Reader_Radio_EnablePowerSave holds text even though the name reads like a switch. Any
		/// true or false form must be agreed on by the code that writes and reads it.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Radio_EnablePowerSave")]
		public static string ReaderRadioEnablePowerSave {
			get {
				const string __id = "Reader_Radio_EnablePowerSave.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Radio_EnablePowerSave.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Reader_Radio_PortPowerList is one String and separate from the read and write variants
		/// below. A set here changes only this field.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Radio_PortPowerList")]
		public static string ReaderRadioPortPowerList {
			get {
				const string __id = "Reader_Radio_PortPowerList.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Radio_PortPowerList.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds Reader_Radio_PortReadPowerList. It is distinct from
		/// Reader_Radio_PortWritePowerList despite the near-identical names.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Radio_PortReadPowerList")]
		public static string ReaderRadioPortReadPowerList {
			get {
				const string __id = "Reader_Radio_PortReadPowerList.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Radio_PortReadPowerList.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds Reader_Radio_PortWritePowerList. The only difference from the previous __id is
		/// "Write" in place of "Read", so edits must keep them apart.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Radio_PortWritePowerList")]
		public static string ReaderRadioPortWritePowerList {
			get {
				const string __id = "Reader_Radio_PortWritePowerList.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Radio_PortWritePowerList.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Reader_Radio_PowerMax is returned as stored text. The wrapper does not compare it with
		/// Reader_Radio_PowerMin or with any value that is set.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Radio_PowerMax")]
		public static string ReaderRadioPowerMax {
			get {
				const string __id = "Reader_Radio_PowerMax.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Radio_PowerMax.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Reader_Radio_PowerMin is a separate field; no ordering between it and
		/// Reader_Radio_PowerMax is enforced here.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Radio_PowerMin")]
		public static string ReaderRadioPowerMin {
			get {
				const string __id = "Reader_Radio_PowerMin.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Radio_PowerMin.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// In Reader_Radio_Power_On the underscore before "On" disappears in the property
		/// ReaderRadioPowerOn. The underscore must stay in __id.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Radio_Power_On")]
		public static string ReaderRadioPowerOn {
			get {
				const string __id = "Reader_Radio_Power_On.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Radio_Power_On.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds Reader_Radio_ReadPower. It is independent of Reader_Radio_PortReadPowerList even
		/// though both names contain ReadPower.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Radio_ReadPower")]
		public static string ReaderRadioReadPower {
			get {
				const string __id = "Reader_Radio_ReadPower.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Radio_ReadPower.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds Reader_Radio_Temperature. Each get fetches the current field value afresh rather
		/// than a value remembered from an earlier call.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Radio_Temperature")]
		public static string ReaderRadioTemperature {
			get {
				const string __id = "Reader_Radio_Temperature.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Radio_Temperature.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds Reader_Radio_WritePower. It is separate from Reader_Radio_ReadPower and from the
		/// per-port write list.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Radio_WritePower")]
		public static string ReaderRadioWritePower {
			get {
				const string __id = "Reader_Radio_WritePower.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Radio_WritePower.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds Reader_Read_Filter. The value passes through unchanged, and no parsing of a filter
		/// expression happens in this wrapper.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Read_Filter")]
		public static string ReaderReadFilter {
			get {
				const string __id = "Reader_Read_Filter.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Read_Filter.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds Reader_Read_Plan. The property stays a string, so any structure the Java side
		/// expects must already be encoded in the text.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Read_Plan")]
		public static string ReaderReadPlan {
			get {
				const string __id = "Reader_Read_Plan.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Read_Plan.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Reader_Region_HopTable is separate from Reader_Perma_Region_HopTable. This accessor pair
		/// touches only the non-Perma field.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Region_HopTable")]
		public static string ReaderRegionHopTable {
			get {
				const string __id = "Reader_Region_HopTable.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Region_HopTable.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds Reader_Region_Id. It does not read InitMode_REGION or Reader_Perma_Region_Id.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Region_Id")]
		public static string ReaderRegionId {
			get {
				const string __id = "Reader_Region_Id.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Region_Id.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds Reader_Region_Lbt_Enable, surfaced as ReaderRegionLbtEnable. The mixed-case "Lbt"
		/// must match the Java field in __id.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Region_Lbt_Enable")]
		public static string ReaderRegionLbtEnable {
			get {
				const string __id = "Reader_Region_Lbt_Enable.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Region_Lbt_Enable.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Reader_Region_SupportedRegions is one String field. Any list inside it is kept as text
		/// and not split by this wrapper.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Region_SupportedRegions")]
		public static string ReaderRegionSupportedRegions {
			get {
				const string __id = "Reader_Region_SupportedRegions.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Region_SupportedRegions.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds Reader_Tagop_Antenna. The lower-case "op" in Tagop must be preserved in both __id
		/// strings.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Tagop_Antenna")]
		public static string ReaderTagopAntenna {
			get {
				const string __id = "Reader_Tagop_Antenna.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Tagop_Antenna.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds Reader_Tagop_Protocol. It is distinct from Reader_Version_SupportedProtocols,
		/// which is its own field.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Tagop_Protocol")]
		public static string ReaderTagopProtocol {
			get {
				const string __id = "Reader_Tagop_Protocol.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Tagop_Protocol.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Reader_TagReadData_RecordHighestRssi is the longest Java name here. The property drops
		/// its two inner underscores but keeps every letter and its case.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_TagReadData_RecordHighestRssi")]
		public static string ReaderTagReadDataRecordHighestRssi {
			get {
				const string __id = "Reader_TagReadData_RecordHighestRssi.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_TagReadData_RecordHighestRssi.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds Reader_TagReadData_UniqueByAntenna. It is separate from
		/// Reader_TagReadData_UniqueByData; each setter writes only its own field.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_TagReadData_UniqueByAntenna")]
		public static string ReaderTagReadDataUniqueByAntenna {
			get {
				const string __id = "Reader_TagReadData_UniqueByAntenna.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_TagReadData_UniqueByAntenna.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds Reader_TagReadData_UniqueByData. Its __id differs from the previous one only in
		/// the last word, so care is needed when editing either.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_TagReadData_UniqueByData")]
		public static string ReaderTagReadDataUniqueByData {
			get {
				const string __id = "Reader_TagReadData_UniqueByData.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_TagReadData_UniqueByData.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Reader_TransportTimeout is independent of Reader_CommandTimeout and InitMode_TIMEOUT.
		/// The value is returned exactly as stored.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_TransportTimeout")]
		public static string ReaderTransportTimeout {
			get {
				const string __id = "Reader_TransportTimeout.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_TransportTimeout.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds Reader_Version_Hardware. It is distinct from Communication_Hardware, which has its
		/// own __id and property.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Version_Hardware")]
		public static string ReaderVersionHardware {
			get {
				const string __id = "Reader_Version_Hardware.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Version_Hardware.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds Reader_Version_Model. As with every property, a set is offered here even though no
		/// other code in this class writes the field.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Version_Model")]
		public static string ReaderVersionModel {
			get {
				const string __id = "Reader_Version_Model.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Version_Model.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds Reader_Version_Serial. The get returns a fresh managed copy of the Java string on
		/// each call.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Version_Serial")]
		public static string ReaderVersionSerial {
			get {
				const string __id = "Reader_Version_Serial.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Version_Serial.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Binds Reader_Version_Software. Its value reaches C# only through this accessor pair and
		/// the shared _members table.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Version_Software")]
		public static string ReaderVersionSoftware {
			get {
				const string __id = "Reader_Version_Software.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Version_Software.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Reader_Version_SupportedProtocols is the last field property. Its getter and setter
		/// follow the same sequence as the first, so a change to that pattern must be made in every
		/// property.
		/// </summary>
		[global::Android.Runtime.Register ("Reader_Version_SupportedProtocols")]
		public static string ReaderVersionSupportedProtocols {
			get {
				const string __id = "Reader_Version_SupportedProtocols.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "Reader_Version_SupportedProtocols.Ljava/lang/String;";
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Returns the raw JNI class handle held by the peer type in _members. The handle stays
		/// owned by _members, so code using it must not delete it. It is internal and visible only
		/// within this assembly.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// This gives the base class this type's member table, so inherited JNI calls resolve
			// against com/garveza/ParamNames instead of java/lang/Object. The attributes hide
			// it from the debugger and from editor completion.
			get { return _members; }
		}

		/// <summary>
		/// Returns the same class handle as class_ref. The Java.Lang.Object base uses this together
		/// with ThresholdType when it makes JNI calls for this class, so both must describe
		/// com/garveza/ParamNames.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// This is the managed type that corresponds to com/garveza/ParamNames. The base
			// class compares an instance's runtime type against it to tell ParamNames from a
			// managed subclass.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this constructor to put a managed peer around a Java object that
		/// already exists. It creates no Java object, and transfer tells the base how to treat the
		/// incoming reference.
		/// </summary>
		protected ParamNames (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Built once during type initialisation and shared by every property, constructor and
		/// override above. The string must be the exact slash-separated JNI class name, and the
		/// Type argument ties lookups back to this managed class.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/garveza/ParamNames", typeof (ParamNames));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='ParamNames']/constructor[@name='ParamNames' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe ParamNames () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor received IntPtr.Zero, so Handle is normally still zero here. If
			// it is already non-zero, a peer was bound during base construction, and creating a
			// second Java object would orphan one of them.
			if (Handle != IntPtr.Zero)
				return;

			{
				// Starts creating a Java object with the no-argument constructor "()V". Passing
				// this.GetType() instead of typeof(ParamNames) lets a managed subclass be created
				// as its own Java type. The null is the empty argument list, and the API's
				// argument pointer is why the constructor is marked unsafe.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				// Binds this peer to the new object, with TransferLocalRef letting the base take
				// over the local reference so it is not deleted separately. This has to happen
				// before FinishCreateInstance so that the peer already has its handle when
				// construction completes.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes construction with the same "()V" signature and no arguments. Start,
				// SetHandle and Finish must stay in this order.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			}
		}

	}
}
