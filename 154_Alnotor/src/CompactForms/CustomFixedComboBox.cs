/*
 * A user control that paints one selected string with a scroll-style arrow button at its right
 * edge, and shows a borderless list of items in a separate window on the owner form when opened.
 * CreateDropDown builds the drop window and its ListBox once, and later opens reuse them. DropDown
 * sizes the window from the first VisibleItemCount items, places it below or above the control in
 * OwnerForm client coordinates, and wires click and Return-key handlers; those handlers raise
 * ItemSelected, repaint and close the list. On its first ParentChanged, if a parent is set, the
 * control opens its list at once. Painting goes through the static Draw, which fills the area
 * white, draws the text through GDI DrawText and blits a button bitmap drawn with
 * DrawFrameControl; the button width is a system metric cached in a static field.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using ListBox = Alnotor.CompactForms.ListBox;
using ColumnHeader = Alnotor.CompactForms.ColumnHeader;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// Public members do no argument checks. A null or empty ListItems makes DropDown return early,
	/// because the measured height is zero.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")] 
	public class CustomFixedComboBox : System.Windows.Forms.UserControl
	{
		//fix padding
		int _leftParentPadding=0;
		int _rightParentPadding=0;
		int _topParentPadding=0;
		int _bottomParentPadding=0;

		public CustomFixedComboBox()
		    : base()
		{

            // The handler unsubscribes itself, so this setup runs on the first ParentChanged only.
            this.ParentChanged += new EventHandler(CustomFixedComboBox_ParentChanged);
		}
		/// <summary>
		/// This caps how many items add to the list height; more items than this are reached by
		/// scrolling the list. The default is 6.
		/// </summary>
		int _visibleItemCount=6;

        /// <summary>
        /// This is the inset of the list box from the drop window's left edge. The list width
        /// shrinks by the same amount, so the right edges still line up.
        /// </summary>
        int _dropListLeftPadding = 1;
        public int DropListLeftPadding
        {
            get { return _dropListLeftPadding; }
            set { _dropListLeftPadding = value; }
        }

        /// <summary>
        /// This int is passed straight to the native SetTextColor while the control is enabled.
        /// </summary>
        int _textColor;
        public int TextColor
        {
            get { return _textColor; }
            set { _textColor = value; }
        }

        /// <summary>
        /// Painting uses this value instead of TextColor whenever Enabled is false.
        /// </summary>
        int _disabledTextColor;
        public int DisabledTextColor
        {
            get { return _disabledTextColor; }
            set { _disabledTextColor = value; }
        }
        /// <summary>
        /// The same collection reference is handed to the drop list on every DropDown.
        /// </summary>
        ListBox.ListItemCollection _listItems;
		/// <summary>
		/// The four paddings are extra pixels around the client area. Left and right widen the drop
		/// list and move it left by LeftParentPadding. Top and bottom move its vertical placement.
		/// All four enlarge the rectangle that Draw uses for the button.
		/// </summary>
		public int LeftParentPadding
		{
			get{return _leftParentPadding;}
			set{_leftParentPadding=value;}
		}
		public int RightParentPadding
		{
			get{return _rightParentPadding;}
			set{_rightParentPadding=value;}
		}
		public int TopParentPadding
		{
			get{return _topParentPadding;}
			set{_topParentPadding=value;}
		}
		public int BottomParentPadding
		{
			get{return _bottomParentPadding;}
			set{_bottomParentPadding=value;}
		}
		/// <summary>
		/// The setter stores only the reference. A list that is already open keeps showing the old
		/// items until the next DropDown.
		/// </summary>
		public ListBox.ListItemCollection ListItems
		{
			get
			{
				return _listItems;
			}
			set
			{
				if( _listItems!=value)
				{
					_listItems=value; 
                    
				}
			}
		}

		/// <summary>
		/// No range check. Zero or a negative value gives a measured height of zero, so DropDown
		/// opens nothing.
		/// </summary>
		public int VisibleItemCount
		{
			get
			{
				return _visibleItemCount;
			}
			set
			{
				_visibleItemCount=value;
			}
		}
        /// <summary>
        /// CreateDropDown creates this window on first use. OnHandleDestroyed disposes it and sets
        /// it back to null.
        /// </summary>
        DropDownParentWindow _dropWindow;
		/// <summary>
		/// "Open" means the drop window is attached to a parent. CloseDropDown detaches it but does
		/// not dispose it.
		/// </summary>
		public bool IsDropedDown
		{
			get
			{
				if(_dropWindow==null)return false;
				return _dropWindow.Parent!=null;
			}
		}
		
		private ListBox _dropListBox;

		public void DropDown()
		{
			// Returning here stops a second open from moving the window again and from adding
			// handlers twice.
			if(IsDropedDown)return;
			CreateDropDown();


            
			// The list is measured across the control width plus both side paddings. For example,
			// a width of 100 with paddings of 3 and 4 is measured at 107, and the window is 109
			// wide.
			int width=this.ClientRectangle.Width+LeftParentPadding+RightParentPadding;
			int height=MeasureDropDownHeight(width);
			if(height<=0)return;
			Size dropSize=new Size(this.ClientRectangle.Width+LeftParentPadding+RightParentPadding+2,height);

			// This compares the control's Bounds in parent coordinates, plus a 4-pixel gap and the
			// list height, with the primary screen height. If the list would pass the screen
			// bottom, it opens above the control.
			int bottom=this.Bounds.Bottom+4+dropSize.Height;
			int y;
			int x=this.Bounds.Left;
			int dy=-1;
			if(bottom>System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height)
			{
				// Above the control: Top 200, height 60 and TopParentPadding 2 give dy =
				// 200-4-60-2 = 134.
				dy=this.Bounds.Top-4-height-TopParentPadding;
			}
			else 
			{
				dy=this.Bounds.Bottom + 4 +BottomParentPadding;
			}
			// The point starts in the parent's client coordinates. It goes to screen coordinates
			// and then to OwnerForm client coordinates, because the drop window is parented to
			// OwnerForm. Both Parent and FormStack.OwnerForm must be set at this point.
			Win32Native.POINT position=new Win32Native.POINT(x,dy);
			Win32Native.ClientToScreen(this.Parent.Handle,ref position);
		    Win32Native.ScreenToClient(FormStack.OwnerForm.Handle,ref position);
			int selectedIndex=0;
			if(_listItems.Count<=0)selectedIndex=-1;
			_dropListBox.SetItemsCollection(_listItems,selectedIndex);
            
			//fix padding
			//list-box area += Padding
			//align with text

			position.x-=LeftParentPadding;

			// Attaching the parent is what makes IsDropedDown true. BringToFront keeps the list
			// above the form's other children.
			_dropWindow.Parent=FormStack.OwnerForm;
			_dropWindow.Bounds=new Rectangle(position.x,position.y,dropSize.Width,dropSize.Height);
			_dropWindow.BringToFront();
			// The list box fills the whole drop window except the DropListLeftPadding strip on the
			// left.
			_dropListBox.Bounds=new Rectangle(_dropWindow.ClientRectangle.Left+DropListLeftPadding,_dropWindow.ClientRectangle.Top,_dropWindow.ClientRectangle.Width-DropListLeftPadding,_dropWindow.ClientRectangle.Height);
			// Removing before adding keeps exactly one subscription across repeated opens. The
			// handler moves focus to the list after its first paint.
			_dropListBox.FirstPaintEvent-=_dropListBox_FirstPaintEvent;
			_dropListBox.FirstPaintEvent+=_dropListBox_FirstPaintEvent;
            
			_dropListBox.StartFirstPaintWatching();	
			// The same remove-then-add pattern keeps key and click handling single. CloseDropDown
			// removes these two again.
			_dropListBox.KeyDown -= this._dropListBox_KeyDown;
			_dropListBox.ItemClick-=_dropListBox_ItemClick;
			_dropListBox.KeyDown += this._dropListBox_KeyDown;
			_dropListBox.ItemClick+=_dropListBox_ItemClick;

		}
		
		/// <summary>
		/// The window and list are only detached, so the next DropDown reuses them. The first-paint
		/// handler removes itself and is not touched here.
		/// </summary>
		public void CloseDropDown()
		{
			if(!IsDropedDown)return;
			_dropListBox.KeyDown -= this._dropListBox_KeyDown;
			_dropListBox.ItemClick-=_dropListBox_ItemClick;
			_dropWindow.Parent=null;
		}
		/// <summary>
		/// Reading this property creates the list if needed, so callers can configure it before the
		/// first open.
		/// </summary>
		public ListBox DropListBoxControl
		{
			get
			{CreateDropDown();
				return _dropListBox;
			}
		}

		/// <summary>
		/// Returns -1 until the list exists. After that it is the list's own selection.
		/// </summary>
		public int SelectedIndex
		{
			get
			{
				if(_dropListBox==null)return -1;
				return _dropListBox.SelectedIndex;
			}
		}

		public event EventHandler ItemSelected;

		/// <summary>
		/// Only painting reads this text. Picking an item in the list does not change it inside
		/// this class.
		/// </summary>
		string _selectedString;
		public string SelectedString
		{
			get
			{
				return _selectedString;
			}
			set
			{
				_selectedString=value;
			}
		}

		/// <summary>
		/// ItemSelected is raised while the list is still open, so handlers can read SelectedIndex.
		/// Only then is the list closed.
		/// </summary>
		private void _dropListBox_ItemClick(object sender, EventArgs e)
		{
			if(ItemSelected!=null)ItemSelected(this,e);
			this.Invalidate();
			this.CloseDropDown();
		}

		private void _dropListBox_KeyDown(object sender, KeyEventArgs e)
		{
            // Only Return selects. Other keys are left to the list box for navigation.
            if (e.KeyCode != Keys.Return)
                return;
            if (ItemSelected != null)
                ItemSelected(this, e);
            this.Invalidate();
            this.CloseDropDown();
		}

        /// <summary>
        /// A one-shot handler: it unsubscribes itself, then focuses the list so keyboard input
        /// reaches it.
        /// </summary>
        private void _dropListBox_FirstPaintEvent(object sender, EventArgs e)
		{
			_dropListBox.FirstPaintEvent -= this._dropListBox_FirstPaintEvent;
			(sender as Control).Focus();
		}

		/// <summary>
		/// Safe to call more than once, because it returns once the window exists. The list takes
		/// this control's Font only here, so later font changes do not reach it.
		/// </summary>
		private void CreateDropDown()
		{
			if(_dropWindow!=null)return;
			_dropWindow=new DropDownParentWindow();
			_dropWindow.Name="DropDownListParent";
			_dropWindow.Text="DropDownListParent";
			_dropWindow.BackColor=Color.White;
			_dropListBox=new ListBox();
			_dropListBox.Font=this.Font;
			_dropListBox.DrawBorder=false;
			_dropListBox.ItemClickOnlyAfterFocus=false;
			_dropListBox.BackColor=Color.White;
			// One header sized at 100 percent gives a single column that spans the full list
			// width.
			_dropListBox.Headers.Add(new ColumnHeader("",new Length(100,LengthUnits.Percents)));
			_dropListBox.Parent=_dropWindow;
		}


		/// <summary>
		/// Unsubscribing first makes this run once. If the first parent change leaves Parent null,
		/// no later parent will trigger the automatic open.
		/// </summary>
		private void CustomFixedComboBox_ParentChanged(object sender, EventArgs e)
		{
			this.ParentChanged-=CustomFixedComboBox_ParentChanged;
			if(this.Parent!=null)
			{			
                InitializeTextBoxChild();
                DropDown();
			}
		}

		/// <summary>
		/// In the shown code, this only makes sure the static button width is loaded.
		/// </summary>
		private void InitializeTextBoxChild()
		{
			InitializeButtonCX();
		}

        /// <summary>
        /// The base handler runs first. The drop window is then detached and disposed, and any
        /// exception from that is swallowed.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            try
            {
                if (_dropWindow == null) return;
                _dropWindow.Parent = null;
                _dropWindow.Dispose();
                _dropWindow = null;

            }
            catch { }
        }

        /// <summary>
        /// Adds up the heights of the first min(VisibleItemCount, Count) items at the given width
        /// and rounds up. For example, three items of 18.5 with a cap of 6 give 55.5, which becomes
        /// 56. It returns 0 when the items or the list are missing, and DropDown treats that as
        /// "don't open".
        /// </summary>
        int MeasureDropDownHeight(int width)
		{
			if(_listItems==null || _listItems.Count<=0 || _dropListBox==null)return 0;
			int total=Math.Min(VisibleItemCount,_listItems.Count);
			float sizeH=0;
			// The list's current paint data gets the drop width, so item sizes are measured as
			// they will be laid out in the list.
			ListBox.PaintItemData data=ListBox.PaintItemData.Current(_dropListBox);
			data.ItemWidth=width;
            for (int i = 0; i < total; i++)
            {
                SizeF itemSize = _listItems[i].GetItemSize(data);
                sizeH += itemSize.Height;
            }
            return (int)Math.Ceiling(sizeH);
		}

        /// <summary>
        /// IsDropedDown is passed as the pressed state of the button, and the disabled color is
        /// chosen when Enabled is false.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            CustomFixedComboBox.Draw(e.Graphics, ClientRectangle, SelectedString, Font,
                Enabled ? TextColor : DisabledTextColor, LeftParentPadding, TopParentPadding, RightParentPadding, BottomParentPadding, IsDropedDown, !Enabled);
        }

        #region Static part

        /// <summary>
        /// -1 means "not read yet". One value is shared by all instances, and it is read once from
        /// the native GetSystemMetrics.
        /// </summary>
        static int _buttonCX = -1;

        static void InitializeButtonCX()
        {
            if (_buttonCX < 0)
                _buttonCX = GetSystemMetricsInt(2/*SM_CXVSCROLL*/);
        }

        /// <summary>
        /// Draws through the Graphics HDC. A copy of the font is turned into an HFONT, selected in,
        /// then swapped back and deleted before the HDC is released. The text starts 2 pixels in
        /// from the left. textAlign is fixed to Left here, so only the single-line and no-prefix
        /// flags apply.
        /// </summary>
        static void DrawSelectedText(Graphics g, Rectangle rect, Font fnt, string str, int textColor)
        {
            if (string.IsNullOrEmpty(str))
                return;

            //
            // NOTE: mimic ComboBox.OnPaint
            //
            HorizontalAlignment textAlign = HorizontalAlignment.Left;
            IntPtr hdc = g.GetHdc();
            NativeMethods.RECT textRect = new NativeMethods.RECT();
            textRect.left = rect.Left + 2;
            textRect.top = rect.Top;
            textRect.right = rect.Right;
            textRect.bottom = rect.Bottom;
            using (Font ff = new Font(fnt, fnt.Style))
            {
                IntPtr hfnt = ff.ToHfont();
                IntPtr prevFont = SelectObjectInt(hdc, hfnt);
                SetTextColorInt(hdc, textColor);
                uint flags = 0
                    | 0x00000020/*DT_SINGLELINE*/
                    | 0x00000800/*DT_NOPREFIX*/;
                switch (textAlign)
                {
                    case HorizontalAlignment.Left:
                        // DT_LEFT is 0
                        break;
                    case HorizontalAlignment.Right:
                        flags |= 0x00000002/*DT_RIGHT*/;
                        break;
                    case HorizontalAlignment.Center:
                        flags |= 0x00000001/*DT_CENTER*/;
                        textRect.left--;
                        break;
                }
                // With no-prefix set, an ampersand is drawn as-is and does not underline the next
                // character.
                DrawTextInt(hdc, str, str.Length, ref textRect, flags);
                SelectObjectInt(hdc, prevFont);
                DeleteObjectInt(hfnt);
                g.ReleaseHdc(hdc);
            }
        }

        /// <summary>
        /// The text uses the unpadded rectangle. The rectangle then grows by the paddings while
        /// Left and Top stay fixed. With width 100 and left and right paddings of 2 each, the
        /// button's right edge moves from 100 to 104.
        /// </summary>
        public static void Draw(Graphics g, Rectangle rect, String selectedString, Font fnt, int textColor, int paddingLeft, int paddingTop, int paddingRight, int paddingBottom, bool droped, bool disabled)
        {
            InitializeButtonCX();

            //
            // NOTE: clean window area
            //
            using (SolidBrush bkgnd = new SolidBrush(System.Drawing.Color.White))
                g.FillRectangle(bkgnd, rect);

            //
            // NOTE: draw text
            //
            DrawSelectedText(g, rect, fnt, selectedString, textColor);

            rect.Height += paddingBottom + paddingTop;
            rect.Width += paddingLeft + paddingRight;

            //
            // NOTE: draw push button
            //
            DrawButton(g, rect, droped, disabled);

        }

        /// <summary>
        /// Builds a bitmap that is the cached system width wide and the rectangle's height tall,
        /// then draws it flush with the rectangle's right edge. dx and dy are 0, so the whole
        /// bitmap is copied.
        /// </summary>
        public static void DrawButton(Graphics g, Rectangle rect, bool pushed, bool disabled)
        {
            InitializeButtonCX();
            int cx = _buttonCX;
            int cy = rect.Height;
            using (Bitmap bitmap = GetDrawingButton(cx, cy, pushed, disabled))
            {
                int dx = 0;
                int dy = 0;
                g.DrawImage(bitmap/*image*/
                    ,
                    rect.Right - cx/*destRect.X*/,
                     rect.Top + dy/*destRect.Y*/,
                    new Rectangle(dx/*destRect.X*/, dy/*destRect.Y*/, cx - dx * 2/*destRect.Width*/, cy - dy * 2/*destRect.Height*/)/*srcRect*/,
                    GraphicsUnit.Pixel/*srcUnit*/
                    );
            }
        }

        /// <summary>
        /// The bitmap goes back to the caller, which disposes it. When both disabled and pushed are
        /// set, only the disabled flag is added.
        /// </summary>
        static Bitmap GetDrawingButton(int cx, int cy, bool pushed, bool disabled)
        {

            Bitmap bitmap = new Bitmap(cx, cy, PixelFormat.Format16bppRgb555);
            int frameState = (int)0x5;/*DFCS_SCROLLCOMBOBOX*/
            if (disabled)
                frameState |= 0x0100/*DFCS_INACTIVE*/;
            else if (pushed)
                frameState |= 0x0200/*DFCS_PUSHED*/;

            // Of the three renderers in this class, only this one is called here.
            RenderButtonWinCE(bitmap, cx, cy, pushed, disabled, frameState);


            return bitmap;
        }

        /// <summary>
        /// The pushed flag is cleared before drawing. The frame rectangle is one pixel larger than
        /// the bitmap on the right and bottom, and the extra pixel falls outside the bitmap.
        /// </summary>
        static void RenderButtonWinCE(Bitmap bitmap, int cx, int cy, bool pushed, bool disabled, int frameState)
        {
            NativeMethods.RECT rc = new NativeMethods.RECT();
            rc.left = 0;
            rc.top = 0;
            rc.right = cx;
            rc.bottom = cy;

            //
            // NOTE: don't use DFCS_FLAT nor DFCS_PUSHED
            //
            pushed = false;
            frameState &= ~(int)(0x0200/*DFCS_PUSHED*/);

            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                using (SolidBrush bkgnd = new SolidBrush(System.Drawing.Color.White))
                    graphics.FillRectangle(bkgnd, 0, 0, cx, cy);

                rc.right += 1;
                rc.bottom += 1;
                IntPtr dc = graphics.GetHdc();
                DrawFrameControlInt(dc, ref rc, 3/*DFC_SCROLL*/, frameState);
                graphics.ReleaseHdc(dc);
            }
        }
        /// <summary>
        /// When pushed, this draws the native frame the same way as RenderButtonWinCE. Otherwise it
        /// draws a filled triangle on white. For cx 13 and cy 20 the points are (3,8), (10,8) and
        /// (6,12).
        /// </summary>
        static void RenderButtonWM6x(Bitmap bitmap, int cx, int cy, bool pushed, bool disabled, int frameState)
        {
            NativeMethods.RECT rc = new NativeMethods.RECT();
            rc.left = 0;
            rc.top = 0;
            rc.right = cx;
            rc.bottom = cy;
            if (pushed)
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    using (SolidBrush bkgnd = new SolidBrush(System.Drawing.Color.White))
                        graphics.FillRectangle(bkgnd, 0, 0, cx, cy);
                    rc.right += 1;
                    rc.bottom += 1;
                    IntPtr dc = graphics.GetHdc();
                    DrawFrameControlInt(dc, ref rc, 3/*DFC_SCROLL*/, frameState);
                    graphics.ReleaseHdc(dc);
                    return;
                }
            }

            Color arrowColor = Color.Black;
            if (disabled)
                arrowColor = Color.FromArgb(189, 190, 189);

            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                using (SolidBrush bkgrnd = new SolidBrush(System.Drawing.Color.White))
                using (SolidBrush arrowBrush = new SolidBrush(arrowColor))
                {
                    graphics.FillRectangle(bkgrnd, 0, 0, cx, cy);
                    System.Drawing.Point[] arrow = new Point[]{
                        new Point((cx-7)/2, (cy - 4) / 2),
                        new Point((cx-7)/2+7, (cy - 4) / 2),
                        new Point(cx/2, (cy - 4) / 2 + 4)
                    };
                    graphics.FillPolygon(arrowBrush, arrow);

                }
            }
        }

        /// <summary>
        /// When pushed, this draws the native frame at the exact bitmap size, without the one-pixel
        /// enlargement.
        /// </summary>
        static void RenderButtonWM653(Bitmap bitmap, int cx, int cy, bool pushed, bool disabled, int frameState)
        {
            NativeMethods.RECT rc = new NativeMethods.RECT();
            rc.left = 0;
            rc.top = 0;
            rc.right = cx;
            rc.bottom = cy;
            if (pushed)
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    using (SolidBrush bkgnd = new SolidBrush(System.Drawing.Color.White))
                    {
                        graphics.FillRectangle(bkgnd, 0, 0, cx, cy);
                        IntPtr dc = graphics.GetHdc();
                        DrawFrameControlInt(dc, ref rc, 3/*DFC_SCROLL*/, frameState);
                        graphics.ReleaseHdc(dc);

                        return;
                    }
                }
            }

            // The frame is drawn into both bitmap and bitmap2. Bitmap is copied onto white bitmap1
            // with hilite1 as the transparent color, then back with hilite2. Finally, the inner
            // region inset by 5 pixels is copied from bitmap2 with -1 as the transparent color.
            int hilite1 = Color.FromArgb(222, 219, 222).ToArgb();
            int hilite2 = Color.FromArgb(222, 223, 222).ToArgb();
            using (Bitmap bitmap1 = new Bitmap(cx, cy, PixelFormat.Format16bppRgb555))
            using (Bitmap bitmap2 = new Bitmap(cx, cy, PixelFormat.Format16bppRgb555))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Graphics graphics1 = Graphics.FromImage(bitmap1))
            using (Graphics graphics2 = Graphics.FromImage(bitmap2))
            using (SolidBrush bkgnd = new SolidBrush(System.Drawing.Color.White))
            {
                graphics1.FillRectangle(bkgnd, 0, 0, cx, cy);
                graphics.FillRectangle(bkgnd, 0, 0, cx, cy);
                IntPtr dc1 = graphics1.GetHdc();
                IntPtr dc = graphics.GetHdc();
                IntPtr dc2 = graphics2.GetHdc();
                DrawFrameControlInt(dc, ref rc, 3/*DFC_SCROLL*/, frameState);
                DrawFrameControlInt(dc2, ref rc, 3/*DFC_SCROLL*/, frameState);
                TransparentImageInt(dc1, 0, 0, cx, cy, dc, 0, 0, cx, cy, hilite1);
                TransparentImageInt(dc, 0, 0, cx, cy, dc1, 0, 0, cx, cy, hilite2);

                int dx = 5;
                int dy = 5;
                TransparentImageInt(dc, dx, dy, cx - 2 * dx, cy - 2 * dy, dc2, dx, dy, cx - 2 * dx, cy - 2 * dy, -1);

                graphics1.ReleaseHdc(dc1);
                graphics.ReleaseHdc(dc);
                graphics2.ReleaseHdc(dc2);
            }
        }

        /// <summary>
        /// The wrappers below copy NativeMethods.RECT into Win32Native.RECT field by field. The
        /// rectangle from the native call is not copied back into rc.
        /// </summary>
        static void DrawFrameControlInt(IntPtr hdc, ref NativeMethods.RECT rc, int type, int state)
        {
            Win32Native.RECT rect = new Win32Native.RECT();
            rect.Left = rc.left;
            rect.Top = rc.top;
            rect.Right = rc.right;
            rect.Bottom = rc.bottom;
            Win32Native.DrawFrameControl(hdc, ref rect, type, state);
        }

        static void DrawTextInt(IntPtr hdc, string str, int length, ref NativeMethods.RECT rc, uint dtStyle)
        {
            Win32Native.RECT rect = new Win32Native.RECT();
            rect.Left = rc.left;
            rect.Top = rc.top;
            rect.Right = rc.right;
            rect.Bottom = rc.bottom;
            Win32Native.DrawText(hdc, str, length, ref rect, dtStyle);
        }

        static IntPtr SelectObjectInt(IntPtr hdc, IntPtr hobj)
        {
            return Win32Native.SelectObject(hdc, hobj);
        }

        static void DeleteObjectInt(IntPtr hobj)
        {
            Win32Native.DeleteObject(hobj);
        }

        static int TransparentImageInt(IntPtr hdc, int DstX, int DstY, int DstCx, int DstCy, IntPtr hSrc, int SrcX, int SrcY, int SrcCx, int SrcCy, int TransparentColor)
        {
            return Win32Native.TransparentImage(hdc, DstX, DstY, DstCx, DstCy, hSrc, SrcX, SrcY, SrcCx, SrcCy, TransparentColor);
        }

        static int SetTextColorInt(IntPtr hDC, int cColor)
        {
            return Win32Native.SetTextColor(hDC, cColor);

        }
        static int GetSystemMetricsInt(int sm)
        {
            return Win32Native.GetSystemMetrics(sm);
        }
        #endregion

	}

    /// <summary>
    /// After the handle exists, this reads the window value at index -16 and writes it back with
    /// one more bit set.
    /// </summary>
    internal class DropDownParentWindow : System.Windows.Forms.Control
    {
        public DropDownParentWindow()
        {
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            int value = Win32Native.GetWindowLong(Handle, -16);
            Win32Native.SetWindowLong(Handle, -16, value | 0x00800000);
        }
    }

}
