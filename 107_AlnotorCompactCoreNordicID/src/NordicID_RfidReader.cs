/*
 * Runs a UHF RFID reader through MHL drivers. TurnOn opens the RFID, key backlight, keyboard and
 * trigger drivers once, saves their profiles and maps the trigger to VK_SCAN. Dispose restores
 * those profiles and closes the drivers. ReadTags starts a background loop that runs inventories
 * until m_Thread is cleared. While the scan key is held, the loop passes hex tag ids to
 * OnSuccessfulRead on the UI thread. The reader disposes itself whenever any workflow ends.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Text;
using MelleVia;
using Alnotor.Warehouse.Compact;
using Alnotor.CompactForms;
using NordicId;
using Control = System.Windows.Forms.Control;
using RfidReaderState = MelleVia.RfidReaderState;

namespace Alnotor.Compact.Core.NordicID
{
	public class NordicID_RfidReader : RfidReader, IDisposable
	{
		private const string RFID_PROFILE = "RFIDSavedProfile";
		private const string KEYBL_PROFILE = "KeyBlSavedProfile";
		private const string KEYB_PROFILE = "KeybSavedProfile";
		private const string TRIGGER_PROFILE = "TriggerSavedProfile";

		private NordicID_MobileComputer nmc;
		private bool isTurnedOn = false;
		private Control host;
		/// <summary>
		/// Set by key events forwarded from NordicID_MobileComputer. Run reports tags only while
		/// this is true.
		/// </summary>
		private bool VK_SCAN_isDown = false;

		public const int INVALID_HANDLE_VALUE = -1;
		private const int THREAD_JOIN_TIME = 500;
		public const int EPC_LENGTH = 12; // 96 bits
		public const int MAX_TAGS = 200; // Not Used
		private const int RSSI_BASE = 75;
		private const int RSSI_TOP = 115;
		private const int RSSI_RANGE = 40; 
		private const int N_LIGHTS = 8;
		private const int LIGHT_STEP = 5;
        
		private bool bOpenOk = false;
		
		private bool bLocating = false;
		private bool bScanning = false;

		private NordicId.MHL _mhl; // drivers interface manager
        private bool _mhlOpening = false;
		/// <summary>
		/// 0 means not open. VALID_HANDLE also rejects INVALID_HANDLE_VALUE.
		/// </summary>
		private int hRFID = 0; // rfid driver handle
		private int hKeyb=0; // keyboard driver handle
		private int hKeyBl = 0; // keyboard backlight driver handle
		private int hTrigger = 0; // trigger button driver handle

		/// <summary>
		/// Also serves as the loop flag: Run continues while this is non-null, and TurnOff and
		/// Dispose stop it by setting it to null.
		/// </summary>
		private Thread m_Thread; // generic thread handler
		private string[] lightLevel = new string[N_LIGHTS];
		private int currentLevel=0;
		private bool bLightsOn = false;
		private bool bBlinkOn = false;

		public NordicID_RfidReader(NordicID_MobileComputer nmc)
		{
			this.nmc = nmc;
			ActionWorkflow.NewWorkflow += ActionWorkflow_NewWorkflow;
		}

        void ActionWorkflow_NewWorkflow(object sender, WorkflowEventArgs e)
        {
            e.Workflow.Ended += Workflow_Ended;
        }

        void Workflow_Ended(object sender, WorkflowEventArgs e)
        {
            // The handler unsubscribes itself, so each workflow triggers at most one Dispose.
            e.Workflow.Ended -= Workflow_Ended;
            Dispose();
        }

        public override uint TxPower
        {
            get
            {
                return 50;
            }
            set
            {                
            }
        }
        
        public string ErrorText { get { return ""; } }

		public override bool IsTurnedOn
		{
			get { return isTurnedOn; }
		}

		public override void TurnOn(Control control)
		{
			// Does nothing while the reader is on or a read thread exists.
			if (m_Thread != null||isTurnedOn)
				return;

			host = control;

			if(_mhl==null)
			    OpenDrivers();

			// OpenDrivers sets _mhl to null when the RFID driver is unusable. The reader then
			// stays off, and a later TurnOn retries.
			if (_mhl == null)
				return;

			isTurnedOn = true;
		}

		public override void TurnOff()
		{
			// Setting m_Thread to null ends Run after its current pass without closing drivers.
			// Clearing bScanning lets ReadTags start again.
			m_Thread = null;
			isTurnedOn = false;
			bScanning = false;
		}

		internal void GlobalKeyDown(KeyEventArgs e)
		{
			if (e.KeyValue == NordicID_MobileComputer.VK_SCAN)
			{
				VK_SCAN_isDown = true;
				OnStateChanged();
			}
		}

		internal void GlobalKeyUp(KeyEventArgs e)
		{
			if (e.KeyValue == NordicID_MobileComputer.VK_SCAN)
			{
				VK_SCAN_isDown = false;
				OnStateChanged();
			}
		}

        /// <summary>
        /// State reports Initialization while _mhlOpening is true; an early return on a bad RFID
        /// driver clears it and _mhl.
        /// </summary>
        private void OpenDrivers()
        {
            _mhlOpening = true;
            _mhl = nmc.GetMHL();
            OnStateChanged();

            hRFID = _mhl.OpenDrv("RFID");
            int LastError = _mhl.GetLastError();
            string Frequency = _mhl.GetString(hRFID, "RFID.Frequency");
            string module = _mhl.GetString(hRFID, "RFID.Module");
            bool isThingMagic = module.StartsWith("ThingMagic");
            // The driver is accepted only if the handle is valid, the module string has the
            // expected prefix, and either the last error is 0 or the frequency is "UHF". For
            // example, error 5 with "UHF" still passes.
            if (!VALID_HANDLE(hRFID) || (LastError != 0 && Frequency!="UHF") || isThingMagic==false)
            {
                if (VALID_HANDLE(hRFID))
                    _mhl.CloseDrv(hRFID);
                hRFID = 0;
                _mhl = null;
                _mhlOpening = false;
                OnStateChanged();
                return;
            }
            // Each profile is saved before any setting changes, so Dispose can restore it.
            _mhl.SaveProfile(hRFID, RFID_PROFILE);
            _mhl.SetString(hRFID, "RFID.TagType", "EPC C1G2"); // select Gen2 TagType  "EPC C1G2"

            hKeyBl = _mhl.OpenDrv("KeyBacklight");
            hKeyb = _mhl.OpenDrv("Keyboard");
            hTrigger = _mhl.OpenDrv("TriggerButton");
            bOpenOk = VALID_HANDLE(hKeyBl) && VALID_HANDLE(hKeyb) && VALID_HANDLE(hTrigger);

            // Profiles SAVING
            _mhl.SaveProfile(hKeyBl, KEYBL_PROFILE);
            _mhl.SaveProfile(hKeyb, KEYB_PROFILE);
            _mhl.SaveProfile(hTrigger, TRIGGER_PROFILE);

            _mhl.SetDword(hKeyBl, "KeyBacklight.scan", 100);
            _mhl.SetDword(hKeyb, "Keyboard.ScanMode", 0);
            _mhl.SetDword(hKeyb, "Keyboard.Reload", 1);

            // The trigger button then emits VK_SCAN, which reaches GlobalKeyDown and GlobalKeyUp.
            _mhl.SetDword(hTrigger, "Trigger.VirtualKey", NordicID_MobileComputer.VK_SCAN);


            _mhlOpening = false;
            OnStateChanged();
        }

        private bool VALID_HANDLE(int hDrv)
        {
            if (hDrv == 0 || hDrv == INVALID_HANDLE_VALUE)
                return false;
            return true;
        }

		public override RfidReaderState State
		{
			get
			{
				// Checks run in order. With no drivers the state is NotInitialized, and while
				// drivers open it is Initialization. With a thread running it is Active if the key
				// is held and Waiting otherwise. With drivers open but no thread it is
				// NotInitialized again.
				if (_mhl == null)
					return RfidReaderState.NotInitialized;
				if (_mhlOpening)
					return RfidReaderState.Initialization;
				if (m_Thread != null && VK_SCAN_isDown)
					return RfidReaderState.Active;
				else if (m_Thread == null)
					return RfidReaderState.NotInitialized;
				else
					return RfidReaderState.Waiting;
			}
		}

		public override void ReadTags(RfidReadCommand command)
		{
			// Allows only one read thread at a time. TurnOff or Dispose must reset the flags
			// before reading can start again.
			if (bLocating || bScanning || m_Thread != null)
                return;

			bScanning = true;

			// inibit backlight from trigger press
			_mhl.SetDword(hKeyBl, "KeyBacklight.ok", 0);

			m_Thread = new Thread(new ThreadStart(Run));

			// A background thread does not keep the process alive. OnStateChanged runs before
			// Start, so listeners already see Waiting.
			m_Thread.IsBackground = true;
			OnStateChanged();
			m_Thread.Start();

        }

        // thread code
        public void Run()
        {
            int n, tagsCount;
			// The lock is held for the whole loop, so Dispose's empty lock waits until the loop
			// exits.
			lock (this)
			{
				while (m_Thread != null)
				{
					_mhl.Execute(hRFID, "RFID.Inventory");
					tagsCount = _mhl.GetInt(hRFID, "RFID.TagsCount");
					// Inventories keep running while the key is up, but tags are reported only
					// while it is held.
					if (tagsCount > 0 && VK_SCAN_isDown)
					{
						RfidTag[] tags = new RfidTag[tagsCount];
						for (n = 0; n < tagsCount; n++)
						{
							// Selects tag n and sets the read parameters. The id that is kept
							// comes from RFID.ChipId.
							_mhl.SetDword(hRFID, "RFID.CurrentId", (uint)n);
							_mhl.SetDword(hRFID, "RFID.EPCC1G2.Bank", 0);
							_mhl.SetDword(hRFID, "RFID.BlockPointer", 4);
							_mhl.SetDword(hRFID, "RFID.BlockCount", 4);
							_mhl.GetBin(hRFID, "RFID.EPCC1G2.Read");
							byte[] chipid = _mhl.GetBin(hRFID, "RFID.ChipId");
							_mhl.GetString(hRFID, "RFID.ChipId");
							StringBuilder builder = new StringBuilder();
							// Each byte becomes two uppercase hex digits, so {0xE2, 0x00, 0x1A}
							// gives "E2001A".
							foreach (byte b in chipid)
							{
								builder.Append(b.ToString("X2"));
							}
							tags[n] = new RfidTag(builder.ToString());
						}
						// Each pass builds a new array and reports it. A tag that stays in range
						// is therefore reported again on every pass.
						FormStack.BeginInvoke(new ThreadStart(() => OnSuccessfulRead((RfidCommand)null, tags)));
					}
				}
			}
        }

        private void LightsOn(int level)
        {
            if (level == currentLevel && bLightsOn)
                return;
            if (level > currentLevel || !bLightsOn)
                for (int i = currentLevel; i <= level; i++)
                    _mhl.SetDword(hKeyBl, lightLevel[i], 100);
            else
                for (int i = currentLevel; i > level; i--)
                    _mhl.SetDword(hKeyBl, lightLevel[i], 0);
            currentLevel = level;
            bLightsOn = true;
        }

        private void LightsOff()
        {
            if (!bLightsOn)
                return;
            for (int i = 0; i < N_LIGHTS; i++)
                _mhl.SetDword(hKeyBl, lightLevel[i], 0);
            currentLevel = 0;
            bLightsOn = false;
        }

        public void Dispose()
        {
            // Stops the Run loop before closing the RFID driver, and waits for the loop, which
            // holds this lock, to finish.
            m_Thread = null;
            // The empty lock blocks until Run has released it, so drivers are not closed during an
            // inventory.
            lock (this) { }
            isTurnedOn = false;
            bScanning = false;
            // Each driver is restored from its saved profile and then closed. Its handle is set to
            // 0, so a second Dispose skips it.
            if (VALID_HANDLE(hRFID))
            {
                _mhl.LoadProfile(hRFID, RFID_PROFILE);
                _mhl.CloseDrv(hRFID);
                hRFID = 0;
            }
            if (VALID_HANDLE(hKeyBl))
            {
                LightsOff();
                _mhl.SetDword(hKeyBl, "KeyBacklight.scan", 0);
                _mhl.LoadProfile(hKeyBl, KEYBL_PROFILE);
                _mhl.CloseDrv(hKeyBl);
                hKeyBl = 0;
            }
            if (VALID_HANDLE(hKeyb))
            {
                _mhl.LoadProfile(hKeyb, KEYB_PROFILE);
                _mhl.CloseDrv(hKeyb);
                hKeyb = 0;
            }
            if (VALID_HANDLE(hTrigger))
            {
                _mhl.LoadProfile(hTrigger, TRIGGER_PROFILE);
                _mhl.CloseDrv(hTrigger);
                hTrigger = 0;
            }
            // With _mhl null, State reports NotInitialized and the next TurnOn reopens the
            // drivers.
            _mhl = null;
        }

		public override bool AllowTagReading
		{
			get { return true; }
		}

		public override bool AllowTagWriting
		{
			get { return false; }
		}
	}
}
