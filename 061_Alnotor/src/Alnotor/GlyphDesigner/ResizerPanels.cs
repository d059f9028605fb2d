/*
 * Rearranges the panels of a design page for a new page size by moving and resizing the live
 * TransformationHostPanel children. The static CheckPageAutoResize instead scales the stored
 * positions in a DesignPageInfo. Resize builds an instance whose constructor records the page's
 * current size and snapshots each host panel as a CloneTransformHostPanel in oldPanels, then runs
 * SetNewLocation. SetNewLocation places each panel by where it sat relative to the old page's
 * centre lines. Panels wholly on one side are shifted by the size difference, and panels crossing
 * a line are stretched by it, or, for the types in notSizableTypes, moved by half of it and kept
 * on the page. The remaining methods trim overlaps between panels, using oldPanels to tell new
 * overlaps from ones that already existed.
 */
using Alnotor.GlyphDesigner.LabelDesign;
using Special.Gui;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;

namespace Alnotor.GlyphDesigner
{
    public class ResizerPanels
    {
        /// <summary>
        /// Signature shared by ShifLeft, ShifRight, ShifUp and ShifDown, so ReducePanel can put
        /// them in a list, pick one and call it.
        /// </summary>
        public delegate void ShifPanel(CloneTransformHostPanel panel, ref Rectangle intersectRect);

        /// <summary>
        /// Matched by exact runtime type through GetType(), so a subclass of a listed type counts
        /// as sizable.
        /// </summary>
        private static HashSet<Type> notSizableTypes = new HashSet<Type> { typeof(DevXImageGlyph), typeof(DevXBarCodeGlyph),typeof(ZintBarcodeGlyph) };
        private Size newPageSize;
        /// <summary>
        /// Taken from the page in the constructor. Resize must therefore run while the page still
        /// has its old size; otherwise every shift comes out as zero.
        /// </summary>
        private Size oldPageSize;
        private GlyphDesignerPage page;

        public ResizerPanels(GlyphDesignerPage page, Size newSize)
        {
            this.page = page;
            newPageSize = newSize;
            oldPageSize = page.PrintingPage.PageSize;
            // Filled before anything moves and kept as the reference for where each panel was and
            // which panels overlapped.
            oldPanels = GetCurrentPannels();
            
        }
        private bool IsNotSizableObject(Glyph component)
        {
            var type = component.GetType();
            if (notSizableTypes.Contains(type))
            {
                return true;
            }
            return false;
        }
        private bool IsNotSizableObject(CloneTransformHostPanel panel)
        {
            return IsNotSizableObject(panel.Panel.Component);
        }
        /// <summary>
        /// Wraps each TransformationHostPanel child in a new CloneTransformHostPanel, in child
        /// order; other glyph children are skipped.
        /// </summary>
        private List<CloneTransformHostPanel> GetCurrentPannels()
        {
            List<CloneTransformHostPanel> panels = new List<CloneTransformHostPanel>();
            foreach (Glyph cp in page.DesignPanel.GlyphPanel.TransformationPanel.Children)
            {
                var tsp = cp as TransformationHostPanel;
                if (tsp != null)
                {
                    var comp = tsp.Component;
                    CloneTransformHostPanel panelL = new CloneTransformHostPanel(tsp);
                    panels.Add(panelL);
                }
            }
            return panels;
        }
        /// <summary>
        /// Field initializers run before the constructor body, so this empty list is replaced at
        /// once by the constructor's snapshot.
        /// </summary>
        List<CloneTransformHostPanel> oldPanels=new List<CloneTransformHostPanel>();

