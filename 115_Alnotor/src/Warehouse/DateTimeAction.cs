/*
 * Holds the settings of an on-screen date-entry step: the prompt, a date number, which date it
 * fills, buffer and current-date flags, the display format, and whether to remember the last
 * value. Two hidden flags back the visible DateTarget choice, and that property maps between them
 * in both directions.
 */
using Alnotor.Warehouse.Design;
using MultiLang;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using Alnotor.Common;

namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	[ml_DisplayGroup("BLL74A-485", "Visual"), // graphical
	ml_DisplayTypeName("BLMyvQ-807", "Date selection")] // JustDate Action
	public class DateTimeAction : VisualAction
	{
		string welcomeText = TR.Translate("AZA1Mg-15", "Enter the date:"); // ML>> AZA1Mg-15, "Enter the date:", Enter the date:
		int dateNumber = 0;
		bool setRegistrationDate = true;
		bool setExpiredDate = false;
		bool setForBuffer = true;
		bool setCurrent = true;
		/// <summary>
		/// This is a .NET custom date format: two-digit day, two-digit month and four-digit year,
		/// with '/' standing for the culture's date separator.
		/// </summary>
		string format = "dd/MM/yyyy";
		bool rememberPreviousValue = true;

		public DateTimeAction()
		{
		}
		
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string WelcomeText
		{
			get
			{
				return welcomeText;
			}
			set
			{
				welcomeText = value;
			}
		}

		public int DateNumber
		{
			get
			{
				return dateNumber;
			}
			set
			{
				dateNumber = value;
			}
		}

		[Alnotor.DataCollection.Xml.XmlSerializable(Alnotor.DataCollection.Xml.XmlSerializationType.Default)]
		[TypeConverter("Alnotor.Warehouse.Design.EnumTypeConverter, Alnotor.ZalvaVik.Design")]
		public DateTarget DateTarget
		{
			// Only setRegistrationDate is checked, so if both flags are false the getter reports
			// ExpiredDate, and if both are true it reports RegistrationDate.
			get
			{
				if (setRegistrationDate)
					return DateTarget.RegistrationDate;
				else
					return DateTarget.ExpiredDate;
			}
			set
			{
				// The setter keeps the two flags opposite: RegistrationDate gives true/false, and
				// any other value gives false/true.
				if (value == DateTarget.RegistrationDate)
				{
					setRegistrationDate = true;
					setExpiredDate = false;
				}
				else
				{
					setRegistrationDate = false;
					setExpiredDate = true;
				}
			}
		}


		/// <summary>
		/// Hidden from the property grid. Setting these raw flags directly does not keep them
		/// opposite; for example, setting SetRegisteredDate and SetExpiredDate both to false makes
		/// DateTarget read ExpiredDate.
		/// </summary>
		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		[Browsable(false)]
		public bool SetRegisteredDate
		{
			get
			{
				return setRegistrationDate;
			}
			set
			{
				setRegistrationDate = value;
			}
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		[Browsable(false)]
		public bool SetExpiredDate
		{
			get
			{
				return setExpiredDate;
			}
			set
			{
				setExpiredDate = value;
			}
		}


		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool SetForBuffer
		{
			get
			{
				return setForBuffer;
			}
			set
			{
				setForBuffer = value;
			}
		}



		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool SetCurrentDate
		{
			get
			{
				return setCurrent;
			}
			set
			{
				setCurrent = value;
			}
		}
		
		public string Format
		{
			get
			{
				return format;
			}
			set
			{
				format = value;
			}
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool RememberPreviousValue
		{
			get
			{
				return rememberPreviousValue;
			}
			set
			{
				rememberPreviousValue = value;
			}
		}
	}
}
