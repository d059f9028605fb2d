using System;
using System.Collections;

namespace Special.Design
{
	/// <summary>
	/// The components selected on a design page. Select raises ComponentsSelecting (where the page refuses a
	/// component it does not hold), adds the components, then raises ComponentsSelected and SelectionChanged;
	/// DropSelection empties the selection and raises ComponentsSelectionDropped and SelectionChanged. Written from
	/// its callers (DesignPage, DesignerBase, PageContentDesigner, PropertyGridSync).
	/// </summary>
	public class SelectionService
	{
		private ArrayList selectedComponents = new ArrayList();

		public ArrayList SelectedComponents
		{
			get { return selectedComponents; }
		}

		public void Select(object component)
		{
			Select(new object[] { component });
		}

		public void Select(object[] components)
		{
			SelectionServiceEventArgs e = new SelectionServiceEventArgs(components);
			if (ComponentsSelecting != null)
				ComponentsSelecting(this, this, e);
			foreach (object component in components)
				if (!selectedComponents.Contains(component))
					selectedComponents.Add(component);
			if (ComponentsSelected != null)
				ComponentsSelected(this, this, e);
			if (SelectionChanged != null)
				SelectionChanged(this, EventArgs.Empty);
		}

		public void DropSelection()
		{
			if (selectedComponents.Count == 0)
				return;
			SelectionServiceEventArgs e = new SelectionServiceEventArgs(selectedComponents.ToArray());
			selectedComponents.Clear();
			if (ComponentsSelectionDropped != null)
				ComponentsSelectionDropped(this, this, e);
			if (SelectionChanged != null)
				SelectionChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Drops one component from the selection.
		/// </summary>
		public void DropSelection(object component)
		{
			if (!selectedComponents.Contains(component))
				return;
			selectedComponents.Remove(component);
			if (ComponentsSelectionDropped != null)
				ComponentsSelectionDropped(this, this, new SelectionServiceEventArgs(new object[] { component }));
			if (SelectionChanged != null)
				SelectionChanged(this, EventArgs.Empty);
		}

		public event SelectionServiceEventHandler ComponentsSelecting;
		public event SelectionServiceEventHandler ComponentsSelected;
		public event SelectionServiceEventHandler ComponentsSelectionDropped;
		public event EventHandler SelectionChanged;
	}
}