        /// <summary>
        /// Orders panels top-to-bottom, then left-to-right, by the weight X + Y × width. With a
        /// width of 400, a panel at (300, 0) weighs 300 and one at (10, 20) weighs 8010, so the
        /// first one comes first.
        /// </summary>
        private List<CloneTransformHostPanel> SortPannels(List<CloneTransformHostPanel> panels, int width)
        {
            var panelWeights = new List< KeyValuePair<int,CloneTransformHostPanel>>();
            foreach (var cloneTransformHostPanel in panels)
            {
                var p = cloneTransformHostPanel.Location;
                int weight = p.X + p.Y * width;
                panelWeights.Add(new KeyValuePair<int, CloneTransformHostPanel>(weight, cloneTransformHostPanel));
            }
            // OrderBy is stable, so equal weights keep their input order. The result holds new
            // clones of the same host panels, not the objects from the input list.
            var orderedPanels=panelWeights.OrderBy(k => k.Key).Select(kv=>new CloneTransformHostPanel(kv.Value.Panel)).ToList();
            
            return orderedPanels;

        }

        /// <summary>
        /// Pushes a moved panel back inside the new page. It goes up by its bottom overflow, then
        /// left by its right overflow, then down to top 0 if it went above the page. Example: with
        /// a new height of 300, a panel spanning 250 to 350 moves up 50 to top 200. Because the top
        /// check runs last, a panel taller than the page ends at top 0 with its bottom still past
        /// the page edge.
        /// </summary>
        private void ChecksNotSizableObject(CloneTransformHostPanel panel)
        {
            var rect = panel.Rect;
            if (rect.Bottom> newPageSize.Height)
            {
                int shiftUp = panel.Rect.Bottom - newPageSize.Height;
                var p = panel.Panel;
                p.SetLocation(rect.Left, rect.Top - shiftUp);
                // Recalc follows each move of the underlying panel, and rect is read again so the
                // next check sees the new edges.
                panel.Recalc();
                rect = panel.Rect;


            }
            if (rect.Right > newPageSize.Width)
            {
                int shiftLeft = rect.Right - newPageSize.Width;
                var p = panel.Panel;
                p.SetLocation(rect.Left - shiftLeft, rect.Top);
                panel.Recalc();
                rect = panel.Rect;
            }
            if (rect.Top < 0)
            {
                var p = panel.Panel;
                p.SetLocation(rect.Left, 0);
                panel.Recalc();
                rect = panel.Rect;
            }

        }

