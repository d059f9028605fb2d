/*
 * A bordered selection frame whose child sizing grips follow its border width, selection rules,
 * secondary flag and visibility. A left-button press starts a move: BeginMoving records the mouse
 * position, hides the grips, switches to a thick black frame and captures input; each mouse move
 * then publishes the offset since the previous move as Delta through the Moving event; releasing
 * the button restores the grips and frame.
 */
using System;
using System.Windows.Forms;
using Special.Gui;
using Special.Design;

namespace Alnotor.GlyphDesigner
{
	public class SimpleSelectionBox : BorderGlyph, IBoundsLimitedControl
	{
		public SimpleSelectionBox()
		{
			InitializeComponent();
            // Applies the default All rules so the move flag and any grips match them from the
            // start.
            this.UpdateSelectionRules();
		}

		/// <summary>
		/// Grips are squares with sides equal to the border width, kept in step here and when a
		/// grip is added later.
		/// </summary>
		protected override void OnBorderWidthChanged ()
		{
			foreach(Glyph g in Children)
			{
				if(g is SizingGrip)
				{
					((SizingGrip)g).Size = new System.Drawing.Size(BorderWidth, BorderWidth);
				}
			}
			base.OnBorderWidthChanged ();
		}

		protected override void OnGlyphAdded (GlyphEventArgs e)
		{
			base.OnGlyphAdded(e);
			if(e.Glyph is SizingGrip)
			{
				((SizingGrip)e.Glyph).Size = new System.Drawing.Size(BorderWidth, BorderWidth);
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.BorderWidth = 5;
			this.Cursor = System.Windows.Forms.Cursors.SizeAll;
		}
		#endregion
		
		protected virtual void OnSelectionRulesChanged()
		{
			UpdateSelectionRules();			
		}

		protected void UpdateSelectionRules()
		{
			foreach (Glyph g in Children)
				if(g is SizingGrip)
					((SizingGrip)g).UpdateState(this.selectionRules);

			// OR-ing Moveable in and comparing tests that bit: moving is allowed only when the
			// rules include it.
			if ((selectionRules | SelectionRules.Moveable) == selectionRules)
				allowMove = true;
			else
				allowMove = false;
		}

		private SelectionRules selectionRules = SelectionRules.All;
		public SelectionRules SelectionRules
		{
			get
			{
				return selectionRules;
			}
			set
			{
				if(selectionRules != value)
				{
					selectionRules = value;
					OnSelectionRulesChanged();
				}
			}
		}
		/// <summary>
		/// Bounds shrunk by the border width on each side; e.g. bounds 0,0,100,60 with border 5
		/// give 5,5,90,50. The setter grows the value back so the frame surrounds the given area.
		/// </summary>
		public System.Drawing.Rectangle InnerArea
		{
			get
			{
				System.Drawing.Rectangle rect = Bounds;
				rect.Inflate(-BorderWidth, -BorderWidth);
				return rect;
			}
			set
			{
				if(this.InnerArea != value)
				{
					value.Inflate(BorderWidth, BorderWidth);
					this.Bounds = value;
				}
			}
		}
			
		private bool secondary = false;
		protected virtual void OnSecondaryChanged()
		{
			foreach (Glyph g in Children)
				if(g is SizingGrip)
					((SizingGrip)g).Secondary = secondary;
		}
		public bool Secondary
		{
			get
			{
				return secondary;
			}
			set
			{
				if(secondary != value)
				{
					secondary = value;
					OnSecondaryChanged();
				}
			}
		}
		
		
		private int rememberedBorderWidth;
		private System.Drawing.Color rememberedBorderColor;
		private bool blackFrameStyle;
		/// <summary>
		/// Entering the black style saves the current border width and colour before setting a
		/// 3-wide black border; leaving restores them. Grips show only while the frame is visible
		/// and the black style is off.
		/// </summary>
		protected void OnBlackFrameStyleChanged()
		{
			bool visible = frameVisible && !blackFrameStyle;
			foreach (Glyph h in Children)
			{
				if(h is SizingGrip)
					h.Visible = visible;
			}
			if(blackFrameStyle)
			{
				rememberedBorderWidth = BorderWidth;
				rememberedBorderColor = BorderColor;
				this.BorderWidth = 3;
				BorderColor = System.Drawing.Color.Black;
			}
			else
			{
				BorderWidth = rememberedBorderWidth;
				BorderColor = rememberedBorderColor;
			}
		}
		public bool BlackFrameStyle
		{
			get
			{
				return blackFrameStyle;
			}
			set
			{
				if(blackFrameStyle != value)
				{
					blackFrameStyle = value;
					OnBlackFrameStyleChanged();
				}
			}
		}

		/// <summary>
		/// Becomes Moving in OnBeginMoving and Normal in OnEndMoving.
		/// </summary>
		SelectionBoxState state;
		public SelectionBoxState State
		{
			get
			{
				return state;
			}
		}

		private bool frameVisible = true;
		public bool FrameVisible
		{
			get
			{
				return frameVisible;
			}
			set
			{
				if(frameVisible != value)
				{
					frameVisible = value;
					OnFrameVisibleChanged();
				}
			}
		}
		
		protected virtual void OnFrameVisibleChanged()
		{
			Invalidate();
		}

		public override bool ContainsPoint(System.Drawing.Point point)
		{
			// With the frame hidden, any point in the client area counts as a hit.
			if(FrameVisible)
				return base.ContainsPoint (point);
			else
				return ClientRectangle.Contains(point);
		}
		
		protected override void Render (Special.Gui.RenderingPaintEventArgs e)
		{
			// The black frame is drawn even when the normal frame is hidden, so a move stays
			// visible.
			if(frameVisible || blackFrameStyle)
				base.Render (e);
		}

		public event EventHandler MovingStarted;
		public event EventHandler MovingEnds;

		bool allowMove = true;
		
		public void BeginMoving(System.Drawing.Point point)
		{
			// Refused when the selection rules exclude Moveable; the pick point then comes from
			// Input.MousePosition, the same source OnMouseMove measures against.
			if(!allowMove)
				return;
			boundsChangingInfo.Enabled = true;
			boundsChangingInfo.PickPoint = Input.MousePosition;
			boundsChangingInfo.RememberedBounds = Bounds;

			foreach (Glyph h in Children)
				if(h is SizingGrip)
					h.Visible = false;
			BlackFrameStyle = true;
			BringToFront();
			Input.SetCapture(this);
			OnBeginMoving();
		}
		
		protected virtual void OnBeginMoving()
		{
			state = SelectionBoxState.Moving;
			if(MovingStarted != null)
			{
				MovingStarted(this, EventArgs.Empty);
			}
		}


		private BoundsChangingInfo boundsChangingInfo = new BoundsChangingInfo(false);

		public void EndMoving(System.Drawing.Point point)
		{
			boundsChangingInfo.Enabled = false;
			foreach (Glyph h in Children)
				if(h is SizingGrip)
					h.Visible = true;

			BlackFrameStyle = false;
			OnEndMoving();
		}
		
		protected virtual void OnEndMoving()	
		{
			state = SelectionBoxState.Normal;
			if(MovingEnds != null)
			{
				MovingEnds(this, EventArgs.Empty);
			}
		}

		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseDown (e);
			if (e.Button == MouseButtons.Left)
				this.BeginMoving(new System.Drawing.Point(e.X, e.Y));
		}

		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseUp (e);

