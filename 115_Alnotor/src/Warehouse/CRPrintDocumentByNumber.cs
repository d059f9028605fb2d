/*
 * Holds the settings of a register action that prints one document chosen by its number: three
 * action references to follow on errors, the register and register-settings names, and the
 * document number. Each property is a plain read/write wrapper over its field with no checks, so
 * any string, including null, is stored as given.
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
	ml_DisplayTypeName("BMG4yw-845", "POS printing: document by number")] // cash register $NON-NLS-1$
internal class CRPrintDocumentByNumber : Action
	{
		/// <summary>
		/// The string settings start as empty strings, so their getters return "" rather than null
		/// until they are assigned.
		/// </summary>
		string errorDirection = "";
		string errorCRNotSelected = "";
		string errorCRSettingsNotSelected = "";
		string register = "";
		string registerSettings = "";

		/// <summary>
		/// This field has no initializer, so DocumentNumber returns null until it is set, unlike
		/// the other string settings.
		/// </summary>
		string documentNumber;


		/// <summary>
		/// The editor and type converter are named by assembly-qualified strings, so they are
		/// resolved by name when a designer asks for them, and this class needs no compile-time
		/// reference to the design assembly.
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

		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string DocumentNumber
		{
			get
			{ 
				return documentNumber; 
			}
			set
			{ 
				documentNumber = value; 
			}
		}

	
	}
}
