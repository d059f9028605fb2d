/*
 * Declares SupportedOSPlatformAttribute locally so that code marked with it compiles. The
 * Conditional("NEVER") attribute makes the compiler drop every use unless a NEVER symbol is
 * defined, so the marks leave nothing in metadata.
 */
using System;
using Android.Runtime;

namespace System.Runtime.Versioning {
	[System.Diagnostics.ConditionalAttribute ("NEVER")]
	[System.AttributeUsageAttribute (System.AttributeTargets.Assembly | System.AttributeTargets.Module | System.AttributeTargets.Class | System.AttributeTargets.Interface | System.AttributeTargets.Enum | System.AttributeTargets.Method | System.AttributeTargets.Property | System.AttributeTargets.Field | System.AttributeTargets.Event | System.AttributeTargets.Struct | System.AttributeTargets.Constructor, AllowMultiple = true, Inherited = false)]
	internal sealed class SupportedOSPlatformAttribute : Attribute {
		/// <summary>
		/// The platform name is accepted and discarded.
		/// </summary>
		public SupportedOSPlatformAttribute (string platformName) { }
	}
}