        /// <summary>
        /// Works from each panel's old rectangle relative to the old page's centre lines and
        /// handles panels in SortPannels order.
        /// </summary>
        private void SetNewLocation()
        {
            int oldWidhtShiftCenter = oldPageSize.Width / 2;
            int oldHeightShiftCenter = oldPageSize.Height / 2;
            List<CloneTransformHostPanel> orderedOldPannels = SortPannels(oldPanels, oldPageSize.Width);
            // The differences are negative when the page shrinks: an old width of 400 and a new
            // width of 300 give shiftRight -100. The centre lines use integer halves, so an old
            // width of 401 puts the vertical line at 200.
            int shiftRight = newPageSize.Width - oldPageSize.Width;
            int shiftDown= newPageSize.Height - oldPageSize.Height;
            var resizablePanels = new List<CloneTransformHostPanel>();
            // A panel that crosses neither centre line goes to notSizablePanels whatever its type.
            // A panel crossing at least one line goes to notSizablePanels or resizablePanels by
            // IsNotSizableObject. Each entry is a new clone made after the panel was changed.
            var notSizablePanels = new List<CloneTransformHostPanel>();

            double rateWidth=(double)newPageSize.Width/(double)oldPageSize.Width;
            double rateHeight = (double)newPageSize.Height / (double)oldPageSize.Height;

            // The new width is the old width plus the page's width difference; only when that is
            // negative does it fall back to scaling by the width ratio. With an old width of 400
            // and a new one of 200, a 300-wide panel becomes 100. A 150-wide panel (150 − 200 < 0)
            // becomes 150 × 0.5 = 75, and a result of exactly 0 is returned as it is.
            int GetWhithPanel(CloneTransformHostPanel panel)
            {
                int res = panel.Width + shiftRight;
                if (res < 0)
                {
                    return (int)(panel.Width*rateWidth);
                }

                return res;



            }
            // Same rule as GetWhithPanel, applied to heights with shiftDown and rateHeight.
            int GetHeightPanel(CloneTransformHostPanel panel)
            {
                int res = panel.Height + shiftDown;
                if (res < 0)
                {
                    return (int)(panel.Height *rateHeight);
                }

                return res;
            }

            // Moves a panel by half of each size difference, so a fixed-size panel keeps its
            // offset from the page centre. It then clamps both coordinates at 0 and pulls the
            // panel back inside the page. Integer division truncates toward zero, so a difference
            // of -101 moves the panel by -50.
            void SetCenterLocation(CloneTransformHostPanel panel)
            {
                
                int x = panel.Location.X + shiftRight / 2;
                int y = panel.Location.Y + shiftDown / 2;
                if (x < 0)
                {
                    x = 0;
                }
                if (y < 0)
                {
                    y = 0;
                }
                panel.SetLocation(x, y);
                
               
                ChecksNotSizableObject(panel);
            }
            // Horizontal-only form of SetCenterLocation, used for panels that cross only the
            // vertical centre line.
            void SetCenterLocationX(CloneTransformHostPanel panel)
            {

                int x = panel.Location.X + shiftRight / 2;
                
                if (x < 0)
                {
                    x = 0;
                }
                
                panel.SetLocation(x, panel.Location.Y);

                ChecksNotSizableObject(panel);
            }
            // Vertical-only form of SetCenterLocation, used for panels that cross only the
            // horizontal centre line.
            void SetCenterLocationY(CloneTransformHostPanel panel)
            {

                int y = panel.Location.Y + shiftDown / 2;
                if (y < 0)
                {
                    y = 0;
                }
                panel.SetLocation(panel.Location.X, y);


                ChecksNotSizableObject(panel);
            }



            foreach (var panel in orderedOldPannels)
            {
                // rect is the old rectangle, read before any change, and every branch below
                // decides from it.
                Rectangle rect = panel.Rect;
                var transPanel = panel.Panel;
                Glyph component = transPanel.Component;
                bool isNotSizable =IsNotSizableObject(component);
                // Wholly in the upper half of the old page; a panel in the top-left quarter is
                // left exactly where it is.
                if (rect.Bottom <= oldHeightShiftCenter)
                {
                    if (rect.Right <= oldWidhtShiftCenter)
                    {
                        
                        //Panel3
                        notSizablePanels.Add(new CloneTransformHostPanel(transPanel));
                    }
                    else if (rect.Left >= oldWidhtShiftCenter)
                    {
                        // Right-side panels keep their distance from the right edge: with
                        // shiftRight -100, a left edge of 300 becomes 200, clamped at 0.
                        panel.SetLocation(Math.Max(0, rect.Left+shiftRight), rect.Top);
                        //Panel4
                        notSizablePanels.Add(new CloneTransformHostPanel(transPanel));
                    }
                    else
                    {
                        if (isNotSizable)
                        {
                            SetCenterLocationX(panel);
                            notSizablePanels.Add(new CloneTransformHostPanel(transPanel));
                        }
                        else
                        {
                            panel.Width = GetWhithPanel(panel);
                            resizablePanels.Add(new CloneTransformHostPanel(transPanel));
                        }

                    }
                }
                else if (rect.Top>=oldHeightShiftCenter)
                {
                    // Wholly in the lower half: moved by the height difference so its distance
                    // from the bottom edge is kept.
                    int newPanelTop = rect.Top + shiftDown;
                    if (newPanelTop >= 0)
                    {
                        panel.SetLocation(rect.Left, newPanelTop);
                    }
                    else
                    {
                        // When the new top would be negative, the panel loses that much height and
                        // starts at 0 instead. With shiftDown -300, a top of 250 gives -50, so the
                        // height drops by 50 and the top becomes 0.
                        transPanel.Size += new Size(0, newPanelTop); 
                        newPanelTop = 0;
                        panel.Recalc();
                    }

                    // The horizontal cases below repeat the upper-half rules, but every
                    // SetLocation uses the newPanelTop worked out above.
                    if (rect.Right <= oldWidhtShiftCenter)
                    {
                       panel.SetLocation(rect.Left,newPanelTop );
                        notSizablePanels.Add(new CloneTransformHostPanel(transPanel));

                    }
                    else if (rect.Left >= oldWidhtShiftCenter)
                    {
                        panel.SetLocation(Math.Max(0, rect.Left + shiftRight), newPanelTop);
                        notSizablePanels.Add(new CloneTransformHostPanel(transPanel));
                    }
                    else
                    {
                        panel.SetLocation(rect.Left, newPanelTop);
                        if (isNotSizable)
                        {
                            SetCenterLocationX(panel);
                            notSizablePanels.Add(new CloneTransformHostPanel(transPanel));
                        }
                        else
                        {
                            panel.Width = GetWhithPanel(panel);
                            resizablePanels.Add(new CloneTransformHostPanel(transPanel));
                        }
                    }
                }
                else if (rect.Left >= oldWidhtShiftCenter)
                {
                    // Crosses the horizontal centre line and lies wholly in the right half. It is
                    // shifted right as in the upper-right case, then either stretched by the
                    // height difference or, for a fixed-size type, moved by half of it.
                    panel.SetLocation(Math.Max(0, rect.Left + shiftRight),rect.Top);
                    if (isNotSizable)
                    {
                        SetCenterLocationY(panel);
                        notSizablePanels.Add(new CloneTransformHostPanel(transPanel));
                    }
                    else
                    {
                        panel.Height = GetHeightPanel(panel);
                        resizablePanels.Add(new CloneTransformHostPanel(transPanel));
                    }
                    
                }

                else if (rect.Right <= oldWidhtShiftCenter)
                {
                    //Panel2
                    if (isNotSizable)
                    {
                        // Left-half panel crossing the horizontal centre line: its x stays, and
                        // only its vertical place or its height changes.
                        SetCenterLocationY(panel);
                        notSizablePanels.Add(new CloneTransformHostPanel(transPanel));
                    }
                    else
                    {
                        panel.Height = GetHeightPanel(panel);
                        resizablePanels.Add(new CloneTransformHostPanel(transPanel));
                    }
                    
                }
                else
                {
                    //Panel5
                    if (IsNotSizableObject(panel))
                    {
                        // Crosses both centre lines: a fixed-size type moves by half of both
                        // differences, and any other panel gets both differences added to its
                        // size.
                        SetCenterLocation(panel);
                        notSizablePanels.Add(new CloneTransformHostPanel(transPanel));
                    }
                    else
                    {
                        panel.Size = new Size(GetWhithPanel(panel), GetHeightPanel(panel));
                        resizablePanels.Add(new CloneTransformHostPanel(transPanel));
                    }
                    
                }

            }

            // Both lists are passed on only after every panel has been placed.
            CheckNotSizablePannels(resizablePanels, notSizablePanels);

        }


