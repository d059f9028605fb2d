using System;

using Android.Content;
using Android.Runtime;

using Android.App;
using Android.Views;
using Android.Widget;

using Android.Graphics;

namespace Alnotor.CompactForms
{
	// класс наследован от ArrayAdapter, а не BaseAdapter, т.к. миссия MonoForAndroid по созданию экземпляра BaseAdapter не удалась,
	// а именно - при попытке вернуть созданный экземпляр наружу, на уровне C# он создаётся, а на уровне Java связанный с ним Java-объект остаётся nullом
	// (проверяется простым Object.ReferenceEquals(view.Handle, IntPtr.Zero)). Конструктор базового класса PER-SE создаёт вполне себе вменяемый инстанс

	// требовать этой миссии от адаптера, в котором отечественный код практически переопределил всё поведение требуемое по нормам ICS-Android, 
	// вообще, смело отнесём к разряду "идти по пути наименьшего сопротивления", которого собственно и следует избегать. Но ArrayAdapter - тоже хорошо, пусть будет

	public class PanelMenuAdapter : ArrayAdapter<ListItem>
	{
		/// <summary>
		/// Resource id 0 is passed because every row view is built by the list item itself, never
		/// inflated from a layout.
		/// </summary>
		public PanelMenuAdapter(Context context)
			: base(context, 0)
		{

		}

		public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
		{
			// A row that throws while rendering must not break the whole menu, so the error is
			// logged and a blank view is returned in its place.
			try
			{
				// convertView is never reused; every call builds a fresh view from the item.
				return GetItem(position).GetItemView(parent, false, false);
			}
			catch (Exception ex)
			{
				Log.Write("PanelMenuAdapter::GetView", ex);
				//вернём заведомо пустышку
				return new LinearLayout(parent.Context);
			}
		}
	}
	
}
