/*
 * Gives a designed component an on-surface selection box and rotation grip that follow its visual.
 * UpdateSelectionControlsState keeps the visual, the box and the grip in step by pushing the box's
 * area and the grip's angle through the visual designer's snap methods, then copying the result
 * back. Selected designers are listed in a static table keyed by design page. When the user drags
 * one box or turns one grip, that designer becomes the master and runs the start, progress and end
 * steps on every selected designer of the same page. Resizing affects only the designer whose box
 * is resized. Flags block the loops that would otherwise occur because setting bounds or angles
 * raises the very events that start these updates.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Special.DataServices;
using Special.Drawing;
using Special.Gui;

namespace Special.Design
{

	/// <summary>
	/// Provides a component with the maintenance of a selection style and visual effects.
	/// </summary>
	public class SelectionDesigner: DesignerBase
	{
		/// <summary>
		/// Maps each DesignPage to an ArrayList of its selected SelectionDesigners. Being static,
		/// it is shared by every designer on that page, which is how group moves and rotations
		/// reach the other selected components.
		/// </summary>
		private static Hashtable currentSelectionOnDesignPage = new Hashtable();
		private IVisualDesigner visualDesigner;

		private SelectionBox selectionBox;
		private RotationGrip rotationGrip;

		/// <summary>
		/// Set while visual_BoundsChanged runs, so bounds changes made by its own update do not
		/// call it again.
		/// </summary>
		private bool							deafToVisualBoundsChanged;

		/// <summary>
		/// Initializes a new instance of the Special.Design.SelectionDesigner class.
		/// </summary>
		/// <param name="component">The component that being designed.</param>
		/// <param name="designPage">A design-page that host designer.</param>
		/// <param name="visualDesigner">Visul designer that converies component visual state.</param>
		public SelectionDesigner( object component, DesignPage designPage, IVisualDesigner visualDesigner ): base( component, designPage )
		{
			if ( visualDesigner == null )
			{
				throw new ArgumentNullException( "visualDesigner" );
			}

			this.visualDesigner = visualDesigner;

			// Must run after visualDesigner is assigned, because InitializeVisuals reads
			// visualDesigner.Visual.
			InitializeVisuals();
		}

		/// <summary>
		/// Gets selection box thet is used for SelectionDesigner visual area.
		/// </summary>
		public SelectionBox SelectionBox
		{
			get
			{
				return selectionBox;
			}
		}

		/// <summary>
		/// Gets rotation grip thet is used for SelectionDesigner rotation.
		/// </summary>
		public RotationGrip RotationGrip
		{
			get
			{
				return rotationGrip;
			}
		}

		/// <summary>
		/// See base class for details.
		/// </summary>
		protected override void OnInitialization()
		{
			base.OnInitialization();
		}

		private void InitializeVisuals()
		{
			selectionBox = new SelectionBox();
			rotationGrip = new RotationGrip();

			selectionBox.Visible = true;
			selectionBox.FrameVisible = false;
			// Box and grip start on the page's design surface; visual_ParentChanged later moves
			// them to wherever the visual is.
			selectionBox.Parent = DesignPage.DesignSurface;
			selectionBox.SelectionRules = SelectionRules.All;
			selectionBox.BoundsChanged += new BoundsChangedEventHandler(selectionBox_BoundsChanged);
			selectionBox.Moving +=new SelectionBoxMovingHangler(selectionBox_Moving);
			selectionBox.MouseDown += new MouseEventHandler(selectionBox_MouseDown);
			selectionBox.MovingStarted += new EventHandler(selectionBox_MovingStarted);
			selectionBox.MovingEnds += new EventHandler(selectionBox_MovingEnds);
			selectionBox.ResizingStarted += new EventHandler(selectionBox_ResizingStarted);
			selectionBox.Resizing += new EventHandler(selectionBox_Resizing);
			selectionBox.ResizingEnds += new EventHandler(selectionBox_ResizingEnds);

			rotationGrip.Visible = false;
			rotationGrip.Parent = DesignPage.DesignSurface;
			rotationGrip.RotatingGlyph = visualDesigner.Visual;
			rotationGrip.RotationAngle = 0;
			rotationGrip.RotationAngleChanged += new System.EventHandler(rotationGrip_RotationAngleChanged);
			rotationGrip.RotationStarted += new EventHandler(rotationGrip_RotationStarted);
			rotationGrip.RotationEnds += new EventHandler(rotationGrip_RotationEnds);

			visualDesigner.Visual.ParentChanged += new EventHandler(visual_ParentChanged);
			visualDesigner.Visual.BoundsChanged += new BoundsChangedEventHandler(visual_BoundsChanged);
			visualDesigner.Visual.Click += new EventHandler(visual_Click);
			visualDesigner.Visual.MouseDown += new MouseEventHandler(visual_MouseDown);
		}

		/// <summary>
		/// See base class for details.
		/// </summary>
		/// <param name="properties"></param>
		public override void FilterProperties(Special.Design.PropertyDescriptorCollection properties)
		{
			// Adds an "Angle" entry in the "Design" category, bound to the grip's RotationAngle,
			// before the base class adds its own properties.
			properties.Add( new PropertyDescriptor( rotationGrip, "RotationAngle", "Angle", new Attribute[]{ new System.ComponentModel.CategoryAttribute( "Design" ) } ) );

			base.FilterProperties (properties);
		}

		private void UpdateSelectionControlsState()
		{
			// Order matters here. The box's area and the grip's angle are first pushed into the
			// visual through the snap methods, then the snapped visual values are copied back into
			// the box and grip, so all three end equal. With the base snaps, which return their
			// input unchanged, the visual simply takes the box's area and the grip's angle.
			visualDesigner.Visual.Bounds = visualDesigner.SnapBounds( selectionBox.InnerArea );
			visualDesigner.Visual.RotationCenter = visualDesigner.PrefferedRotationCenter;
			visualDesigner.Visual.RotationAngle = visualDesigner.SnapRotationAngle( rotationGrip.RotationAngle );

			selectionBox.InnerArea = visualDesigner.Visual.Bounds;
			selectionBox.RotationCenter = visualDesigner.Visual.RotationCenter;
			selectionBox.RotationAngle = visualDesigner.Visual.RotationAngle;
			// The frame, the grip and the empty content area appear only while the component is
			// selected. The grip also needs SupportsRotation, which VisualDesignerBase reports as
			// false by default.
			selectionBox.FrameVisible = ComponentSelected;
			selectionBox.SelectionRules = visualDesigner.SelectionRules;

			rotationGrip.RotationCenter = visualDesigner.Visual.RotationCenter;
			rotationGrip.RotationAngle = visualDesigner.Visual.RotationAngle;
			rotationGrip.Visible = visualDesigner.SupportsRotation && ComponentSelected;

			selectionBox.UseEmptyContentArea = ComponentSelected;

			try
			{
				// A selected box is set to the child index one less than the visual's. An
				// unselected box is brought to the front, where its MouseDown handler turns a
				// press into a selection. Any failure while reordering is swallowed, so the state
				// set above stays.
				if( ComponentSelected )
				{
					selectionBox.SetChildIndex( visualDesigner.Visual.ChildIndex-1 );
				}
				else
				{
					selectionBox.BringToFront();
				}
			}
			catch
			{
			}
		}

		#region Selection Implementation
		/// <summary>
		/// See base class for details.
		/// </summary>
		/// <param name="selectionService"></param>
		protected override void OnComponentSelected( SelectionService selectionService )
		{
			UpdateSelectionControlsState();
			// Joining the page list after the update puts this designer into later group moves and
			// rotations.
			AddToSelection();

			base.OnComponentSelected (selectionService);
		}

		/// <summary>
		/// See base class for details.
		/// </summary>
		/// <param name="selectionService"></param>
		protected override void OnComponentSelectionDropped( SelectionService selectionService )
		{
			UpdateSelectionControlsState();
			// Leaving the page list takes this designer out of later group moves and rotations.
			RemoveFromSelection();

			base.OnComponentSelectionDropped (selectionService);
		}
		#endregion

		private void visual_ParentChanged(object sender, System.EventArgs e)
		{
			// Keeps the box and grip in the same parent as the visual.
			selectionBox.Parent = visualDesigner.Visual.Parent;
			rotationGrip.Parent = visualDesigner.Visual.Parent;
		}

		private void visual_BoundsChanged( object sender, BoundsChangedEventArgs e)
		{
			if( deafToVisualBoundsChanged )
			{
				return;
			}
			deafToVisualBoundsChanged = true;

			// The visual's new bounds are copied into the box before the update. The update sets
			// the visual from the box's area, so without this step the visual would be reset to
			// the box's old area.
			selectionBox.InnerArea = visualDesigner.Visual.Bounds;
			UpdateSelectionControlsState();

			deafToVisualBoundsChanged = false;
		}

		private void visual_MouseDown(object sender, MouseEventArgs e)
		{
		}

		private void visual_Click(object sender, System.EventArgs e)
		{
		}

		private void selectionBox_MouseDown(object sender, MouseEventArgs e)
		{
			// A press on an unselected component's box selects it, first dropping the others in
			// exclusive mode. A press on an already selected box changes nothing, so dragging it
			// moves the whole group.
			if( !ComponentSelected )
			{
				if( DesignPage.SelectionMode == SelectionMode.Exclusive )
				{
					DesignPage.SelectionService.DropSelection();
				}

				DesignPage.SelectionService.Select( Component );
			}
		}

		private void AddToSelection()
		{
			// The page's list is created on first use.
			ArrayList selection = currentSelectionOnDesignPage[ DesignPage ] as ArrayList;
			if( selection == null )
			{
				selection = new ArrayList();
				currentSelectionOnDesignPage[ DesignPage ] = selection;
			}

			selection.Add( this );
		}

		private void RemoveFromSelection()
		{
			ArrayList selection = currentSelectionOnDesignPage[ DesignPage ] as ArrayList;
			if( selection == null )
			{
				return;
			}

			// ArrayList.Remove does nothing when this designer is not in the list.
			selection.Remove( this );
		}





		#region Moving Implementation
		
		/// <summary>
		/// Starts the design component movement.
		/// </summary>
		/// <param name="startPoint"></param>
		protected void StartMovingComponent( System.Drawing.Point startPoint )
		{
			// The box location is the origin for every later delta, and the black frame marks the
			// move in progress.
			this.componentMovementStartPoint = selectionBox.Location;
			this.selectionBox.BlackFrameStyle = true;			
			this.selectionBox.InnerArea = visualDesigner.Visual.Bounds;
		}

		/// <summary>
		/// Continues the design component movement.
		/// </summary>
		/// <param name="currentDelta"></param>
		protected void ProcessMovingComponent(System.Drawing.Size currentDelta)
		{
			// The master's own box is skipped; the others move by the master's delta. For example,
			// a start of (100,50) and a delta of (10,-5) gives (110,45), and the rotation center
			// shifts by the same delta.
			if(this.isMasterMovementDesigner)
				return;

			this.selectionBox.Bounds = new Special.Drawing.Rectangle( this.componentMovementStartPoint + currentDelta, this.selectionBox.Size );
			selectionBox.RotationCenter = visualDesigner.PrefferedRotationCenter + currentDelta;
		}

		/// <summary>
		/// Completes the design component movement.
		/// </summary>
		protected void EndMovingComponent()
		{
			this.selectionBox.BlackFrameStyle = false;
			// The visual itself moves only here, when the update copies the box's final area into
			// it.
			UpdateSelectionControlsState();
		}

		private void selectionBox_MovingStarted(object sender, EventArgs e)
		{
			// The designer whose box began the drag becomes master; the mouse position is read
			// once and given to every selected designer.
			this.isMasterMovementDesigner = true;
			Special.Drawing.Point mousePosition = this.selectionBox.Input.MousePosition;
			foreach(SelectionDesigner designer in currentSelectionOnDesignPage[ DesignPage ] as System.Collections.IEnumerable)
			{
				designer.StartMovingComponent( mousePosition );
			}
		}

		private void selectionBox_BoundsChanged(object sender, BoundsChangedEventArgs e)
		{
			
		}

		private void selectionBox_Moving(object sender, System.Drawing.Size currentDelta)
		{
			// Only the master relays deltas, so each box is moved once per Moving event.
			if(this.isMasterMovementDesigner)
			{
				foreach(SelectionDesigner designer in currentSelectionOnDesignPage[ DesignPage ] as System.Collections.IEnumerable)
				{
					designer.ProcessMovingComponent( currentDelta );
				}
			}
		}

		private void selectionBox_MovingEnds(object sender, EventArgs e)
		{
			foreach(SelectionDesigner designer in currentSelectionOnDesignPage[ DesignPage ] as IEnumerable)
			{
				designer.EndMovingComponent();
			}

			// The master flag is cleared only after every selected designer has finished.
			this.isMasterMovementDesigner = false;
		}

		private System.Drawing.Point	componentMovementStartPoint;
		private bool	isMasterMovementDesigner;
		
		#endregion




		#region Rotation Implementation

		private void StartRotatingComponent(float rotationStartAngle)
		{
			UpdateSelectionControlsState();

			this.rotationStartAngle = rotationStartAngle;
			// Each designer records the master grip's starting angle and its own, so different
			// starting angles keep their offsets.
			this.componentStartAngle = rotationGrip.RotationAngle;
		}

		private void ProcessRotatingComponent(float rotationCurrentAngle)
		{
			// Non-master grips add the master's change to their own start. For example, with the
			// master going from 30 to 50 and this grip starting at 90, this grip moves to 110. The
			// master's grip already holds the new angle.
			if(!this.isMasterRotationDesigner)
				rotationGrip.RotationAngle = this.componentStartAngle + rotationCurrentAngle - this.rotationStartAngle;

			selectionBox.RotationAngle = rotationGrip.RotationAngle;
		}

		private void EndRotatingComponent()
		{
			UpdateSelectionControlsState();
			// VisualDesignerBase listens to this event and snaps the angle to 45-degree steps.
			OnRotationEnds();
		}

		private void rotationGrip_RotationStarted(object sender, EventArgs e)
		{
			// The designer whose grip the user turned becomes master.
			this.isMasterRotationDesigner = true;
			foreach(SelectionDesigner designer in currentSelectionOnDesignPage[ DesignPage ] as System.Collections.IEnumerable)
			{
				designer.StartRotatingComponent( rotationGrip.RotationAngle );
			}
		}

		private void rotationGrip_RotationAngleChanged(object sender, EventArgs e)
		{
			// Setting the other grips' angles raises their own RotationAngleChanged. This static
			// flag, shared by every designer, stops those nested events from relaying again.
			if( deafToRotationChanged )
			{
				return;
			}
			deafToRotationChanged = true;

			foreach(SelectionDesigner designer in currentSelectionOnDesignPage[ DesignPage ] as System.Collections.IEnumerable)
			{
				designer.ProcessRotatingComponent( rotationGrip.RotationAngle );
			}
			
			deafToRotationChanged = false;
		}

		private void rotationGrip_RotationEnds(object sender, EventArgs e)
		{
			// Master status ends before the end steps run.
			this.isMasterRotationDesigner = false;
			foreach(SelectionDesigner designer in currentSelectionOnDesignPage[ DesignPage ] as System.Collections.IEnumerable)
			{
				designer.EndRotatingComponent();
			}
		}

		private float rotationStartAngle;
		private float componentStartAngle;
		private bool isMasterRotationDesigner;
		private static bool deafToRotationChanged;

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Releases all resources used by the SelectionDesigner.
		/// </summary>
		public void Dispose()
		{
			if( disposed )
			{
				return;
			}

			selectionBox.Parent = null;

			// Removing a freshly built delegate works because delegates compare equal by target
			// and method.
			visualDesigner.Visual.ParentChanged -= new EventHandler(visual_ParentChanged);
			visualDesigner.Visual.BoundsChanged -= new BoundsChangedEventHandler(visual_BoundsChanged);
			visualDesigner.Visual.Click -= new EventHandler(visual_Click);
			visualDesigner.Visual.MouseDown -= new MouseEventHandler(visual_MouseDown);

			disposed = true;
		}

		private bool disposed;

		/// <summary>
		/// Indicates whether the SelectionDesigner is disposed.
		/// </summary>
		public bool Disposed
		{
			get
			{
				return disposed;
			}
		}

		#endregion


		#region Resizing Implementation
		private void selectionBox_ResizingStarted(object sender, EventArgs e)
		{

		}

		private void selectionBox_Resizing(object sender, EventArgs e)
		{
			// During a resize the visual follows the box live, and the box then matches the
			// snapped visual; other selected designers are not touched.
			visualDesigner.Visual.Bounds = visualDesigner.SnapBounds( selectionBox.InnerArea );
			selectionBox.InnerArea = visualDesigner.Visual.Bounds;
		}

		private void selectionBox_ResizingEnds(object sender, EventArgs e)
		{
			// A full update at the end restores the frame, grip and layering state.
			UpdateSelectionControlsState();
		}
		#endregion

		/// <summary>
		/// ocupy evet
		/// </summary>
		public event EventHandler RotationEnds;
		/// <summary>
		/// calls event
		/// </summary>
		protected void OnRotationEnds()
		{
			// Raised only when at least one handler is attached.
			if ( RotationEnds != null )
			{
				RotationEnds( this, EventArgs.Empty );
			}
		}
	}

}
