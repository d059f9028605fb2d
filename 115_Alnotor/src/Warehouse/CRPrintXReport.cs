/*
 * Holds the settings of a register action that prints an X-report: error action references, the
 * register and register-settings names, a print flag and a report-data string. Like the other
 * register actions, it has no behaviour of its own, and each property stores and returns its field
 * as given. NeedPrint starts true and every string starts empty.
 */
using Alnotor.Warehouse.Design;
using MultiLang;
using MultiLang.Xml;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using Alnotor.Common;

namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	[ml_DisplayGroup("BLL9RQ-628", "POS"),
	ml_DisplayTypeName("BLL9RA-627", "POS printing: X-report")] // cash register
internal class CRPrintXReport : Action
	{
		string errorDirection = "";
		string errorCRNotSelected = "";
		string errorCRSettingsNotSelected = "";
		string register = "";
		string registerSettings = "";
		/// <summary>
		/// Defaults to true, so a newly created action has printing switched on until NeedPrint is
		/// set to false.
		/// </summary>
		bool needPrint = true;
		/// <summary>
		/// Starts empty, not null. ReportData is a plain editable string, and no format is enforced
		/// here.
		/// </summary>
		string reportData = "";
	
		/// <summary>
		/// As in the other register actions, the three error properties take action references
		/// through an editor and converter that are named by string.
		/// </summary>
		[Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		[TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
		public string ErrorDirection
		{
			get
			{
				return errorDirection;
		 }
			set
			{
				errorDirection = value; 
		   }
			}

		[Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		[TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
		public string ErrorCRNotSelected
		{
			get
			{ 
				return errorCRNotSelected; 
			}
			set
			{ 
				errorCRNotSelected = value; 
			}
		}


		[Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		[TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
		public string ErrorCRSettingsNotSelected
		{
			get
			{ 
				return errorCRSettingsNotSelected; 
			}
			set
			{ 
				errorCRSettingsNotSelected = value; 
			}
		}




		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string Register
		{
			get
			{
				return register;
			}
			set
			{
				register = value;
			}
		}

		
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string RegisterSettings
		{
			get
			{
				return registerSettings;
			}
			set
			{
				registerSettings = value;
			}
		}

		

		/// <summary>
		/// Uses the design assembly's boolean converter instead of the default one, so the grid
		/// shows this flag through that converter.
		/// </summary>
		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool NeedPrint
		{
			get
			{ 
				return needPrint; 
			}
			set
			{ 
				needPrint = value; 
			}
		}

		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string ReportData
		{
			get
			{ 
				return reportData; 
			}
			set
			{ 
				reportData = value; 
			}
		}

	
	}
}
