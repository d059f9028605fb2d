/*
 * Registers with TypeManager one Java package prefix and a converter that maps a Java class name
 * in that package to a .NET Type. On each lookup the converter builds its mapping table on first
 * use and then passes it to Lookup, which resolves the mapped type name through Type.GetType.
 */
using System;

namespace Java.Interop {
	class __TypeRegistrations {
		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (
					new [] {"com/talvavel/rfidbaseclass"},
					new System.Converter <string, Type> [] {
						new System.Converter<string, Type>(lookup_com_talvavel_rfidbaseclass_package),
					}
				);
		}

		static Type Lookup (string[] mappings, string javaType)
		{
			var type = TypeManager.LookupTypeMapping (mappings, javaType);
			// A null mapping means no entry matched, so null is returned before Type.GetType runs.
			if (type == null) return null;
			return Type.GetType (type);
		}

		static string[] package_com_talvavel_rfidbaseclass_mappings;
		static Type lookup_com_talvavel_rfidbaseclass_package (string klass)
		{
			if (package_com_talvavel_rfidbaseclass_mappings == null) {
				package_com_talvavel_rfidbaseclass_mappings = new string[]{
					"com/talvavel/rfidbaseclass/IRfidServiceInterface$Stub:Com.Talvavel.Rfidbaseclass.RfidServiceInterfaceStub",
				};
			}
			return Lookup (package_com_talvavel_rfidbaseclass_mappings, klass);
		}
	}
}
