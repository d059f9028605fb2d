using System;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The designer's property grid (EditorMainForm.MainPropertyGrid). Written from its callers; so far what
	/// they call. Mono's grid keeps the owners of the objects it is given (a wrapper's component, in the caller's
	/// array too) and shows those at Refresh, which it also calls as it is disabled (under every modal box: the
	/// Delete question): every property, not the designer's filter. The grid keeps the wrappers it was given and
	/// shows them again at Refresh (Mono takes the same owner again for no change, so the grid is emptied first).
	/// </summary>
	public class EnvPropertyGrid : PropertyGrid
	{
		private object[] shown;

		public new object SelectedObject
		{
			get { return base.SelectedObject; }
			set { SelectedObjects = value == null ? new object[0] : new[] { value }; }
		}

		public new object[] SelectedObjects
		{
			get { return base.SelectedObjects; }
			set
			{
				object[] given = value == null ? null : (object[])value.Clone();
				base.SelectedObjects = value;
				shown = given;
			}
		}

		/// <summary>Objects given through the base class (the compare window's) are not kept.</summary>
		protected override void OnSelectedObjectsChanged(EventArgs e)
		{
			shown = null;
			base.OnSelectedObjectsChanged(e);
		}

		public override void Refresh()
		{
			object[] kept = shown;
			if (kept == null)
			{
				base.Refresh();
				return;
			}
			base.SelectedObjects = new object[0];
			SelectedObjects = kept;
		}
	}
}
