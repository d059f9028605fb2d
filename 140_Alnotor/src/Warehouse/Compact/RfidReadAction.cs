using System;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// The configuration's RFID read step, in no part; written from its callers (050's configurations, the implementation
	/// interface, whose members cite it, and 135's RfidReadActionImpl, which asks it for its Implementation): the settings
	/// of IRfidReadActionImplementation, handed to the client's reading screen, 135's RfidReadActionImpl in
	/// MelleVia.Compact beside the client (as the Android client's RfidActionBase hands them to its implementation),
	/// which the step runs in its place.
	/// </summary>
	public class RfidReadAction : VisualAction, IRfidReadActionImplementation
	{
		private VisualAction implementation;

		public RfidReadAction()
		{
			Columns = new ItemsColumnCollection();
		}

		public string WelcomeText { get; set; }
		public string RfidCommand { get; set; }
		public string ScannedTag { get; set; }
		public string PowerValue { get; set; }
		public string ScannedTags { get; set; }
		public string OnTagScanned { get; set; }
		public bool CleanTagsBeforeNewReading { get; set; }
		public bool UseRepetitiveTagReads { get; set; }
		public bool StartImmediately { get; set; }
		public string ListBoxItems { get; set; }
		public ItemsColumnCollection Columns { get; set; }
		public string SelectedItem { get; set; }
		public bool PlaySuccessSounds { get; set; }
		public bool PlayFailSounds { get; set; }
		public RfidTriggerMode TriggerMode { get; set; }
		public RfidReadMode Mode { get; set; }
		public int MaxTagsPerReading { get; set; }
		public string BeforeUpdateDirection { get; set; }

		/// <summary>The reading screen that runs the step.</summary>
		public VisualAction Implementation
		{
			get { return implementation; }
		}

		public override bool Interactive
		{
			get { return true; }
		}

		public override bool RunAsync
		{
			get { return implementation != null && implementation.RunAsync; }
		}

		protected override void OnStartupInitialize()
		{
			base.OnStartupInitialize();
			if (implementation == null)
			{
				implementation = (VisualAction)Activator.CreateInstance(Type.GetType("Alnotor.Warehouse.Compact.RfidReadActionImpl, MelleVia.Compact", true));
				implementation.Finished += (sender, e) => OnFinished(e);
			}
			IRfidReadActionImplementation settings = (IRfidReadActionImplementation)implementation;
			// An unset text keeps the screen's own default.
			if (WelcomeText != null) settings.WelcomeText = WelcomeText;
			if (RfidCommand != null) settings.RfidCommand = RfidCommand;
			if (ScannedTag != null) settings.ScannedTag = ScannedTag;
			if (PowerValue != null) settings.PowerValue = PowerValue;
			if (ScannedTags != null) settings.ScannedTags = ScannedTags;
			if (OnTagScanned != null) settings.OnTagScanned = OnTagScanned;
			if (ListBoxItems != null) settings.ListBoxItems = ListBoxItems;
			if (SelectedItem != null) settings.SelectedItem = SelectedItem;
			settings.CleanTagsBeforeNewReading = CleanTagsBeforeNewReading;
			settings.UseRepetitiveTagReads = UseRepetitiveTagReads;
			settings.StartImmediately = StartImmediately;
			settings.Columns = Columns;
			settings.PlaySuccessSounds = PlaySuccessSounds;
			settings.PlayFailSounds = PlayFailSounds;
			settings.TriggerMode = TriggerMode;
			settings.Mode = Mode;
			if (MaxTagsPerReading > 0) settings.MaxTagsPerReading = MaxTagsPerReading;
			settings.BeforeUpdateDirection = BeforeUpdateDirection;
			implementation.NextDirection = NextDirection;
			implementation.StartupInitialize();
		}

		public override void SetSession(ActionSession session)
		{
			base.SetSession(session);
			if (implementation != null)
				implementation.SetSession(session);
		}

		protected override void BeginImpl(bool repeatedly)
		{
			base.BeginImpl(repeatedly);
			implementation.Begin(repeatedly);
		}

		public override void BeforeLeave()
		{
			BeforeLeave(false);
		}

		public override void BeforeLeave(bool temporarily)
		{
			implementation.BeforeLeave(temporarily);
			base.BeforeLeave(temporarily);
		}

		public override void ProcessKey(KeyEventArgs e)
		{
			implementation.ProcessKey(e);
		}

		public override void ProcessDirection(string direction)
		{
			implementation.ProcessDirection(direction);
		}

		protected override void DisposeInternalResources()
		{
			base.DisposeInternalResources();
			if (implementation != null)
				implementation.DisposeResources();
		}
	}
}
