using Android.Runtime;
using Android.Views;
using Android.Widget;

using Alnotor.Barcoding;

namespace ZalvaVik.Jalrilor
{
	public partial class Resource
	{



		public partial class Style
		{

			static Style()
			{
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Style()
			{
			}
		}
	}
}
