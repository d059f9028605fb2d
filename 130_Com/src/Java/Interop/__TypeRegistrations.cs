/*
 * Tells the Android runtime how to turn Java class names from six packages into managed types.
 * RegisterPackages passes the package names and a matching array of lookup functions, paired by
 * position. When the runtime asks a package's function about a class, the function builds that
 * package's mapping table on first use. Lookup then finds the managed type name for the Java name
 * and resolves it with Type.GetType. Each table entry joins a Java name and a managed name with a
 * colon; nested Java classes use $ and nested managed types use /.
 */
using System;
using Android.Runtime;

namespace Java.Interop {
	internal class __TypeRegistrations {

		/// <summary>
		/// The two arrays are matched by index: the fifth name, com/galvorio/torrelio/scankit, uses
		/// the fifth converter, lookup_com_galvorio_torrelio_scankit_package. Adding a package
		/// means adding to both arrays at the same position.
		/// </summary>
		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (new[] {
				"com/galvorio/agconnect/core",
				"com/galvorio/agconnect/core/service/auth",
				"com/galvorio/torrelio/feature/dynamic",
				"com/galvorio/torrelio/hmsscankit/api",
				"com/galvorio/torrelio/scankit",
				"com/galvorio/torrelio/scankit/p",
			}, new Converter<string, System.Type> [] {
				lookup_com_galvorio_agconnect_core_package,
				lookup_com_galvorio_agconnect_core_service_auth_package,
				lookup_com_galvorio_torrelio_feature_dynamic_package,
				lookup_com_galvorio_torrelio_hmsscankit_api_package,
				lookup_com_galvorio_torrelio_scankit_package,
				lookup_com_galvorio_torrelio_scankit_p_package,
			});
		}

		/// <summary>
		/// Returns null when the Java name has no entry or when Type.GetType cannot resolve the
		/// managed name. A name without an assembly is searched only in the calling assembly and
		/// the core library, so mapped types must live there.
		/// </summary>
		static Type? Lookup (string[] mappings, string javaType)
		{
			// LookupTypeMapping compares javaType with the part of each entry before the colon and
			// gives back the part after it.
			var managedType = TypeManager.LookupTypeMapping (mappings, javaType);
			return managedType == null ? null : global::System.Type.GetType (managedType);
		}

		/// <summary>
		/// Stays null until the first lookup in this package, then is reused for every later call.
		/// </summary>
		static string[]? package_com_galvorio_agconnect_core_mappings;
		static Type? lookup_com_galvorio_agconnect_core_package (string klass)
		{
			// For example, klass com/galvorio/agconnect/core/Service$Builder matches the second
			// entry and gives the managed name
			// Com.Galvorio.Agconnect.Core.AgconnectService/Builder; a class not listed here gives
			// null.
			package_com_galvorio_agconnect_core_mappings ??= new string[] {
				"com/galvorio/agconnect/core/Service:Com.Galvorio.Agconnect.Core.AgconnectService",
				"com/galvorio/agconnect/core/Service$Builder:Com.Galvorio.Agconnect.Core.AgconnectService/Builder",
			};
			// Lookup receives the full Java name, such as com/galvorio/agconnect/core/Service, not
			// a name relative to the package.
			return Lookup (package_com_galvorio_agconnect_core_mappings, klass);
		}

		/// <summary>
		/// This package maps a single class, the nested TokenSnapshot$State, to the flat managed
		/// name TokenSnapshotState.
		/// </summary>
		static string[]? package_com_galvorio_agconnect_core_service_auth_mappings;
		static Type? lookup_com_galvorio_agconnect_core_service_auth_package (string klass)
		{
			package_com_galvorio_agconnect_core_service_auth_mappings ??= new string[] {
				"com/galvorio/agconnect/core/service/auth/TokenSnapshot$State:Com.Galvorio.Agconnect.Core.Service.Auth.TokenSnapshotState",
			};
			// Returns null for any class of this package other than TokenSnapshot$State.
			return Lookup (package_com_galvorio_agconnect_core_service_auth_mappings, klass);
		}

