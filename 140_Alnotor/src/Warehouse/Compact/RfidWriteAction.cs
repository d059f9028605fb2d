using System;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// The configuration's RFID write step, in no part; written from its callers (the configurations' RfidWriteAction,
	/// whose settings 115's designer model gives, with OnWriteSuccessed its other name of NextDirection, and the
	/// implementation interface), as the client's RfidReadAction: the settings of IRfidWriteActionImplementation, handed to
	/// the client's write screen, 135's RfidWriteActionImpl in MelleVia.Compact beside the client, which the step runs in
	/// its place.
	/// </summary>
	public class RfidWriteAction : VisualAction, IRfidWriteActionImplementation
	{
		private VisualAction implementation;

		public RfidWriteAction()
		{
			PlaySuccessSound = true;
			PlayErrorSound = true;
		}

		public string WelcomeText { get; set; }
		public string RfidCommand { get; set; }
		public string PowerValue { get; set; }
		public bool PlaySuccessSound { get; set; }
		public bool PlayErrorSound { get; set; }
		public string OnWriteFailed { get; set; }
		public bool StartImmediately { get; set; }

		public string OnWriteSuccessed
		{
			get { return NextDirection; }
			set { NextDirection = value; }
		}

		/// <summary>The write screen that runs the step.</summary>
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
				implementation = (VisualAction)Activator.CreateInstance(Type.GetType("Alnotor.Warehouse.Compact.RfidWriteActionImpl, MelleVia.Compact", true));
				implementation.Finished += (sender, e) => OnFinished(e);
			}
			IRfidWriteActionImplementation settings = (IRfidWriteActionImplementation)implementation;
			// An unset text keeps the screen's own default.
			if (WelcomeText != null) settings.WelcomeText = WelcomeText;
			if (RfidCommand != null) settings.RfidCommand = RfidCommand;
			if (PowerValue != null) settings.PowerValue = PowerValue;
			settings.PlaySuccessSound = PlaySuccessSound;
			settings.PlayErrorSound = PlayErrorSound;
			settings.OnWriteFailed = OnWriteFailed;
			settings.StartImmediately = StartImmediately;
			implementation.NextDirection = NextDirection;
			implementation.StartupInitialize();
		}

		public override void SetSession(ActionSession session)
		{
			base.SetSession(session);
			if (implementation != null)
				implementation.SetSession(session);
		}

		/// <summary>The screen starts in its Begin (its controls, then the write on a thread of its own).</summary>
		protected override void BeginImpl(bool repeatedly)
		{
			base.BeginImpl(repeatedly);
			implementation.Begin();
		}

		public override void BeforeLeave()
		{
			BeforeLeave(false);
		}

		/// <summary>The screen leaves in its BeforeLeave (the power kept, its controls off, the reader turned off).</summary>
		public override void BeforeLeave(bool temporarily)
		{
			implementation.BeforeLeave();
			base.BeforeLeave(temporarily);
		}

		public override void ProcessKey(KeyEventArgs e)
		{
			implementation.ProcessKey(e);
		}

		protected override void DisposeInternalResources()
		{
			base.DisposeInternalResources();
			if (implementation != null)
				implementation.DisposeResources();
		}
	}
}