        /// <summary>
        /// Trims panel against the other panel's current rectangle.
        /// </summary>
        private void ReducePanel(CloneTransformHostPanel notSizablePanel,CloneTransformHostPanel panel)
        {
            ReducePanel(notSizablePanel.Rect,panel);
        }

        /// <summary>
        /// Scores the share of panel that ReducePanel would remove when trimming it against
        /// notSizablePanel. For each side it measures the strip of panel outside the overlap, keeps
        /// the largest, and returns (panel.Square − that strip) / panel.Square. For a panel
        /// spanning x 0 to 100 with height 50, overlapped at x 80 to 100, the left strip is 80 × 50
        /// = 4000 and the others are 0.
        /// </summary>
        private double GetReduceSquare(CloneTransformHostPanel notSizablePanel, CloneTransformHostPanel panel)
        {
            var intersectRect = Rectangle.Intersect(panel.Rect, notSizablePanel.Rect);
            var rect = panel.Rect;
            int topSquare = intersectRect.Width * rect.Height;
            int leftSquare = intersectRect.Height * rect.Width;
            // When the overlap width × panel height equals the overlap height × panel width, and
            // that product also equals the panel height squared, that product is returned instead
            // of a ratio.
            if (topSquare == leftSquare)
            {
                // Заезд в угол
                if (topSquare == rect.Height * rect.Height)
                {
                    // Эквивалентный угол пересечения
                    return leftSquare;
                }
            }
            int shiftLeftSquare = 0;
            int shiftRightSquare = 0;
            int shiftUpSquare = 0;
            int shiftDownSquare = 0;
            if (rect.Left < intersectRect.Left)
            {
                shiftLeftSquare = (intersectRect.Left - rect.Left) * rect.Height;
            }

            if (rect.Right > intersectRect.Right)
            {
                shiftRightSquare = (rect.Right - intersectRect.Right) * rect.Height;
            }

            if (rect.Top < intersectRect.Top)
            {
                shiftUpSquare = (intersectRect.Top - rect.Top) * rect.Width;
            }

            if (rect.Bottom > intersectRect.Bottom)
            {
                shiftDownSquare = (rect.Bottom - intersectRect.Bottom) * rect.Width;
            }

            var squares = new List<int>();
            
            squares.Add(shiftLeftSquare);
            squares.Add(shiftRightSquare);
            squares.Add(shiftUpSquare);
            squares.Add(shiftDownSquare);
            // After the ascending sort, squares[3] is the largest strip, which is the part
            // ReducePanel keeps.
            squares.Sort();
            int panelSquare=panel.Square;
            var sqRate = (double) (panelSquare - squares[3])/panelSquare;
            return sqRate;

        }

