using System;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// The configuration's RFID search step, in no part; written from its callers (the configurations' RfidSearchAction,
	/// whose settings 115's designer model gives, the implementation interface, and 135's RfidSearchActionImpl, which asks
	/// it for its Implementation and Working), as the client's RfidReadAction: the settings of
	/// IRfidSearchActionImplementation, handed to the client's search screen, 135's RfidSearchActionImpl in
	/// MelleVia.Compact beside the client, which the step runs in its place.
	/// </summary>
	public class RfidSearchAction : VisualAction, IRfidSearchActionImplementation
	{
		private VisualAction implementation;

		public RfidSearchAction()
		{
			PlayReadTagSignal = true;
		}

		public string WelcomeText { get; set; }
		public string ScannedTag { get; set; }
		public string RfidCommand { get; set; }
		public string PowerValue { get; set; }
		public RfidTriggerMode TriggerMode { get; set; }
		public bool PlayReadTagSignal { get; set; }
		public string BeforeUpdateDirection { get; set; }

		/// <summary>The search screen that runs the step.</summary>
		public VisualAction Implementation
		{
			get { return implementation; }
		}

		public override bool Interactive
		{
			get { return true; }
		}

		protected override void OnStartupInitialize()
		{
			base.OnStartupInitialize();
			if (implementation == null)
			{
				implementation = (VisualAction)Activator.CreateInstance(Type.GetType("Alnotor.Warehouse.Compact.RfidSearchActionImpl, MelleVia.Compact", true));
				implementation.Finished += (sender, e) => OnFinished(e);
			}
			IRfidSearchActionImplementation settings = (IRfidSearchActionImplementation)implementation;
			// An unset text keeps the screen's own default.
			if (WelcomeText != null) settings.WelcomeText = WelcomeText;
			if (ScannedTag != null) settings.ScannedTag = ScannedTag;
			if (RfidCommand != null) settings.RfidCommand = RfidCommand;
			if (PowerValue != null) settings.PowerValue = PowerValue;
			settings.TriggerMode = TriggerMode;
			settings.PlayReadTagSignal = PlayReadTagSignal;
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
