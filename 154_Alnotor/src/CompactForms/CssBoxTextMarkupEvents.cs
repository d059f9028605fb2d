/*
 * Hit-tests and forwards mouse input for an HTML layout tree. SetRoot walks the CssBox tree once
 * and collects custom-control boxes and a/img boxes. GetActiveBlockAtPoint searches those lists,
 * controls first, and reports the TagObject and rounded bounds of the first box that contains the
 * point. Mouse events that hit no block go on to the root's HtmlContainer, and until SetRoot gets
 * a non-null root both lists are empty and nothing is hit.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TheArtOfDev.HtmlRenderer.Adapters;
using TheArtOfDev.HtmlRenderer.Adapters.Entities;
using TheArtOfDev.HtmlRenderer.Compact.Adapters;
using TheArtOfDev.HtmlRenderer.Compact.Utilities;
using TheArtOfDev.HtmlRenderer.Core.Dom;

namespace Alnotor.CompactForms
{
    public class CssBoxTextMarkupEvents: BaseTextMarkupEvents
    {
        /// <summary>
        /// Root of the tree the two lists below were gathered from; SetRoot compares it by
        /// reference.
        /// </summary>
        private CssBox _root = null;
        private List<CssBox> _ctrlBoxes = new List<CssBox>();
        private List<CssBox> _linkBoxes = new List<CssBox>();

        /// <summary>
        /// Control boxes are searched before link boxes, so a point inside both resolves to the
        /// control.
        /// </summary>
        protected override void GetActiveBlockAtPoint(int x, int y, out object textBlock, out Rectangle rect)
        {
            if (_processCssBoxListWithBlockAt(_ctrlBoxes, x, y, out textBlock, out rect)) return;
            if (_processCssBoxListWithBlockAt(_linkBoxes, x, y, out textBlock, out rect)) return;

            textBlock = null;
            rect = Rectangle.Empty;
        }

        private bool _processCssBoxListWithBlockAt(IList<CssBox> boxes, int x, int y, out object textBlock, out Rectangle rect)
        {
            rect = Rectangle.Empty;
            textBlock = null;

            foreach (var ctrlBox in boxes) {
                RRect r;
                // PointInBox also yields the box bounds, which are rounded to whole pixels to
                // build rect.
                if (ctrlBox.PointInBox(x, y, out r)) {
                    textBlock = ctrlBox.TagObject;
                    rect = new Rectangle(RPoint.RoundPosition(r.Left),
                        RPoint.RoundPosition(r.Top),
                        RPoint.RoundSize(r.Width),
                        RPoint.RoundSize(r.Height));
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Passing the same root object again returns early and keeps the lists already collected;
        /// a null root only clears them.
        /// </summary>
        public void SetRoot(CssBox root)
        {
            if (ReferenceEquals(_root, root)) return;

            _root = root;
            _ctrlBoxes.Clear();
            _linkBoxes.Clear();
            if(_root != null)
                UpdateActivationBoxes(this._root);
        }

        /// <summary>
        /// Recursion stops at a control box or an a/img box, so boxes nested inside one are not
        /// collected separately.
        /// </summary>
        private void UpdateActivationBoxes(CssBox root)
        {
            if (root is CssBoxCustomControl) {
                _ctrlBoxes.Add((CssBoxCustomControl)root);
                return;
            }
            if (root.HtmlTag != null && (root.HtmlTag.Name == "a" || root.HtmlTag.Name == "img")) {
                _linkBoxes.Add(root);
                return;
            }

            foreach (var childBox in root.Boxes) {
                UpdateActivationBoxes(childBox);
            }
        }

        /// <summary>
        /// Input outside any active block goes to the HtmlContainer, with the sender wrapped in a
        /// ControlAdapter and the location converted; nothing happens without a root, a container
        /// or a sender.
        /// </summary>
        protected override void NoBlockMouseDown(object sender, MouseEventArgs e)
        {
            if (_root != null && _root.HtmlContainer != null && sender != null)
            {
                _root.HtmlContainer.HandleMouseDown(new ControlAdapter(sender as Control, true), Utils.Convert(e.Location));
            }
        }

        protected override void NoBlockMouseUp(object sender, MouseEventArgs e)
        {
            if (_root != null && _root.HtmlContainer != null && sender != null)
            {
                // Only the left-button bit of e.Button is passed on.
                _root.HtmlContainer.HandleMouseUp(new ControlAdapter(sender as Control, true), Utils.Convert(e.Location), new RMouseEvent((e.Button & MouseButtons.Left) != 0));
            }
        }

        protected override void NoBlockMouseMove(object sender, MouseEventArgs e)
        {
            if (_root != null && _root.HtmlContainer != null && sender != null)
            {
                _root.HtmlContainer.HandleMouseMove(new ControlAdapter(sender as Control, true), Utils.Convert(e.Location));
            }
        }
    }
}