        /// <summary>
        /// Shrinks panel to its largest strip outside the overlap and leaves a one-unit gap before
        /// the overlap. In the example under GetReduceSquare, the left strip wins and the width
        /// becomes 80 − 1 = 79.
        /// </summary>
        private void ReducePanel(Rectangle notSizablePanelRect, CloneTransformHostPanel panel)
        {
            var intersectRect= Rectangle.Intersect(panel.Rect, notSizablePanelRect);
            var rect = panel.Rect;
            int topSquare = intersectRect.Width*rect.Height;
            int leftSquare = intersectRect.Height*rect.Width;
            // In the same equal-products case as in GetReduceSquare, the panel is left untouched.
            if (topSquare==leftSquare)
            {
                // Заезд в угол
                if (topSquare==rect.Height*rect.Height)
                {
                    // Эквивалентный угол пересечения
                    return;
                }
            }
            int shiftLeftSquare = 0;
            int shiftRightSquare = 0;
            int shiftUpSquare = 0;
            int shiftDownSquare = 0;
            if (rect.Left < intersectRect.Left)
            {
                shiftLeftSquare = (intersectRect.Left - rect.Left)*rect.Height;
            }

            if (rect.Right > intersectRect.Right)
            {
                shiftRightSquare = (rect.Right - intersectRect.Right) * rect.Height;
            }

            if (rect.Top < intersectRect.Top)
            {
                shiftUpSquare = (intersectRect.Top - rect.Top) * rect.Width;
            }

            if (rect.Bottom > intersectRect.Bottom)
            {
                shiftDownSquare = (rect.Bottom - intersectRect.Bottom) * rect.Width;
            }

            var squares = new List<KeyValuePair<int, ShifPanel>>();
            squares.Add(new KeyValuePair<int, ShifPanel>(shiftLeftSquare, ShifLeft));
            squares.Add(new KeyValuePair<int, ShifPanel>(shiftRightSquare, ShifRight));
            squares.Add(new KeyValuePair<int, ShifPanel>(shiftUpSquare, ShifUp));
            squares.Add(new KeyValuePair<int, ShifPanel>(shiftDownSquare, ShifDown));
            // OrderByDescending is stable, so equal strips are decided in the order left, right,
            // up, down.
            squares = squares.OrderByDescending(k => k.Key).ToList();
            squares[0].Value.Invoke(panel, ref intersectRect);


        }

