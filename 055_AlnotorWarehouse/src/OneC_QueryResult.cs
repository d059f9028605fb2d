/*
 * Presents a late-bound query result object as a read-only IList<Row>. The constructor fetches the
 * result's columns and opens a selection cursor on it. Rows are built by moving that cursor and
 * copying the UID and the listed fields into a Row. Indexing is cheap only for the next index in
 * sequence; any other index resets the cursor and walks from the start. Every mutating member
 * throws NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Alnotor.Runtime.InteropServices;


namespace Alnotor.Warehouse
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class OneC_QueryResult : OneC_ObjectBase, IList<Row>
	{
		#region Static members

		/// <summary>
		/// An object counts as a query result when a dispatch call to METHOD_ISEMPTY returns a
		/// non-null value.
		/// </summary>
		public static bool IsQueryResult( object obj )
		{
			object result = DispatchHelper.DispatchMethod(obj, METHOD_ISEMPTY);
			if ( result == null )	return false;
			return true;
		}

		#endregion

		#region Public members

		public OneC_ColumnsCollection	Columns		{	get {	return _columns;	}	}
		public OneC_QueryResultSelection	Selection	{	get {	return _selection;	}	}

		#endregion

		#region Instance members

		public OneC_QueryResult( object objAppDispatch, object objQueryResult, FieldInfoCollection fields )
			: base( objQueryResult )
		{
			_objAppDispatch	= objAppDispatch;
			_fields			= fields;
			// With no field list, each row carries only its UID.
			if ( _fields == null ) _fields = new FieldInfoCollection();

			object objColumns	= DispatchHelper.DispatchPropertyGet(objQueryResult, PROPERTY_COLUMNS);
			_columns			= new OneC_ColumnsCollection( objColumns );

			object objSelection	= DispatchHelper.DispatchMethod(objQueryResult, METHOD_SELECT);
			_selection			= new OneC_QueryResultSelection( objSelection, _columns );
		}

		protected	FieldInfoCollection	_fields;
		protected OneC_ColumnsCollection	_columns;
		protected OneC_QueryResultSelection	_selection;
		/// <summary>
		/// Starts at int.MinValue, so no real index is ever "previous plus one" and the first
		/// access always takes the reset path.
		/// </summary>
		private int						_nSelectionIndex = int.MinValue;

		#endregion

		#region Interface IList<Row>

		public int Count
		{
			get
			{
				return _selection.Count;
			}
		}

		public Row this[int index]
		{
			get
			{
				// Trace: reading index 0 first resets and walks to 0. Reading 1 next matches 0 +
				// 1, so it calls Next once. Reading 1 again does not match 1 + 1, so it resets and
				// walks again. Going backward or skipping ahead always walks from the start.
				if ( _nSelectionIndex + 1 == index )
				{
					if ( _selection.Next() == false )
					{
						// The end of the selection gives null, not an exception.
						return null;
					}
					_nSelectionIndex = index;
					return GetRowFromSelection();
				}

				_selection.Reset();
				_nSelectionIndex = 0;
				while ( _selection.Next() )
				{
					if ( _nSelectionIndex == index ) return GetRowFromSelection();
					_nSelectionIndex++;
				}
				return null;
			}
			set { throw new NotSupportedException(); }
		}

		/// <summary>
		/// The UID comes from the REF_NAME column, converted to a string through XMLString with the
		/// application object. Read-only fields are skipped. A dot in a field name becomes an
		/// underscore for the column lookup, so "Owner.Code" is read from "Owner_Code". Null values
		/// are left out and strings are trimmed.
		/// </summary>
		private Row GetRowFromSelection()
		{
			Row row = new Row();

			// UID
			object refObj = _selection[REF_NAME];
			string strRef;
			if ( refObj != null && XMLString(_objAppDispatch, refObj, out strRef) )
			{
				row.InternalSetUid( strRef );
			}

			// Remaining fields
			foreach ( FieldInfo fieldInfo in _fields )
			{
				if ( fieldInfo.ReadOnly ) continue;
				object fieldValue = _selection[fieldInfo.FieldName.Replace('.', '_')];
				if ( fieldValue != null )
				{
					if ( fieldValue is string ) fieldValue = ((string)fieldValue).Trim();
					row.Fields.Add( fieldInfo.FieldName, fieldValue ); 
				}
			}

			return row;
		}

		#endregion

		#region IEnumerable<Row> Members

		/// <summary>
		/// The enumerator reads this list by index, so a foreach takes the cheap sequential path
		/// but asks the selection for Count on every step.
		/// </summary>
		public IEnumerator<Row> GetEnumerator()
		{
			return new OneC_Enumerator<Row>( this );
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return new OneC_Enumerator<Row>( this );
		}

		#endregion

		#region ICollection<Row> Members

		/// <summary>
		/// Reports read-only, in line with every mutating member throwing NotSupportedException.
		/// </summary>
		public bool	IsReadOnly	{	get {	return true;	}	}

		#endregion

		#region ICollection Members

		public int IndexOf(Row item)
		{
			throw new NotSupportedException();
		}

		public void Insert(int index, Row item)
		{
			throw new NotSupportedException();
		}

		public void RemoveAt(int index)
		{
			throw new NotSupportedException();
		}

		#endregion

		public void Add(Row item)
		{
			throw new NotSupportedException();
		}

		public void Clear()
		{
			throw new NotSupportedException();
		}

		public bool Contains(Row item)
		{
			throw new NotSupportedException();
		}

		public void CopyTo(Row[] array, int arrayIndex)
		{
			throw new NotSupportedException();
		}

		public bool Remove(Row item)
		{
			throw new NotSupportedException();
		}
	}

	/// <summary>
	/// Thin late-bound wrapper around a selection cursor: Count, Reset and Next are dispatch calls,
	/// and column values are read by index. A name is turned into an index through the shared
	/// columns' NameToIndex map.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class OneC_QueryResultSelection : OneC_ObjectBase
	{
		#region Public members

		/// <summary>
		/// Dispatches on every read, with no caching.
		/// </summary>
		public int		Count	{	get {	return (int)DispatchHelper.DispatchMethod(Object, METHOD_COUNT);	}	}

		public void Reset()
		{
			DispatchHelper.DispatchMethod(Object, METHOD_RESET);
		}

		public bool Next()
		{
			return (bool)DispatchHelper.DispatchMethod(Object, METHOD_NEXT);
		}

		public object this[string strName]
		{
			get
			{
				int index;
				// An unknown column name gives null, which GetRowFromSelection treats as an absent
				// value.
				if ( _columns.NameToIndex.TryGetValue(strName, out index) == false ) return null;
				return this[index];
			}
		}

		public object this[int nColumnIndex]
		{
			get
			{
				return DispatchHelper.DispatchMethod(Object, METHOD_GET, nColumnIndex);
			}
		}
		#endregion

		#region Instance members

		public OneC_QueryResultSelection( object objQueryResultSelection, OneC_ColumnsCollection columns )
			: base( objQueryResultSelection )
		{
			_columns = columns;
		}

		private OneC_ColumnsCollection	_columns;

		#endregion
	}
}
