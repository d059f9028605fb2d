/*
 * Declares an attribute for marking code with supported OS platforms, with warning 1591 (missing
 * XML docs) suppressed around it.
 */
#pragma warning disable 1591
namespace System.Runtime.Versioning {
	/// <summary>
	/// Conditional("NEVER") keeps uses of the attribute only where a NEVER symbol is defined, so it
	/// normally leaves no trace.
	/// </summary>
	[global::System.Diagnostics.Conditional ("NEVER")]
	[global::System.AttributeUsageAttribute (
			global::System.AttributeTargets.Assembly |
			global::System.AttributeTargets.Module |
			global::System.AttributeTargets.Class |
			global::System.AttributeTargets.Constructor |
			global::System.AttributeTargets.Enum |
			global::System.AttributeTargets.Event |
			global::System.AttributeTargets.Field |
			global::System.AttributeTargets.Interface |
			global::System.AttributeTargets.Method |
			global::System.AttributeTargets.Property |
			global::System.AttributeTargets.Struct,
			AllowMultiple=true, Inherited=false)]
	sealed class SupportedOSPlatformAttribute : global::System.Attribute {

		/// <summary>
		/// The platform name is accepted but not stored.
		/// </summary>
		public SupportedOSPlatformAttribute (string platformName) {}
	}
}
#pragma warning restore 1591
