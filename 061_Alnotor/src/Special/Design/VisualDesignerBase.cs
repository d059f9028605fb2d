using System;
using System.ComponentModel;
using System.Windows.Forms;

using Special.Drawing;
using Special.Gui;

namespace Special.Design
{

	/// <summary>
	/// Provides the abstract base class with "visual part generation functionality" for a custom visual designer.
	/// </summary>
	public abstract class VisualDesignerBase: DesignerBase, IVisualDesigner, IDesigner
	{
		private SelectionDesigner selectionDesigner;

		/// <summary>
		/// See base class for details.
		/// </summary>
		/// <param name="component">The component that being designed.</param>
		/// <param name="designPage">A design-page that host designer.</param>
		public VisualDesignerBase( object component, DesignPage designPage ): base( component, designPage )
		{
		}

		/// <summary>
		/// See base class for details.
		/// </summary>
		protected override void OnInitialization()
		{
			// Guards against creating a second selection designer, since the SelectionDesigner
			// property can call Initialize again.
			if( selectionDesigner != null )
			{
				return;
			}

			// This designer is passed as the IVisualDesigner, so the selection designer uses this
			// class's snap methods and rotation settings.
			selectionDesigner = new SelectionDesigner( Component, DesignPage, this );
			selectionDesigner.RotationEnds += new EventHandler( selectionDesigner_RotationEnds );
			selectionDesigner.RotationGrip.RotationAngleChanged += new EventHandler( RotationGrip_RotationAngleChanged );
			selectionDesigner.SelectionBox.MovingEnds += new EventHandler( SelectionBox_MovingEnds );

			// The visual joins the surface after the selection controls exist, so the
			// ParentChanged handler they attached will also update their parent.
			Visual.Parent = DesignPage.DesignSurface;

			base.OnInitialization();
		}

		/// <summary>
		/// See base class for details.
		/// </summary>
		/// <param name="designerType"></param>
		/// <returns></returns>
		public override Special.Design.IDesigner GetNestedDesigner(System.Type designerType)
		{
			if( designerType == typeof( Special.Design.SelectionDesigner ) )
			{
				return selectionDesigner;
			}

			return base.GetNestedDesigner (designerType);
		}

		/// <summary>
		/// See base class for details.
		/// </summary>
		/// <param name="properties"></param>
		public override void FilterProperties(Special.Design.PropertyDescriptorCollection properties)
		{
			selectionDesigner.FilterProperties( properties );

			base.FilterProperties (properties);
		}

		/// <summary>
		/// See base class for details.
		/// </summary>
		/// <param name="property"></param>
		/// <param name="oldValue"></param>
		public override void AcceptPropertyChange( System.ComponentModel.PropertyDescriptor property, object oldValue )
		{
			selectionDesigner.AcceptPropertyChange( property, oldValue );

			base.AcceptPropertyChange(property, oldValue);
		}


		#region Design Discoverability Members

		/// <summary>
		/// Gets rules that is used by selection-box to discover selected component possibilities.
		/// </summary>
		public virtual Special.Design.SelectionRules SelectionRules
		{
			get
			{
				return Special.Design.SelectionRules.All;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the designed component uses it's own rotation center.
		/// </summary>
		public virtual bool SupportsRotation
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets a value of preffered rotation center for the designed component.
		/// </summary>
		public virtual Special.Drawing.Point PrefferedRotationCenter
		{
			get
			{
				return Visual.CenterPoint;
			}
		}

		#endregion

		#region Design Snap Methods

		/// <summary>
		/// Makes changes to set of bounds according to component semantic.
		/// </summary>
		/// <param name="bounds">Original vaules of the bounds.</param>
		/// <returns>Result of the snap.</returns>
		public virtual Special.Drawing.Rectangle SnapBounds( Special.Drawing.Rectangle bounds )
		{
			return bounds;
		}

		/// <summary>
		/// Makes changes to rotation angle according to component semantic.
		/// </summary>
		/// <param name="angle">Original rotation angle values.</param>
		/// <returns>Result of the snap.</returns>
		public virtual float SnapRotationAngle( float angle )
		{
			return angle;
		}

		/// <summary>
		/// Gets selection designer instance that is parent for the current instance.
		/// </summary>
		protected SelectionDesigner SelectionDesigner
		{
			get
			{
				// Access before initialization initializes the designer, so derived classes never
				// receive null.
				if( selectionDesigner == null )
				{
					Initialize();
				}
				return selectionDesigner;
			}
		}

		private void SelectionBox_MovingEnds(object sender, System.EventArgs e)
		{
			OnComponentMovingEnds();
		}

		/// <summary>
		/// Componest is ending moving.
		/// </summary>
		protected virtual void OnComponentMovingEnds()
		{
		}

		#endregion

		#region Support Rotation Members
		/// <summary>
		/// Makes a changes to the component rotation angle.
		/// </summary>
		protected void SnapRotatingAngle()
		{
			SnapRotatingAngle( selectionDesigner.RotationGrip.RotationAngle );
		}

		/// <summary>
		/// Makes a changes to the component rotation angle.
		/// </summary>
		/// <param name="angle">The current rotation angle.</param>
		protected virtual void SnapRotatingAngle( float angle )
		{
			// Rounds to the nearest multiple of 45 degrees, e.g. 100 gives 2.22, rounded to 2, so
			// 90; Math.Round rounds a .5 result to the even number, so 22.5 gives 0.
			float divided = (float) System.Math.Round( angle / 45 );
			selectionDesigner.RotationGrip.RotationAngle = divided * 45;
		}

		private void RotationGrip_RotationAngleChanged(object sender, System.EventArgs e)
		{
			OnComponentRotationChanged();
		}

		/// <summary>
		/// Components is being rotated.
		/// </summary>
		protected virtual void OnComponentRotationChanged()
		{
		}

		/// <summary>
		/// Components changing the angle ends.
		/// </summary>
		/// <param name="sender">An event’s initiator.</param>
		/// <param name="e">Information about an event.</param>
		/// <remarks>Override OnComponentRotationEnds method instead.</remarks>
		private void selectionDesigner_RotationEnds(object sender, System.EventArgs e)
		{
			// The snap runs before derived classes are notified, so OnComponentRotationEnds sees
			// the snapped angle.
			SnapRotatingAngle();
			OnComponentRotationEnds();
		}

		/// <summary>
		/// Components changing the angle ends.
		/// </summary>
		protected virtual void OnComponentRotationEnds()
		{
		}

		#endregion

		#region Visual Members
		/// <summary>
		/// Gets the visual part that is associated with visual designer.
		/// </summary>
		public abstract Special.Gui.Glyph Visual
		{
			get;
		}
		#endregion
	}

}