        /// <summary>
        /// Handles a pair that already overlapped in the old layout. When stretching made the
        /// overlap wider or taller than before, the resizable panel's edge is pulled back so the
        /// overlap returns to its old width or height. Only the resizable panel changes.
        /// </summary>
        private void CheckOldIntersectPannels(
            CloneTransformHostPanel resizablePanel,
            CloneTransformHostPanel notSizablePanel,
            ref Rectangle oldIntersectRect
            )
        {
            var panel = resizablePanel;
            var tsp = resizablePanel.Panel;
            var comp = tsp.Component;
            var newIntersectRect = Rectangle.Intersect(resizablePanel.Rect, notSizablePanel.Rect);

            if (newIntersectRect.Width > oldIntersectRect.Width)
            {
                int widthResize = newIntersectRect.Width - oldIntersectRect.Width;
                if (resizablePanel.Rect.Right == newIntersectRect.Right|| resizablePanel.Rect.Left < newIntersectRect.Left)
                {
                    //Расширение вправо, уменьшение слева
                    int padRight = notSizablePanel.Location.X + oldIntersectRect.Width;
                    // The right edge goes to the other panel's X plus the old overlap width: with
                    // X 200 and an old overlap of 20 it goes to 220, so the width becomes 220
                    // minus this panel's X.
                    int newWhidth = padRight - tsp.Location.X;
                    panel.Width = newWhidth;



                }
                else if (resizablePanel.Rect.Left == newIntersectRect.Left|| resizablePanel.Rect.Right> newIntersectRect.Right)
                {
                    //Расширение влево, уменьшение справа
                    int padLeft = notSizablePanel.Location.X + notSizablePanel.Size.Width - oldIntersectRect.Width;
                    // Keeps the panel's right edge and moves its left edge to the other panel's
                    // right edge minus the old overlap width.
                    int whidth = tsp.Location.X + tsp.Width - padLeft;
                    panel.Width = whidth;
                    tsp.SetLocation(padLeft, tsp.Location.Y);
                }

            }

            if (newIntersectRect.Height > oldIntersectRect.Height)
            {
                if (resizablePanel.Rect.Top< newIntersectRect.Top)
                {
                    // Расширение снизу, уменьшение сверху
                    int padDown = notSizablePanel.Rect.Top + oldIntersectRect.Height;
                    // The bottom edge goes to the other panel's top plus the old overlap height.
                    panel.Height = padDown - resizablePanel.Location.Y;
                }
                else if(resizablePanel.Rect.Top == newIntersectRect.Top)
                {
                    //Расширение сверху, уменьшение снизу
                    int padUp = notSizablePanel.Rect.Bottom - oldIntersectRect.Height;
                    // Keeps the bottom edge: the height shrinks by exactly how far the top moves
                    // down to padUp.
                    int shiftDown = padUp - tsp.Top;
                    panel.Height -= shiftDown;
                    tsp.SetLocation(tsp.Location.X, padUp);
                }
            }
            resizablePanel.Recalc();
        }
        /// <summary>
        /// Resolves overlaps between a stretched panel and each panel in panels. Pairs that
        /// overlapped before are limited to their old overlap, and new overlaps trim the stretched
        /// panel. Old and new states are matched through the shared host panel (the Panel
        /// reference), not through the clone objects.
        /// </summary>
        private void CheckIntersectPannels(CloneTransformHostPanel resizablePanel, List<CloneTransformHostPanel> panels)
        {
            
            var oldResizablePanel=  oldPanels.Where(p => p.Panel == resizablePanel.Panel).FirstOrDefault();

            foreach (CloneTransformHostPanel panel in panels)
            {

                if (resizablePanel.Intersect(panel))
                {
                    var oldPanel = oldPanels.Where(pl => panel.Panel == pl.Panel).FirstOrDefault();
                    if (oldResizablePanel.Intersect(oldPanel))
                    {
                        var oldIntersectRect=Rectangle.Intersect(oldResizablePanel.Rect, oldPanel.Rect);
                        CheckOldIntersectPannels(resizablePanel,panel,ref oldIntersectRect);
                    }
                    else
                    {
                            ReducePanel(panel, resizablePanel);
                    }

                    
                    
                }
               
                

            }
            // Cutting back to the new page edges comes after the overlap pass, so it overrides any
            // width or height set there.
            if (resizablePanel.Rect.Right> newPageSize.Width)
            {
                var comp = resizablePanel.Panel.Component;
                resizablePanel.Width -= resizablePanel.Rect.Right - newPageSize.Width;
                resizablePanel.Recalc();
            }
            if (resizablePanel.Rect.Bottom > newPageSize.Height)
            {
                var comp = resizablePanel.Panel.Component;
                resizablePanel.Height -= resizablePanel.Rect.Bottom - newPageSize.Height;
                resizablePanel.Recalc();
            }
            resizablePanel.Recalc();


        }

