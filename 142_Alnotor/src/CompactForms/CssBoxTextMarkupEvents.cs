using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TheArtOfDev.HtmlRenderer.Adapters.Entities;
using TheArtOfDev.HtmlRenderer.Core.Dom;


namespace Alnotor.CompactForms {
	/// <summary>
	/// Represents markup events for HTML from <see cref="CssBox"/> objects
	/// </summary>
	public class CssBoxTextMarkupEvents : BaseTextMarkupEvents {
		private List<CssBox> _ctrlBoxes = new List<CssBox>();
		private List<CssBox> _linkBoxes = new List<CssBox>();
		private CssBox _root;

		#region Public interface

		/// <summary>
		/// Get info about current TextBlock under mouse (cursor) position
		/// </summary>
		/// <param name="x">X coordinate of the position</param>
		/// <param name="y">Y coordinate of the position</param>
		/// <param name="textBlock">Output TextBlock object</param>
		/// <param name="rect">Occupied by TextBlock window position</param>
		protected override void GetActiveBlockAtPoint(int x, int y, out object textBlock, out Rectangle rect) {
			// Custom controls are checked before links, so a control wins where both cover the
			// point.
			if(_processCssBoxListWithBlockAt(_ctrlBoxes, x, y, out textBlock, out rect))
				return;

			if(_processCssBoxListWithBlockAt(_linkBoxes, x, y, out textBlock, out rect))
				return;

			// When nothing is hit, both outputs are reset explicitly, so callers always see a null
			// block and an empty rectangle.
			textBlock = null;
			rect = Rectangle.Empty;
		}
		/// <summary>
		/// Set root object which contain all html markup
		/// </summary>
		/// <param name="root">Root object which represents HTML layout</param>
		public void SetRoot(CssBox root) {
			// Setting the same root again keeps the collected lists without walking the tree
			// again; a new root rebuilds them from scratch.
			if(_root == root) return;
			_root = root;
			_ctrlBoxes.Clear();
			_linkBoxes.Clear();
			if(_root != null) {
				UpdateActivationBoxes(_root);
			}
		}

		#endregion

		#region Private methods

		private bool _processCssBoxListWithBlockAt(IList<CssBox> boxes, int x, int y, out object textBlock, out Rectangle rect) {
			RRect box;
			rect = Rectangle.Empty;
			textBlock = null;
			foreach(CssBox ctrl in boxes) {
				// The first box containing the point wins, which follows document order from the
				// tree walk.
				if(ctrl.PointInBox(x, y, out box)) {
					textBlock = ctrl.TagObject;
					rect = new Rectangle(RPoint.RoundPosition(box.Left),
										 RPoint.RoundPosition(box.Top),
										 RPoint.RoundSize(box.Width),
										 RPoint.RoundSize(box.Height));
					return true;
				}
			}
			return false;
		}
		private void UpdateActivationBoxes(CssBox root) {
			// Recursion stops at a control, "a" or "img" box, so nested boxes inside them are
			// never registered separately and a tap on a child maps to the outer element.
			if(root is CssBoxCustomControl) {
				_ctrlBoxes.Add(root as CssBoxCustomControl);
				return;
			}
			if(root.HtmlTag != null) {
				if(root.HtmlTag.Name == "a" || root.HtmlTag.Name == "img") {
					_linkBoxes.Add(root);
					return;
				}
			}
			foreach(CssBox child in root.Boxes) {
				UpdateActivationBoxes(child);
			}
		}
		/// <summary>
		/// Not implemented for this event type
		/// </summary>
		protected override void NoBlockMouseDown(object sender, MouseEventArgs e) { }
		/// <summary>
		/// Not implemented for this event type
		/// </summary>
		protected override void NoBlockMouseUp(object sender, MouseEventArgs e) { }
		/// <summary>
		/// Not implemented for this event type
		/// </summary>
		protected override void NoBlockMouseMove(object sender, MouseEventArgs e) { }

		#endregion
	}
}
