using System;
using System.Collections.Generic;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Records the line counts when created and collects copies of lines taken before their
	/// quantity changes, so a DocumentLinesChange built from it can undo the edit.
	/// </summary>
	public class DocumentLinesChangeMonitor : IDisposable
	{
		#region Fields
		int _initialCurrentItemCount;
		int _initialDeclaredItemCount;
		Document _document;
		DocumentItemCollection _modifiedCurrentItems = new DocumentItemCollection();
		DocumentItemCollection _modifiedDeclaredItems = new DocumentItemCollection();
		#endregion
		#region Constructors
		public DocumentLinesChangeMonitor( Document document )
		{
			_initialCurrentItemCount = document.CurrentItems.Count;
			_initialDeclaredItemCount = document.DeclaredItems.Count;
			_document = document;
#if !DESKTOP
			// The client's DocumentItem raises the static CurrentQuantityChanging; the desktop
			// model's has no such event, so nothing is recorded there.
			DocumentItem.CurrentQuantityChanging += DocumentItem_CurrentQuantityChanging;
#endif
		}
		#endregion
		#region Methods
		public DocumentLinesChange CreateChangeObject(DocumentItemCollection changedCurrentItems, DocumentItemCollection changedDeclaredItems)
		{
			DocumentLinesChange change = new DocumentLinesChange();
			change.Initialize( _document, _initialCurrentItemCount, changedCurrentItems, _initialDeclaredItemCount, changedDeclaredItems, _modifiedCurrentItems, _modifiedDeclaredItems );
			return change;
		}
	    
		public DocumentLinesChange CreateChangeObjectFromSession(ActionSession session)
		{
			if( session == null )
				throw new ArgumentNullException( "session" );
			// Missing or wrongly typed session entries become null, which Initialize treats as no
			// changed lines.
			var changedCurrentItems = session["LastChangedCurrentItems"] as DocumentItemCollection;
			var changedDeclaredItems = session["LastChangedDeclaredItems"] as DocumentItemCollection;
			return CreateChangeObject( changedCurrentItems, changedDeclaredItems );
		}

		public DocumentLinesChange CreateChangeObjectFromSession()
		{
			var changedCurrentItems = ActionSession.ActiveSession["LastChangedCurrentItems"] as DocumentItemCollection;
			var changedDeclaredItems = ActionSession.ActiveSession["LastChangedDeclaredItems"] as DocumentItemCollection;
			return CreateChangeObject( changedCurrentItems, changedDeclaredItems );
		}

		public DocumentLinesChange CreateChangeObjectFromCommitResult( Dictionary<string, object> commitResult )
		{
			DocumentItemCollection changedCurrentItems = null;
			DocumentItemCollection changedDeclaredItems = null;
			if( commitResult.ContainsKey("LastChangedCurrentItems") )
				changedCurrentItems = commitResult["LastChangedCurrentItems"] as DocumentItemCollection;
			if( commitResult.ContainsKey("LastChangedDeclaredItems") )
				changedDeclaredItems = commitResult["LastChangedDeclaredItems"] as DocumentItemCollection;
			return CreateChangeObject( changedCurrentItems, changedDeclaredItems );
		}
		#endregion
		#region EventHandlers
		/// <summary>
		/// Only the first copy per Uid is kept, so the saved state is the one from before the first
		/// change seen by this monitor.
		/// </summary>
		private void DocumentItem_CurrentQuantityChanging(object sender, EventArgs e)
		{
			DocumentItem item = sender as DocumentItem;
			// Ignores lines that belong to another document, and all lines once the monitor has
			// been disposed and the document field cleared.
			if(item == null || item.Lines == null || item.Lines.Document != _document)
				return;
			// The copy is taken before the list checks and is discarded when the line is already
			// recorded.
			DocumentItem itemClone = item.Clone( false );
			if(item.Lines == _document.DeclaredItems)
			{
				if(_modifiedDeclaredItems.FindByUid( itemClone.Uid ) == null)
				{
					_modifiedDeclaredItems.Add( itemClone );
				}
			}
			else if(item.Lines == _document.CurrentItems)
			{
				if(_modifiedCurrentItems.FindByUid( itemClone.Uid ) == null)
				{
					_modifiedCurrentItems.Add( itemClone );
				}
			}
		}
		#endregion
		#region IDisposable Members

		public void Dispose()
		{
#if !DESKTOP
			DocumentItem.CurrentQuantityChanging -= DocumentItem_CurrentQuantityChanging;
#endif
			_document = null;
		}

		#endregion
	}
}
