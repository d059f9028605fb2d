/*
 * Holds the settings of a register action that reports transaction status: three action references
 * to follow on errors, plus the register and register-settings names. It has no logic of its own.
 * Each property stores and returns its field unchanged, and all five fields start as empty
 * strings, so none of them reads as null before it is set.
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
	[ml_DisplayGroup("BMG4ow-839", "POS"), // cash register $NON-NLS-1$
	ml_DisplayTypeName("BMG42w-847", "POS: transaction status")] // cash register $NON-NLS-1$
internal class CRPrintTotalCalcStatus : Action
	{
		string errorDirection = "";
		string errorCRNotSelected = "";
		string errorCRSettingsNotSelected = "";
		string register = "";
		string registerSettings = "";

		/// <summary>
		/// The error settings take action references through an editor and converter that are named
		/// by string, so the design assembly is looked up only by name when a designer needs them.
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




		/// <summary>
		/// Register is edited as free text, and the setter keeps whatever it receives without
		/// validation.
		/// </summary>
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

		
	}
}