			// Ends a move only if one was started, so a release after a refused BeginMoving does
			// nothing.
			if (e.Button == MouseButtons.Left && boundsChangingInfo.Enabled)
				this.EndMoving(new System.Drawing.Point(e.X, e.Y));
		}


		System.Drawing.Size delta = System.Drawing.Size.Empty;

		public System.Drawing.Size Delta
		{
			get { return delta; }
		}

		public event EventHandler Moving;

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if(boundsChangingInfo.Enabled)
			{
				// Delta is the mouse travel since the previous move event, not since the press:
				// moves from (100,100) to (104,98) then to (110,98) give (4,-2) then (6,0),
				// because the pick point advances each time.
				delta = new System.Drawing.Size(Input.MousePosition.X - boundsChangingInfo.PickPoint.X, 
					Input.MousePosition.Y - boundsChangingInfo.PickPoint.Y);
				boundsChangingInfo.PickPoint = Input.MousePosition;
				
				if(Moving != null)
				{
					Moving(this, EventArgs.Empty);
				}
				// Cleared after the event, so Delta is non-empty only while Moving handlers run.
				delta = System.Drawing.Size.Empty;
			}
			base.OnMouseMove (e);
		}

		#region IBoundsLimitedControl Members

		public System.Drawing.Size MinimumSize
		{
			get
			{
				// Room for three border widths plus two units; with the default width of 5 that is
				// 17 by 17.
				int minSize = BorderWidth * 3 + 2;
				return new System.Drawing.Size(minSize, minSize);
			}
		}

		public System.Drawing.Size MaximumSize
		{
			get
			{
				return new System.Drawing.Size(int.MaxValue, int.MaxValue);
			}
		}

		#endregion
	}
}
