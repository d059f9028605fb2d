/*
 * Page designer that turns the page's rubber-band selection frame into component selection.
 * Starting a frame in Replace mode clears the selection unless the page itself is selected, and
 * finishing it selects the components the frame covers.
 */
using System;
using System.Drawing;
using Special.Gui;
using Special.Design;
using System.Collections;

namespace Alnotor.GlyphDesigner
{
    /// <summary>
    /// Page content designer
    /// </summary>
    public class PageContentDesigner : GlyphPageDesigner
    {
        private SelectionFrame selectionFrame;

        public PageContentDesigner(GlyphDesignerPage page) : base(page)
        {
            selectionFrame = page.DesignPanel.GlyphPanel.SelectionFrame;
            selectionFrame.SelectionStart += new EventHandler(selectionFrame_SelectionStart);
            selectionFrame.SelectionDone += new EventHandler(selectionFrame_SelectionDone);
        }

        private void selectionFrame_SelectionStart(object sender, EventArgs e)
        {
            // In other selection modes the existing selection stays, so the frame adds to it.
            if (Page.SelectionMode == SelectionMode.Replace)
                if (Page.SelectionService.SelectedComponents.Contains(Page) == false)
                    Page.SelectionService.DropSelection();
        }

        private void selectionFrame_SelectionDone(object sender, EventArgs e)
        {
            SelectionFrame frame = sender as SelectionFrame;

            ArrayList componentList = new ArrayList();
            // The frame bounds are moved from selection-panel to shape-panel coordinates and then
            // shifted by PageOrigin into the space of the visuals' Bounds: a converted frame at
            // (10, 10) with PageOrigin (100, 50) ends at (110, 60).
            Rectangle exceedRectangle = Page.RectSelectionPanelToShapePanel(selectionFrame.Bounds);
            exceedRectangle.Location = new Point(exceedRectangle.Left + Page.PageOrigin.X, exceedRectangle.Top + Page.PageOrigin.Y);

            foreach (object component in Page.ComponentService.Components)
            {
                // The page component is skipped, so the page itself is never frame-selected.
                if (component is GlyphDesignerPage)
                    continue;

                IVisualDesigner visualDesigner = Page.ComponentService.Visuals[component];

                // Dragging right to left selects anything the frame touches; any other direction
                // selects only components lying wholly inside it.
                if (frame.SelectionHorizontal == SelectionHorizontal.RightToLeft
                    && Rectangle.Intersect(exceedRectangle, visualDesigner.Visual.Bounds) != Rectangle.Empty)
                {
                    componentList.Add(component);
                }
                else if (exceedRectangle.Contains(visualDesigner.Visual.Bounds))
                {
                    componentList.Add(component);
                }
            }

            // When nothing is covered, the selection is left as it is.
            if (componentList.Count > 0)
            {
                Page.SelectionService.DropSelection(Page);
                Page.SelectionService.Select(componentList.ToArray());
            }
        }
    }
}
