/*
 * An action with a single setting, Immediately, which starts true and is shown in the designer
 * through a boolean converter named by string.
 */
using System;
using System.Runtime.InteropServices;
using Alnotor.Warehouse.Design;
using MultiLang;


namespace Alnotor.Warehouse
{
	[ComVisible(false)]	
	[ml_DisplayTypeName("BMG5fQ-855", "Completion")]
	[Icon(@"Action - Выход")]
	public class FinishAction : Action
	{
		public FinishAction()
		{
		}

		[System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool Immediately
		{
			get{ return this.immediately; }
			set{ this.immediately = value; }
		}

		private bool immediately = true;
	}
}
