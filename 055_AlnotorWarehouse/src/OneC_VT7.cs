/*
 * Adapts a value table object to the OneC_VT base by calling its methods by name through
 * InvokeWithName. It covers row and column counts and adding columns and rows. The typed AddColumn
 * gives numeric types and bool the "Число" type string and leaves every other type untyped. AddRow
 * appends a row and then wraps the table object through OneC_ValueTableRow.Create.
 */
using System;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class OneC_VT7 : OneC_VT
	{
		/// <summary>
		/// The dispatch result is converted with Convert.ToInt32, which accepts numeric or string
		/// values.
		/// </summary>
		public override int	ColumnsCount	{	get {	return Convert.ToInt32( InvokeWithName( "КоличествоКолонок" ) );	}	}
		public override int	Count			{	get {	return RowsCount();	}	}

		public OneC_VT7( object objValueTable ) : base( objValueTable )
		{
		}

		public void NewColumn( string strName, string strType = null )
		{
			InvokeWithName( "НоваяКолонка", strName, strType );
		}
		public int RowsCount()
		{
			return Convert.ToInt32( InvokeWithName( "КоличествоСтрок" ) );
		}

		public override void AddColumn( string strName )
		{
			this.NewColumn( strName );
		}

		/// <summary>
		/// bool is grouped with the number types, so AddColumn("Flag", typeof(bool)) creates a
		/// "Число" column. A string or DateTime column gets a null type.
		/// </summary>
		public override void AddColumn(string strName, Type type)
		{
			if (type == typeof(int) || type == typeof(short) || type == typeof(float) || type == typeof(double) || type == typeof(long) || type == typeof(bool) || type == typeof(decimal))
			{
				this.NewColumn(strName, "Число");
			}
			else
			{
				this.NewColumn(strName);
			}
		}

		public int CurrentRow()
		{
			return Convert.ToInt32( InvokeWithName( "ТекущаяСтрока" ) );
		}

		public void NewRow()
		{
			InvokeWithName( "НоваяСтрока" );
		}

		public override IValueTableRow AddRow()
		{
			NewRow();
			// The row wrapper is created from the table object itself, not from a returned row.
			return OneC_ValueTableRow.Create( _obj );
		}
	}
}