		static string[]? package_com_galvorio_torrelio_feature_dynamic_mappings;
		static Type? lookup_com_galvorio_torrelio_feature_dynamic_package (string klass)
		{
			// Each interface here contributes $Default, $Stub and $Stub$Proxy. The proxy, nested
			// in Stub in Java, is nested in the Stub managed type too, as in
			// DynamicInstallStub/Proxy.
			package_com_galvorio_torrelio_feature_dynamic_mappings ??= new string[] {
				"com/galvorio/torrelio/feature/dynamic/IDynamicInstall$Default:Com.Galvorio.Torrelio.Feature.Dynamic.DynamicInstallDefault",
				"com/galvorio/torrelio/feature/dynamic/IDynamicInstall$Stub:Com.Galvorio.Torrelio.Feature.Dynamic.DynamicInstallStub",
				"com/galvorio/torrelio/feature/dynamic/IDynamicInstall$Stub$Proxy:Com.Galvorio.Torrelio.Feature.Dynamic.DynamicInstallStub/Proxy",
				"com/galvorio/torrelio/feature/dynamic/IDynamicLoader$Default:Com.Galvorio.Torrelio.Feature.Dynamic.DynamicLoaderDefault",
				"com/galvorio/torrelio/feature/dynamic/IDynamicLoader$Stub:Com.Galvorio.Torrelio.Feature.Dynamic.DynamicLoaderStub",
				"com/galvorio/torrelio/feature/dynamic/IDynamicLoader$Stub$Proxy:Com.Galvorio.Torrelio.Feature.Dynamic.DynamicLoaderStub/Proxy",
				"com/galvorio/torrelio/feature/dynamic/IObjectWrapper$Default:Com.Galvorio.Torrelio.Feature.Dynamic.ObjectWrapperDefault",
				"com/galvorio/torrelio/feature/dynamic/IObjectWrapper$Stub:Com.Galvorio.Torrelio.Feature.Dynamic.ObjectWrapperStub",
				"com/galvorio/torrelio/feature/dynamic/IObjectWrapper$Stub$Proxy:Com.Galvorio.Torrelio.Feature.Dynamic.ObjectWrapperStub/Proxy",
			};
			return Lookup (package_com_galvorio_torrelio_feature_dynamic_mappings, klass);
		}

		static string[]? package_com_galvorio_torrelio_hmsscankit_api_mappings;
		static Type? lookup_com_galvorio_torrelio_hmsscankit_api_package (string klass)
		{
			// Each of the seven interfaces here maps only $Default and $Stub. Creator's base type,
			// RemoteCreatorStub, is the IRemoteCreator$Stub entry.
			package_com_galvorio_torrelio_hmsscankit_api_mappings ??= new string[] {
				"com/galvorio/torrelio/hmsscankit/api/IOnErrorCallback$Default:Com.Galvorio.Torrelio.Hmsscankit.Api.OnErrorCallbackDefault",
				"com/galvorio/torrelio/hmsscankit/api/IOnErrorCallback$Stub:Com.Galvorio.Torrelio.Hmsscankit.Api.OnErrorCallbackStub",
				"com/galvorio/torrelio/hmsscankit/api/IOnLightCallback$Default:Com.Galvorio.Torrelio.Hmsscankit.Api.OnLightCallbackDefault",
				"com/galvorio/torrelio/hmsscankit/api/IOnLightCallback$Stub:Com.Galvorio.Torrelio.Hmsscankit.Api.OnLightCallbackStub",
				"com/galvorio/torrelio/hmsscankit/api/IOnResultCallback$Default:Com.Galvorio.Torrelio.Hmsscankit.Api.OnResultCallbackDefault",
				"com/galvorio/torrelio/hmsscankit/api/IOnResultCallback$Stub:Com.Galvorio.Torrelio.Hmsscankit.Api.OnResultCallbackStub",
				"com/galvorio/torrelio/hmsscankit/api/IRemoteCreator$Default:Com.Galvorio.Torrelio.Hmsscankit.Api.RemoteCreatorDefault",
				"com/galvorio/torrelio/hmsscankit/api/IRemoteCreator$Stub:Com.Galvorio.Torrelio.Hmsscankit.Api.RemoteCreatorStub",
				"com/galvorio/torrelio/hmsscankit/api/IRemoteDecoderDelegate$Default:Com.Galvorio.Torrelio.Hmsscankit.Api.RemoteDecoderDelegateDefault",
				"com/galvorio/torrelio/hmsscankit/api/IRemoteDecoderDelegate$Stub:Com.Galvorio.Torrelio.Hmsscankit.Api.RemoteDecoderDelegateStub",
				"com/galvorio/torrelio/hmsscankit/api/IRemoteTorrelioDecoderDelegate$Default:Com.Galvorio.Torrelio.Hmsscankit.Api.RemoteTorrelioDecoderDelegateDefault",
				"com/galvorio/torrelio/hmsscankit/api/IRemoteTorrelioDecoderDelegate$Stub:Com.Galvorio.Torrelio.Hmsscankit.Api.RemoteTorrelioDecoderDelegateStub",
				"com/galvorio/torrelio/hmsscankit/api/IRemoteViewDelegate$Default:Com.Galvorio.Torrelio.Hmsscankit.Api.RemoteViewDelegateDefault",
				"com/galvorio/torrelio/hmsscankit/api/IRemoteViewDelegate$Stub:Com.Galvorio.Torrelio.Hmsscankit.Api.RemoteViewDelegateStub",
			};
			// An unlisted class in this package, such as a $Stub$Proxy, returns null from Lookup.
			return Lookup (package_com_galvorio_torrelio_hmsscankit_api_mappings, klass);
		}

