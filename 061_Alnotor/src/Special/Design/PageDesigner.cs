using System;
using System.Windows.Forms;

namespace Special.Design
{

	/// <summary>
	/// Provides a base for designers that react to design-page events.
	/// </summary>
	public class PageDesigner
	{
		/// <summary>
		/// Assosiates visual designer with a design-page.
		/// </summary>
		/// <param name="designPage">A design-page that shold have assosiation with a designer.</param>
		public PageDesigner( DesignPage designPage )
		{
			// Every derived designer relies on designPage being set, so a null page is rejected
			// here.
			if( designPage == null )
			{
				throw new ArgumentNullException( "designPage" );
			}

			this.designPage = designPage;
		}

		/// <summary>
		/// Gets a design-page on which is assosiated design session.
		/// </summary>
		public DesignPage DesignPage
		{
			get
			{
				return designPage;
			}
		}

		/// <summary>
		/// The Accept methods are the internal entry points through which page events reach a
		/// designer; each forwards to the matching virtual so derived designers override the On
		/// methods only.
		/// </summary>
		internal void AcceptActivation()
		{
			OnActivated();
		}
		protected virtual void OnActivated()
		{
		}

		internal void AcceptDeactivation()
		{
			OnDeactivated();
		}
		protected virtual void OnDeactivated()
		{
		}

		internal void AcceptModifierKeysChanged()
		{
			OnModifierKeysChanged();
		}
		protected virtual void OnModifierKeysChanged()
		{
		}

		internal void AcceptPageMouseDown( MouseEventArgs e )
		{
			OnPageMouseDown( e );
		}
		protected virtual void OnPageMouseDown( MouseEventArgs e )
		{
		}

		internal void AcceptPageMouseMove( MouseEventArgs e )
		{
			OnPageMouseMove( e );
		}
		protected virtual void OnPageMouseMove( MouseEventArgs e )
		{
		}

		internal void AcceptPageMouseUp( MouseEventArgs e )
		{
			OnPageMouseUp( e );
		}
		protected virtual void OnPageMouseUp( MouseEventArgs e )
		{
		}

		internal void AcceptPageKeyDown( KeyEventArgs e )
		{
			OnPageKeyDown( e );
		}
		protected virtual void OnPageKeyDown( KeyEventArgs e )
		{
		}

		internal void AcceptPageKeyUp( KeyEventArgs e )
		{
			OnPageKeyUp( e );
		}
		protected virtual void OnPageKeyUp( KeyEventArgs e )
		{
		}

		/// <summary>
		/// Protected so that derived designers can reach the page directly; it is never null after
		/// construction.
		/// </summary>
		protected DesignPage designPage;

	}

}
