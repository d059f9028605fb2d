/*
 * Settings holder for writing to an RFID tag: display template, write command, power, failure
 * direction, sound flags and an immediate-start flag. It has no runtime logic of its own.
 */
using System;

namespace Alnotor.Warehouse
{
	using System.Runtime.InteropServices;
	using Alnotor.Execution;

	/// <summary>
	/// Чтение и запись в тег.
	/// </summary>
	[Guid("FDDE3568-DD15-4bd9-8F60-D4B6AF91F18E"), ClassInterface(ClassInterfaceType.AutoDual), ProgId("Alnotor.Warehouse.RfidAction")]
	public class RfidWriteAction : VisualAction
	{
        /// <summary>
        /// Public field backing StartImmediately, so the field and the property read and write the
        /// same value.
        /// </summary>
        public bool startImmediately = false;
		public RfidWriteAction() { }
			
		private string welcomeText = 
            @"RFID: {RFID.StateString}{RFID.ErrorText: <red size=""10"">" + 
            "\n\rОшибка: (0)</red>}";
		public string WelcomeText
		{
			get { return welcomeText; }
			set { welcomeText = value; }
		}

        /// <summary>
        /// Virtual, so a derived action can supply its own failure direction. It is null until set.
        /// </summary>
        public virtual string OnWriteFailed { get; set; }

        private bool playSuccessSound = true;
        public bool PlaySuccessSound
        {
            get { return this.playSuccessSound; }
            set { this.playSuccessSound = value; }
        }

        private bool playErrorSound = true;
        public bool PlayErrorSound
        {
            get { return this.playErrorSound; }
            set { this.playErrorSound = value; }
        }

        /// <summary>
        /// Default command text. This class stores it as set and does not parse it.
        /// </summary>
        private string rfidCommand = "write epc(32,32) = \"3008\"";
		public string RfidCommand
		{
			get { return rfidCommand; }
			set { rfidCommand = value; }
		}

		private string powerValue = "";// %
		public string PowerValue
		{
			get { return powerValue; }
			set { powerValue = value; }
		}

        public bool StartImmediately
        { 
            get { return this.startImmediately; }
            set { this.startImmediately = value; }
        }
    }
}