		static string[]? package_com_galvorio_torrelio_scankit_mappings;
		/// <summary>
		/// Covers only C and E of the scankit package; Creator, although registered under this
		/// package, has no entry and gets null here.
		/// </summary>
		static Type? lookup_com_galvorio_torrelio_scankit_package (string klass)
		{
			// Java C maps to CObject here, while Java p/C maps to a different Core.CObject, so the
			// same short Java name resolves by package.
			package_com_galvorio_torrelio_scankit_mappings ??= new string[] {
				"com/galvorio/torrelio/scankit/C:Com.Galvorio.Torrelio.Scankit.CObject",
				"com/galvorio/torrelio/scankit/E:Com.Galvorio.Torrelio.Scankit.EObject",
			};
			return Lookup (package_com_galvorio_torrelio_scankit_mappings, klass);
		}

		static string[]? package_com_galvorio_torrelio_scankit_p_mappings;
		static Type? lookup_com_galvorio_torrelio_scankit_p_package (string klass)
		{
			// Entries are in ordinal order of their Java names. p/B comes before p/Ba because it
			// is a shorter prefix, and p/_a and p/_d come after p/Zd because '_' sorts above 'Z';
			// every table in this class follows the same order.
			package_com_galvorio_torrelio_scankit_p_mappings ??= new string[] {
				"com/galvorio/torrelio/scankit/p/Aa:Com.Galvorio.Torrelio.Scankit.Core.ScanViewCallback",
				"com/galvorio/torrelio/scankit/p/Ab:Com.Galvorio.Torrelio.Scankit.Core.ScoreCalculatorBase",
				"com/galvorio/torrelio/scankit/p/Ac:Com.Galvorio.Torrelio.Scankit.Core.BarcodeFormatProvider",
				"com/galvorio/torrelio/scankit/p/B:Com.Galvorio.Torrelio.Scankit.Core.BObject",
				"com/galvorio/torrelio/scankit/p/Ba:Com.Galvorio.Torrelio.Scankit.Core.ScanRegion",
				"com/galvorio/torrelio/scankit/p/Bb:Com.Galvorio.Torrelio.Scankit.Core.TorrelioDecoder",
				"com/galvorio/torrelio/scankit/p/Bc:Com.Galvorio.Torrelio.Scankit.Core.ScanConfig",
				"com/galvorio/torrelio/scankit/p/C:Com.Galvorio.Torrelio.Scankit.Core.CObject",
				"com/galvorio/torrelio/scankit/p/Ca:Com.Galvorio.Torrelio.Scankit.Core.ResultCollector",
				"com/galvorio/torrelio/scankit/p/Cc:Com.Galvorio.Torrelio.Scankit.Core.ScanTextProvider",
				"com/galvorio/torrelio/scankit/p/D:Com.Galvorio.Torrelio.Scankit.Core.DObject",
				"com/galvorio/torrelio/scankit/p/Da:Com.Galvorio.Torrelio.Scankit.Core.Da",
				"com/galvorio/torrelio/scankit/p/E:Com.Galvorio.Torrelio.Scankit.Core.EObject",
				"com/galvorio/torrelio/scankit/p/Ea:Com.Galvorio.Torrelio.Scankit.Core.ScanBundleSource",
				"com/galvorio/torrelio/scankit/p/Ed:Com.Galvorio.Torrelio.Scankit.Core.TextSpan",
				"com/galvorio/torrelio/scankit/p/Fa:Com.Galvorio.Torrelio.Scankit.Core.ScanOptions",
				"com/galvorio/torrelio/scankit/p/Fb:Com.Galvorio.Torrelio.Scankit.Core.ScanFormats",
				"com/galvorio/torrelio/scankit/p/Ga:Com.Galvorio.Torrelio.Scankit.Core.CameraController",
				"com/galvorio/torrelio/scankit/p/Gb:Com.Galvorio.Torrelio.Scankit.Core.ScanUtils",
				"com/galvorio/torrelio/scankit/p/Hc:Com.Galvorio.Torrelio.Scankit.Core.ScanSession2",
				"com/galvorio/torrelio/scankit/p/Ia:Com.Galvorio.Torrelio.Scankit.Core.Ia",
				"com/galvorio/torrelio/scankit/p/Id:Com.Galvorio.Torrelio.Scankit.Core.Id",
				"com/galvorio/torrelio/scankit/p/Ja:Com.Galvorio.Torrelio.Scankit.Core.CameraSession",
				"com/galvorio/torrelio/scankit/p/Jd:Com.Galvorio.Torrelio.Scankit.Core.TextIndexer",
				"com/galvorio/torrelio/scankit/p/Ka:Com.Galvorio.Torrelio.Scankit.Core.ScanThread",
				"com/galvorio/torrelio/scankit/p/Kc:Com.Galvorio.Torrelio.Scankit.Core.ScanBaseListener",
				"com/galvorio/torrelio/scankit/p/Kd:Com.Galvorio.Torrelio.Scankit.Core.ScanOptions2",
				"com/galvorio/torrelio/scankit/p/La:Com.Galvorio.Torrelio.Scankit.Core.PreviewFrameCallback",
				"com/galvorio/torrelio/scankit/p/Ld:Com.Galvorio.Torrelio.Scankit.Core.ScanKind",
				"com/galvorio/torrelio/scankit/p/Ma:Com.Galvorio.Torrelio.Scankit.Core.StringBridge",
				"com/galvorio/torrelio/scankit/p/Na:Com.Galvorio.Torrelio.Scankit.Core.ScanController",
				"com/galvorio/torrelio/scankit/p/Oa:Com.Galvorio.Torrelio.Scankit.Core.Oa",
				"com/galvorio/torrelio/scankit/p/Od:Com.Galvorio.Torrelio.Scankit.Core.Od",
				"com/galvorio/torrelio/scankit/p/Pa:Com.Galvorio.Torrelio.Scankit.Core.Pa",
				"com/galvorio/torrelio/scankit/p/Pc:Com.Galvorio.Torrelio.Scankit.Core.Pc",
				"com/galvorio/torrelio/scankit/p/Pd:Com.Galvorio.Torrelio.Scankit.Core.Pd",
				"com/galvorio/torrelio/scankit/p/Qa:Com.Galvorio.Torrelio.Scankit.Core.Qa",
				"com/galvorio/torrelio/scankit/p/Qb:Com.Galvorio.Torrelio.Scankit.Core.Qb",
				"com/galvorio/torrelio/scankit/p/Qd:Com.Galvorio.Torrelio.Scankit.Core.Qd",
				"com/galvorio/torrelio/scankit/p/Ra:Com.Galvorio.Torrelio.Scankit.Core.Ra",
				"com/galvorio/torrelio/scankit/p/Rb:Com.Galvorio.Torrelio.Scankit.Core.Rb",
				"com/galvorio/torrelio/scankit/p/Rc:Com.Galvorio.Torrelio.Scankit.Core.Rc",
				"com/galvorio/torrelio/scankit/p/Rd:Com.Galvorio.Torrelio.Scankit.Core.Rd",
				"com/galvorio/torrelio/scankit/p/Sa:Com.Galvorio.Torrelio.Scankit.Core.Sa",
				"com/galvorio/torrelio/scankit/p/Sb:Com.Galvorio.Torrelio.Scankit.Core.Sb",
				"com/galvorio/torrelio/scankit/p/Sd:Com.Galvorio.Torrelio.Scankit.Core.Sd",
				"com/galvorio/torrelio/scankit/p/Ta:Com.Galvorio.Torrelio.Scankit.Core.Ta",
				"com/galvorio/torrelio/scankit/p/Tc:Com.Galvorio.Torrelio.Scankit.Core.Tc",
				"com/galvorio/torrelio/scankit/p/Td:Com.Galvorio.Torrelio.Scankit.Core.Td",
				"com/galvorio/torrelio/scankit/p/Uc:Com.Galvorio.Torrelio.Scankit.Core.Uc",
				"com/galvorio/torrelio/scankit/p/Ud:Com.Galvorio.Torrelio.Scankit.Core.Ud",
				"com/galvorio/torrelio/scankit/p/Va:Com.Galvorio.Torrelio.Scankit.Core.Va",
				"com/galvorio/torrelio/scankit/p/Vb:Com.Galvorio.Torrelio.Scankit.Core.Vb",
				"com/galvorio/torrelio/scankit/p/Vd:Com.Galvorio.Torrelio.Scankit.Core.Vd",
				"com/galvorio/torrelio/scankit/p/Wb:Com.Galvorio.Torrelio.Scankit.Core.Wb",
				"com/galvorio/torrelio/scankit/p/Wd:Com.Galvorio.Torrelio.Scankit.Core.Wd",
				"com/galvorio/torrelio/scankit/p/Xa:Com.Galvorio.Torrelio.Scankit.Core.Xa",
				"com/galvorio/torrelio/scankit/p/Xb:Com.Galvorio.Torrelio.Scankit.Core.Xb",
				"com/galvorio/torrelio/scankit/p/Xd:Com.Galvorio.Torrelio.Scankit.Core.Xd",
				"com/galvorio/torrelio/scankit/p/Ya:Com.Galvorio.Torrelio.Scankit.Core.Ya",
				"com/galvorio/torrelio/scankit/p/Yb:Com.Galvorio.Torrelio.Scankit.Core.Yb",
				"com/galvorio/torrelio/scankit/p/Yd:Com.Galvorio.Torrelio.Scankit.Core.Yd",
				"com/galvorio/torrelio/scankit/p/Za:Com.Galvorio.Torrelio.Scankit.Core.ScanOptions3",
				"com/galvorio/torrelio/scankit/p/Zb:Com.Galvorio.Torrelio.Scankit.Core.ScanFrame",
				"com/galvorio/torrelio/scankit/p/Zd:Com.Galvorio.Torrelio.Scankit.Core.ScanParameters",
				"com/galvorio/torrelio/scankit/p/_a:Com.Galvorio.Torrelio.Scankit.Core.ScanSession4",
				"com/galvorio/torrelio/scankit/p/_d:Com.Galvorio.Torrelio.Scankit.Core.ScanBitMatrix",
			};
			return Lookup (package_com_galvorio_torrelio_scankit_p_mappings, klass);
		}
	}
}
