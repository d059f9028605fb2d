/*
 * A movable grip with two modes. In sizing mode it draws as a normal grip, shows a resize cursor
 * chosen from its position on the shape, and forwards drag offsets as LocationChanging; in
 * rotating mode it draws a lime circle, shows a rotation cursor and republishes rotation events,
 * tracking them in IsRotation. The inspector that turns drags into events is replaced whenever
 * DesignMode changes, and the grip moves its forwarding handlers to the new one each time.
 */
using System;
using System.Windows.Forms;
using Special.Gui;
using Special.Drawing;
namespace Alnotor.GlyphDesigner
{
	public class ShapeSizingGrip : MovingGrip
	{
		public ShapeSizingGrip()
		{
			// These forwarders must follow the current inspector; OnDesignModeChanged moves them
			// whenever the inspector is replaced.
			ShapeSizingInspector.MovingStarted += new EventHandler(ShapeSizingInspector_MovingStarted);
			ShapeSizingInspector.MovingEnds += new EventHandler(ShapeSizingInspector_MovingEnds);
			ShapeSizingInspector.LocationChanging += new LocationChangingEventHandler(ShapeSizingInspector_LocationChanging);
		}

		protected override MovingGripInspector CreateInspector()
		{
			return new ShapeSizingGripInspector( this );
		}
		
		/// <summary>
		/// Both inspector kinds used here derive from ShapeSizingGripInspector, so this cast serves
		/// either mode.
		/// </summary>
		protected ShapeSizingGripInspector ShapeSizingInspector 
		{
			get
			{
				return inspector as ShapeSizingGripInspector;
			}
		}
		
		public void StopMoving()
		{
			ShapeSizingInspector.StopMoving();
		}
		public void StartMoving()
		{
			ShapeSizingInspector.StartMoving();
		}
		
		public event EventHandler MovingStarted;
		public event EventHandler MovingEnds;
		public event LocationChangingEventHandler LocationChanging;

		public event EventHandler RotationStarted;
		public event EventHandler RotationEnds;
		public event EventHandler RotationAngleChanged;
		
		private Point rotationCenter;
		public Point RotationCenter 
		{
			get
			{
				return rotationCenter;
			}
			set
			{
				rotationCenter = value;
			}
		}
		
		/// <summary>
		/// Gives 0 while a sizing inspector is active; in rotating mode it is the last 3-degree
		/// step published.
		/// </summary>
		public float RotationAngle
		{
			get
			{
				ShapeRotatingGripInspector gripInspector = inspector as ShapeRotatingGripInspector;
				if(gripInspector != null)
				{
					return gripInspector.RotationAngle;
				}
				else
				{
					return 0;
				}
			}
		}
		
	
		/// <summary>
		/// Which side or corner of the shape the grip sits on; the base change hook does nothing,
		/// so the cursor is only picked from it when DesignMode switches to Sizing.
		/// </summary>
		private System.Drawing.ContentAlignment contentAlign = System.Drawing.ContentAlignment.TopLeft;
		public System.Drawing.ContentAlignment GripPosition
		{
			get
			{
				return contentAlign;
			}
			set
			{
				if(contentAlign != value)
				{
					contentAlign = value;
					OnContentAlignmentChanged();
				}
			}
		}
		
		protected virtual void OnContentAlignmentChanged()
		{
		}

		private DesignMode designMode;
		public DesignMode DesignMode
		{
			get
			{
				return designMode;
			}
			set
			{
				if(designMode != value)
				{
					designMode = value;
					OnDesignModeChanged();
				}
			}
		}
		
