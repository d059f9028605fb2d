#pragma warning disable 1591

namespace Alnotor.IntegrationsLib
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.2.120")]
	public partial class Resource
	{
		public partial class Styleable
		{
			
			private Styleable()
			{
			}
		}
		
		public partial class Xml
		{
			public static int app_common_preferences = 2131886080;
			
			public static int NewDatePicker = 2131886081;
			
			public static int scanner_preferences = 2131886082;
			
			public static int standalone_badge = 2131886083;
			
			public static int standalone_badge_gravity_bottom_end = 2131886084;
			
			public static int standalone_badge_gravity_bottom_start = 2131886085;
			
			public static int standalone_badge_gravity_top_start = 2131886086;
			
			public static int standalone_badge_offset = 2131886087;
			static Xml()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Xml()
			{
			}
		}
	}
}
#pragma warning restore 1591
