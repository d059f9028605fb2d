using System;
using System.Linq;

using Alnotor.Common;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// No longer supported Action. To preserve Id and Name when downloading a task on the migrated Compact
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class NotSupportedAction : Action, IXmlSelfSerializable
	{
		#region ObjBind Interface

		public override string ToString()
		{
			var s = string.Format(LR.Get("Action '{0}' ({1}) no longer supported by the platform "), Id, Name);
			return s;
		}

		#endregion

		/// <summary>Free up the resources held by the class</summary>
		protected override void DisposeInternalResources()
		{
		}

		public override bool NeedScanner
		{
			get { return false; }
		}

		public override bool IsModifyData
		{
			get { return false; }
		}

		/// <summary>Action Start Method</summary>
		public override void Begin()
		{
			// Running this step only logs that it is unsupported; no data is touched and no scan
			// is awaited.
			Log.Write(ToString());
		}

		#region XML-related functions

		/// <summary>Class Constructor from XML Format</summary>
		public NotSupportedAction( XmlSerializationSchema schema, XmlSerializationFormatter formater )
		{
			string element;
			string value;

			// Only id and name are kept; other attributes are read past so the reader moves on.
			while ( formater.ReadAttribute( out element, out value ) )
			{
				switch ( element )
				{
					case "id" : Id = value; break;
					case "name" : Name = value; break;
					default:
						// ignore unknown trash
						break;
				}
			}

			object obj;
			// Child nodes are read and discarded one by one; errors from a single node are
			// swallowed, and the loop ends only when ReadNode reports no more nodes.
			while ( true )
			{
				try
				{
					// For readability, we get all nested elements in exactly the same way, without selections
					// At the cost of ignoring child elements, we do not bother at the moment
					if ( !formater.ReadNode( this, schema, out element, out obj ) )
						return;
				}
				catch ( Exception )
				{
					// ignore all trash
				}
			}
		}

		/// <summary>
		/// Only id and name are written back, so any other attributes or child nodes read by the
		/// constructor are dropped when the task is saved.
		/// </summary>
		void IXmlSelfSerializable.WriteObjectData( XmlSerializationSchema schema, XmlSerializationFormatter formater )
		{
			formater.WriteAttribute( schema, "id", Id, false );
			formater.WriteAttribute( schema, "name", Name, false );
		}

		#endregion
	}

	public class PalletSelectAction : CellSelectAction
	{
		public PalletSelectAction()
		{
			// Cell selection is turned off so that only a pallet barcode is accepted.
			CanSelectCell = false;
			CanSelectPallet = true;
			WelcomeText = LR.Get( "Scan the barcode of the pallet:" );
		}
	}
}