        /// <summary>
        /// Resolves overlaps among panels of one list that are new in this layout; pairs that
        /// already overlapped in oldPanels are left alone. Two fixed-size types both stay, and one
        /// fixed-size type trims the other. For two sizable panels, the one GetReduceSquare says
        /// loses the smaller share is trimmed, and on a tie checkPanel is trimmed.
        /// </summary>
        private void CheckIntersectSamePannels(CloneTransformHostPanel panel, List<CloneTransformHostPanel> panels)
        {
            var oldResizablePanel = oldPanels.Where(p => p.Panel == panel.Panel).FirstOrDefault();
            bool panelIsNotSizable = IsNotSizableObject(panel);
            foreach (CloneTransformHostPanel checkPanel in panels)
            {
                // Reference comparison of clones, so a panel is not checked against its own entry.
                if (panel!=checkPanel)
                {
                    if (panel.Intersect(checkPanel))
                    {
                        var oldPanel = oldPanels.Where(pl => checkPanel.Panel == pl.Panel).FirstOrDefault();
                        if (!oldResizablePanel.Intersect(oldPanel))
                        {
                           bool checkPanelIsNotSizable = IsNotSizableObject(checkPanel);
                            if (panelIsNotSizable & checkPanelIsNotSizable)
                            {
                                // ни та ни другая не меняются
                            }
                            else if (panelIsNotSizable) {
                                // меняется второй
                                ReducePanel(panel, checkPanel);
                            }
                            else if (checkPanelIsNotSizable)
                            {
                                // меняется первый
                                ReducePanel(checkPanel, panel);
                            }
                            else
                            {
                                //ни та ни другая не в списке заданных не изменяемых
                                var intersectRect = Rectangle.Intersect(panel.Rect, checkPanel.Rect);
                               if (GetReduceSquare(checkPanel,panel)<GetReduceSquare(panel,checkPanel))
                                {
                                    ReducePanel(checkPanel, panel);
                                }
                                else
                                {
                                    ReducePanel( panel,checkPanel);
                                }
                            }
                        }
                        
                    }
                    

                }
            }
            // Fixed-size types are not cut to the page here; sizable panels lose whatever sticks
            // out on the right and at the bottom.
            if (panelIsNotSizable)
            {
                return;
            }
            if (panel.Rect.Right > newPageSize.Width)
            {
                var comp = panel.Panel.Component;
                panel.Width -= panel.Rect.Right - newPageSize.Width;

            }
            if (panel.Rect.Bottom > newPageSize.Height)
            {
                var comp = panel.Panel.Component;
                panel.Height -= panel.Rect.Bottom - newPageSize.Height;
                panel.Recalc();
            }


        }

        /// <summary>
        /// Replaces the caller's list through ref with new clones built from the same host panels.
        /// </summary>
        private void RecalcPanels(ref List<CloneTransformHostPanel> panels)
        {
            List<CloneTransformHostPanel> newTransformPanels=new List<CloneTransformHostPanel>();
            foreach (var cloneTransformHostPanel in panels)
            {
                newTransformPanels.Add(new CloneTransformHostPanel(cloneTransformHostPanel.Panel));
            }
            panels = newTransformPanels;

        }
      

        private void CheckNotSizablePannels(List<CloneTransformHostPanel> resizablePanels, List<CloneTransformHostPanel> notSizablePanels)
        {
        }

