/*
 * Holds static display and input settings shared by the form code. The setters only store values,
 * while FormDH and HiRes work out their results from OSVersion, Scale, FormControl and FormStack
 * state each time they are read.
 */
using System.Windows.Forms;
namespace Alnotor.CompactForms
{
	public static class FormOptions
	{
		private static ScreenMode screenMode;
		private static OSVersion osVersion;
		private static bool kiosk;
		private static bool _fNoStartBtn;

		public static ScreenMode ScreenMode
		{
			get
			{
				return screenMode;
			}
			set
			{
				screenMode = value;
			}
		}

		public static OSVersion OSVersion
		{
			get
			{
				return osVersion;
			}
			set
			{
				osVersion = value;
			}
		}

		public static Keys EscapeKey { get; set; }

		public static Keys EnterKey { get; set; }

		public static int Scale { get; set; }

		/// <summary>
		/// On CE with a menu, this height grows with Scale, so Scale 2 gives 28*2 = 56. It is zero
		/// on other OS versions or when NoMenuMode is set.
		/// </summary>
		public static int FormDH
		{
			get
			{
				if (OSVersion == OSVersion.CE)
				{
					if (FormControl.NoMenuMode)
						return 0;

					return 28*Scale;
				}
				else
				{
					return 0;
				}
			}
		}

		public static bool Kiosk
		{
			get
			{
				return kiosk;
			}
			set
			{
				kiosk = value;
			}
		}

		public static bool NoStartBtn
		{
			get
			{
				return _fNoStartBtn;
			}
			set
			{
				_fNoStartBtn = value;
			}
		}

		/// <summary>
		/// FormStack.OwnerForm must be set before this is read. A client width of 320 counts as not
		/// high resolution, and 321 or more does.
		/// </summary>
		public static bool HiRes
		{
			get
			{
				return FormStack.OwnerForm.ClientSize.Width > 320;
			}
		}

		public static bool NoKeyboard { get; set; }
	}
}
