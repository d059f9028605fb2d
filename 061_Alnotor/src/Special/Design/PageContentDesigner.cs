/*
 * Turns the page's design surface into an editing area. A rubber-band selection frame picks
 * components, and a drag carrying a component provider creates and places a new component. Delete
 * removes the selected components, Shift switches selection to optional mode, and a left click
 * with almost no mouse movement selects the page itself. The constructor attaches every handler,
 * so none of this behaviour exists until an instance is built. Each selection change hands
 * keyboard focus back to the surface, so key presses keep arriving here.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Special.DataServices;
using Special.Drawing;
using Special.Gui;

namespace Special.Design
{

	/// <summary>
	/// Provides visual designing support for page content.
	/// </summary>
	public class PageContentDesigner: PageDesigner
	{
		/// <summary>
		/// Creates a designer for the specified design-page.
		/// </summary>
		/// <param name="designPage">A design-page that needs a design assistance.</param>
		public PageContentDesigner( DesignPage designPage ): base( designPage )
		{
			this.selectionFrame = new SelectionFrame();
			this.selectionFrame.SelectionStart += new System.EventHandler(this.selectionFrame_SelectionStart);
			this.selectionFrame.SelectionDone += new System.EventHandler(this.selectionFrame_SelectionDone);
			this.selectionFrame.Fillet = 0;
			
			this.designPage.DesignSurface.Children.Add( this.selectionFrame );
			this.designPage.DesignSurface.AllowDragDrop = true;

			this.designPage.DesignSurface.MouseDown += new MouseEventHandler( this.DesignSurface_MouseDown );
			this.designPage.DesignSurface.MouseUp += new MouseEventHandler( this.DesignSurface_MouseUp );

			this.designPage.DesignSurface.DragEnter += new Special.Gui.DragDropEventHandler(DesignSurface_DragEnter);
			this.designPage.DesignSurface.DragDrop += new Special.Gui.DragDropEventHandler(DesignSurface_DragDrop);

			this.DesignPage.SelectionService.SelectionChanged += new System.EventHandler(this.SelectionService_SelectionChanged);
		}
		
		#region IComponentListener Members
		/// <summary>
		/// Starts listening for component events.
		/// </summary>
		/// <param name="designBlock">A designer block.</param>
		public void StartListening( DesignBlock designBlock )
		{
			if( designBlock == null )
			{
				throw new ArgumentNullException( "designBlock" );
			}
			
			IVisualDesigner visualDesigner = designBlock.VisualDesigner;
		}
		
		/// <summary>
		/// Stops listening component events.
		/// </summary>
		/// <param name="designBlock">A designer block.</param>
		public void StopListening( DesignBlock designBlock )
		{
			if( designBlock == null )
			{
				throw new ArgumentNullException( "designBlock" );
			}
		}

		#endregion

		#region Event Handlers

		private void selectionFrame_SelectionStart(object sender, EventArgs e)
		{
			// The existing selection is dropped only in exclusive mode. In any other mode, what
			// the frame hits is passed to Select on top of whatever was already selected.
			if( designPage.SelectionMode == SelectionMode.Exclusive )
			{
				designPage.SelectionService.DropSelection();
			}
		}

		private void selectionFrame_SelectionDone(object sender, EventArgs e)
		{
			ArrayList selectedComponents = new ArrayList();

			foreach( object component in designPage.ComponentService.Components )
			{
				IVisualDesigner visual = designPage.ComponentService.Visuals[component];
				// The frame's vertical direction picks the hit rule. With Up, a component counts
				// only if its bounds lie wholly inside the frame; otherwise touching the frame is
				// enough. For example, with a frame of (0,0,100,100), a component at (90,90,20,20)
				// is picked only when the direction is not Up.
				if( this.selectionFrame.SelectionVertical == SelectionVertical.Up )
				{
					if( this.selectionFrame.Bounds.Contains( visual.Visual.Bounds ) )
					{
						selectedComponents.Add( component );
					}
				}
				else
				{
					if( visual.Visual.IntersectsWith( this.selectionFrame.Bounds ) )
					{
						selectedComponents.Add( component );
					}
				}
			}

			// An empty hit set calls nothing, so a frame drawn over blank space leaves the
			// selection as SelectionStart left it.
			if( selectedComponents.Count > 0 )
			{
				designPage.SelectionService.Select( selectedComponents.ToArray() );
			}
		}

		private void DesignSurface_DragEnter(object sender, DragDropEventArgs e)
		{
			// The effect is raised to the allowed effect only for data holding a component
			// provider; any other drag keeps its default effect.
			if( e.Data.Contains( typeof( Special.Design.IComponentProvider ) ) )
			{
				e.Effect = e.AllowedEffect;
			}
		}

		private void DesignSurface_DragDrop(object sender, DragDropEventArgs e)
		{
			Special.Design.IComponentProvider provider = e.Data.GetData( typeof( Special.Design.IComponentProvider ) ) as Special.Design.IComponentProvider;
			
			object component = provider.CreateComponent();

			// The new component is placed at the drop point and then made the only selected item.
			designPage.Place( component, e.Point.X, e.Point.Y );

			designPage.SelectionService.DropSelection();
			designPage.SelectionService.Select( component );
		}

		/// <summary>
		/// See base class for details.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPageKeyDown(KeyEventArgs e)
		{
			Keys key = e.KeyCode;
			switch( key )
			{
				// Holding Shift switches the page to optional selection; this handler never sets
				// exclusive mode back.
				case Keys.ShiftKey:
					designPage.SelectionMode = SelectionMode.Optional;
					break;
				case Keys.Delete:
					foreach( object component in designPage.SelectionService.SelectedComponents )
					{
						designPage.ComponentService.RemoveComponent( component );
					}
					break;
			}

			// The base handler runs after the page's own key handling.
			base.OnPageKeyDown (e);
		}

		private void DesignSurface_MouseDown(object sender, MouseEventArgs e)
		{
			if( e.Button == MouseButtons.Left )
			{
				// Only the left-button press point is stored; MouseUp compares against it to tell
				// a click from a drag.
				lastMouseDownPoint = new Special.Drawing.Point( e.X, e.Y );
			}
		}

		private void DesignSurface_MouseUp(object sender, MouseEventArgs e)
		{
			if( e.Button == MouseButtons.Left )
			{
				// A release within 1 pixel of the press on both axes counts as a click. Press at
				// (10,10) and release at (11,9) selects the page; release at (12,10) differs by 2
				// and does not.
				if
				(
					( Math.Abs( e.X - lastMouseDownPoint.X ) < 2 ) &&
					( Math.Abs( e.Y - lastMouseDownPoint.Y ) < 2 )
				)
				{
					designPage.SelectionService.Select( designPage );
				}
			}
		}

		private void SelectionService_SelectionChanged(object sender, System.EventArgs e)
		{
			// Focus goes back to the surface after each selection change so OnPageKeyDown keeps
			// getting keys such as Delete.
			designPage.DesignSurface.Focused = true;
		}

		#endregion

		/// <summary>
		/// Child of the design surface; its bounds and direction are read only when SelectionDone
		/// fires.
		/// </summary>
		private SelectionFrame selectionFrame;
		/// <summary>
		/// Holds the last left-button press position.
		/// </summary>
		private Special.Drawing.Point lastMouseDownPoint;
	}

}
