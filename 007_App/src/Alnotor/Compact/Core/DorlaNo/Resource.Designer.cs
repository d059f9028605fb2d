#pragma warning disable 1591

namespace Alnotor.Compact.Core.DorlaNo {
	
	
	/// <summary>
	///  This is specific class used by R8 / Proguard to store
	///  constant pointers to resources. If you see any lint errors right here, 
	///  you should do a clean and rebuild.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		
		public partial class Styleable {
			
			private Styleable() {
			}
		}
	}
}
#pragma warning restore 1591