		protected virtual void OnDesignModeChanged()
		{
			// Order matters: the old inspector is disposed and its handlers removed before the new
			// one is created, then the same handlers are attached to the new one, so events come
			// only from the current inspector.
			inspector.Dispose();
			ShapeSizingInspector.MovingStarted -= new EventHandler(ShapeSizingInspector_MovingStarted);
			ShapeSizingInspector.MovingEnds -= new EventHandler(ShapeSizingInspector_MovingEnds);
			ShapeSizingInspector.LocationChanging -= new LocationChangingEventHandler(ShapeSizingInspector_LocationChanging);

			// Only the rotating inspector has rotation events, so they are wired in this branch
			// alone.
			if(designMode == DesignMode.Rotating)
			{
				Cursor = rotationCursor;
				ShapeRotatingGripInspector rotatingInspector = new ShapeRotatingGripInspector(this);
				rotatingInspector.RotationStarted += new EventHandler(rotationInspector_RotationStarted);
				rotatingInspector.RotationAngleChanged += new EventHandler(rotationInspector_RotationAngleChanged);
				rotatingInspector.RotationEnds += new EventHandler(rotationInspector_RotationEnds);
				this.inspector = rotatingInspector;
			}
			else if(designMode == DesignMode.Sizing)
			{
				Cursor = GetSizingCursor();
				inspector = new ShapeSizingGripInspector(this);
			}
			ShapeSizingInspector.MovingStarted += new EventHandler(ShapeSizingInspector_MovingStarted);
			ShapeSizingInspector.MovingEnds += new EventHandler(ShapeSizingInspector_MovingEnds);
			ShapeSizingInspector.LocationChanging += new LocationChangingEventHandler(ShapeSizingInspector_LocationChanging);
		}
		
		/// <summary>
		/// Loaded once from an embedded resource and shared by every grip.
		/// </summary>
		static Cursor rotationCursor = new Cursor(
			typeof(ShapeSizingGrip).Assembly.GetManifestResourceStream("Alnotor.LabelDesigner.Resources.RotationCursor.cur")
			);
		
		protected Cursor GetSizingCursor()
		{
			// Corners get diagonal cursors, edge midpoints straight ones; e.g. TopRight gives
			// SizeNESW and MiddleLeft gives SizeWE. MiddleCenter and other values fall back to the
			// default cursor.
			switch (contentAlign)
			{
				case System.Drawing.ContentAlignment.TopLeft:
					return Cursors.SizeNWSE;
				case System.Drawing.ContentAlignment.TopRight:
					return Cursors.SizeNESW;
				case System.Drawing.ContentAlignment.BottomRight:
					return Cursors.SizeNWSE;
				case System.Drawing.ContentAlignment.BottomLeft:
					return Cursors.SizeNESW;
				case System.Drawing.ContentAlignment.TopCenter:
					return Cursors.SizeNS;
				case System.Drawing.ContentAlignment.MiddleRight:
					return Cursors.SizeWE;
				case System.Drawing.ContentAlignment.BottomCenter:
					return Cursors.SizeNS;
				case System.Drawing.ContentAlignment.MiddleLeft:
					return Cursors.SizeWE;
			}
			return Cursors.Default;
		}

		protected override void Render(Special.Gui.RenderingPaintEventArgs e) 
		{
			if(designMode == DesignMode.Sizing)
			{
				base.Render (e);
			}
			else
			{
				Pen p = new Pen(System.Drawing.Color.Black, 0);
				Brush b = new Brush(System.Drawing.Color.Lime);
				
				e.Surface.DrawEllipse(p, CenterPoint - Location, Width/2 - 1, Height/2 - 1);
				e.Surface.FillEllipse(b, CenterPoint - Location, Width/2 - 1, Height/2 - 1);
				
			}
		}

		/// <summary>
		/// The forwarders re-raise inspector events with the grip as sender, so listeners see the
		/// grip rather than the inspector.
		/// </summary>
		private void ShapeSizingInspector_MovingStarted(object sender, EventArgs e)
		{
			if(MovingStarted != null)
			{
				MovingStarted(this, e);
			}
		}		
		private void ShapeSizingInspector_MovingEnds(object sender, EventArgs e)
		{
			if(MovingEnds != null)
			{
				MovingEnds(this, e);
			}
		}
		private void ShapeSizingInspector_LocationChanging(object sender, LocationChangingEventArgs e)
		{
			if(LocationChanging != null)
			{
				LocationChanging(this, e);
			}
		}
		
		/// <summary>
		/// True only between the rotating inspector's RotationStarted and RotationEnds.
		/// </summary>
		private bool isRotation;
		public bool IsRotation
		{
			get
			{
				return isRotation;
			}
		}
		private void rotationInspector_RotationStarted(object sender, EventArgs e)
		{
			isRotation = true;
			if(RotationStarted != null)
			{
				RotationStarted(this, e);
			}
		}		
		private void rotationInspector_RotationAngleChanged(object sender, EventArgs e)
		{
			if(RotationAngleChanged != null)
			{
				RotationAngleChanged(this, e);
			}
		}
		private void rotationInspector_RotationEnds(object sender, EventArgs e)
		{
			isRotation = false;
			if(RotationEnds != null)
			{
				RotationEnds(this, e);
			}
		}
	}
}