        /// <summary>
        /// Keeps the strip right of the overlap. With the panel spanning x 0 to 100 and the overlap
        /// spanning 0 to 30, the width becomes 69 and X becomes 31, so the right edge stays at 100.
        /// </summary>
        private void ShifRight(CloneTransformHostPanel panel, ref Rectangle intersectRect)
        {
            int toLeftShift = panel.Rect.Right - intersectRect.Right;
            int shiftingX = intersectRect.Right + 1;
            var tsp = panel.Panel;
            panel.Width = toLeftShift-1;
            tsp.SetLocation(shiftingX, tsp.Location.Y);
            
        }

        
        /// <summary>
        /// Keeps the strip left of the overlap: the left edge stays, and the width ends one unit
        /// before the overlap.
        /// </summary>
        private void ShifLeft(CloneTransformHostPanel panel, ref Rectangle intersectRect)
        {
            int toRightShift = intersectRect.Left - panel.Rect.Left;
            var tsp = panel.Panel;
            
            panel.Width = toRightShift-1;
            panel.Recalc();

        }

        /// <summary>
        /// Keeps the strip above the overlap: the top stays, and the height ends one unit before
        /// the overlap.
        /// </summary>
        private void ShifUp(CloneTransformHostPanel panel, ref Rectangle intersectRect)
        {
            int toDownShift = intersectRect.Top - panel.Rect.Top;
            var tsp = panel.Panel;

            panel.Height = toDownShift-1;
            panel.Recalc();

        }
        /// <summary>
        /// Keeps the strip below the overlap: the top moves to one past the overlap's bottom, and
        /// the bottom edge stays where it was.
        /// </summary>
        private void ShifDown(CloneTransformHostPanel panel, ref Rectangle intersectRect)
        {
            int toUpShift = panel.Rect.Bottom - intersectRect.Bottom;
            int shiftDown = intersectRect.Bottom + 1;
            var tsp = panel.Panel;
            panel.Height = toUpShift-1;
            tsp.SetLocation(tsp.Location.X, shiftDown);
            panel.Recalc();
        }
        /// <summary>
        /// Snapshot and placement happen in one call; the page size itself is not changed here.
        /// </summary>
        public static void Resize(GlyphDesignerPage page, Size newSize)
        {
            
            var resizer=new ResizerPanels(page, newSize);
            
            resizer.SetNewLocation();
        }

        /// <summary>
        /// The page a label is printed on (written from its caller, the print server's PrintingRaw): with auto
        /// resize set and the label's size (mm) given, the page takes that size and its panels keep their places in
        /// proportion; else the page as it is.
        /// </summary>
        public static DesignPageInfo CheckPageAutoResize(DesignPageInfo designPageInfo, Alnotor.Printing.Labels.PrintLabelSettings printLabelSettings)
        {
            if (printLabelSettings.PageAutoResize != true || printLabelSettings.SizeLabel == null)
                return designPageInfo;
            var info = designPageInfo.PrintingPageInfo;
            var oldSize = info.GetRealSize();
            // Multiplying by 100 / 25.4 turns millimetres into hundredths of an inch, rounded up.
            // A 50 mm width gives 50 × 100 / 25.4 ≈ 196.9, so 197.
            var newSize = new Size((int)Math.Ceiling(printLabelSettings.SizeLabel.Value.Width * 100 / 25.4f),
                (int)Math.Ceiling(printLabelSettings.SizeLabel.Value.Height * 100 / 25.4f));
            foreach (TransformationPanelInfo panel in designPageInfo.Panels)
            {
                var b = panel.Bounds;
                // Only X and Y are scaled and each panel keeps its width and height. With an old
                // width of 400 and a new width of 200, a panel at X 150 moves to X 75.
                panel.Bounds = new Special.Drawing.Rectangle(b.X * newSize.Width / oldSize.Width, b.Y * newSize.Height / oldSize.Height, b.Width, b.Height);
            }
            // In landscape, Width and Height are stored swapped relative to the label size. The
            // info is changed in place and the same instance is returned.
            info.Width = info.Landscape ? newSize.Height : newSize.Width;
            info.Height = info.Landscape ? newSize.Width : newSize.Height;
            return designPageInfo;
        }

    }
}
