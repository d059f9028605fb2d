/*
 * Shows a label with templated welcome text above a signature pad that fills the rest of the flow
 * area. When the action finishes with any next action other than undo or cancel, the drawn bitmap
 * is stored as a Picture in the session value named by PictureResult. Controls are created once
 * and reused on later Begin calls, while OnStartupInitialize and DisposeInternalResources drop
 * them so they are rebuilt. Return finishes the action only after something has been signed.
 */
using System;
using Alnotor.CompactForms;
using UnapiLegacy;
using System.Windows.Forms;
using Alnotor.Barcoding;
using Alnotor.DataCollection;
using Alnotor.Tasks.Environment;
using Alnotor.Warehouse.Communication;
using System.Drawing;
using SignatureManipulation;

namespace Alnotor.Warehouse.Compact
{
	public class SignAction : VisualAction
	{

		#region Override

		//Not need scanner
		public override bool NeedScanner
		{
			get { return false; }
		}

		//Action is interactive
		public override bool Interactive
		{
			get { return true; }
		}

		#endregion

		#region Properties

		public string WelcomeText { get; set; }

		public string PictureResult { get; set; }

		public bool HasSign 
		{
			get { return signControl != null && signControl.HasSign; }
		}

		#endregion

		public SignAction() { }

		#region Controls

		private Alnotor.CompactForms.Label infoLabel;

		private SignatureControl signControl;

		#region Common methods

		public override void Begin()
		{
			base.Begin();
			this.SetControls();
			this.LocateControls();
		}

		#endregion

		#region Local Scan Methods.

		private void SetControls()
		{
			this.Session.WorkspaceForm.SuspendLayout();

			// infoLabel serves as the marker that controls exist; signControl is always created
			// together with it.
			if (infoLabel == null)
			{
				infoLabel = new Alnotor.CompactForms.Label();
				infoLabel.ForeColor = System.Drawing.Color.Black;
				infoLabel.Font = FormStyle.CurrentStyle.BiggerFont;

				signControl = new SignatureControl();

				Flow.Controls.Add(infoLabel);
				Flow.Controls.Add(signControl);
			}

			signControl.BackColor = System.Drawing.Color.White;
			signControl.PenWidth = 2;
			// Clearing on every Begin means a reused pad never shows a previous signature.
			signControl.Clear(false);
			// Removing before adding keeps exactly one handler however many times Begin runs.
			signControl.Signed -= SignControl_Signed;
			signControl.Signed += SignControl_Signed;

			this.Session.WorkspaceForm.ResumeLayout(false);
		}

		void SignControl_Signed(object sender, EventArgs e)
		{
			this.RefreshElementsLocation();
		}

		public override void LocateControls()
		{
			try
			{
				Session.WorkspaceForm.SuspendLayout();
				infoLabel.SetOrUpdateTemplatedText(WelcomeText);
				infoLabel.Location = new System.Drawing.Point(2, 2);
				infoLabel.Size = new System.Drawing.Size(this.Flow.Width - 4, infoLabel.Height);
				infoLabel.Visible = true;

				// The pad starts 2 pixels below the label and fills the remaining height, keeping
				// 2-pixel margins. Example: a 240×300 flow with label bottom 30 gives the pad
				// location (2,32) and size 236×266.
				signControl.Location = new System.Drawing.Point(2, infoLabel.RealBottom + 2);
				signControl.Size = new System.Drawing.Size(this.Flow.Width - 4, this.Flow.Height - signControl.Top - 2);
				signControl.Visible = true;

				Session.WorkspaceForm.ResumeLayout();
			}
			catch (Exception e)
			{
				Alnotor.Log.Write("LocateControls SignAction ", e);
				// The exception is logged and rethrown to the caller.
				throw;
			}
		}

		protected override void OnFinished(ActionEventArgs ea)
		{
			// Nothing is stored when PictureResult is empty or the next action is undo or cancel.
			// If the pad yields no bitmap, null is stored.
			if (ea.NextActionName != "undo" && ea.NextActionName != "cancel" && !String.IsNullOrEmpty(PictureResult))
			{
				Picture res = null;
				var bm = signControl.GetBitmapResult(true);
				if (bm != null)
				{
					res = new Picture(bm);
				}
				AssignChange change;
				Session.SetTemplateValue(PictureResult, res, out change);
			}

			base.OnFinished(ea);
		}

		#endregion

		#endregion

		#region Processing keyboard scans

		public override void ProcessKey(KeyEventArgs e)
		{
			base.ProcessKey(e);
			// The base class handles keys first, and Return is ignored until a signature exists.
			if (e.Handled || !signControl.HasSign)
				return;

			if (e.KeyCode == Keys.Return)
			{
				OnFinished();
			}
		}

		#endregion

		#region Utils

		protected void RemoveControls()
		{
			if (infoLabel != null)
			{
				// The controls are hidden and detached but stay in Flow, so SetControls can reuse
				// them.
				infoLabel.Visible = false;
				signControl.Visible = false;
				this.signControl.Signed -= new EventHandler(this.SignControl_Signed);
			};
		}

		#endregion

		#region before leave

		public override void BeforeLeave()
		{
			base.BeforeLeave();

			this.RemoveControls();
		}

		#endregion
		
		#region IDisposable

		protected override void OnStartupInitialize()
		{
			base.OnStartupInitialize();
			signControl = null;
			infoLabel = null;
		}

		protected override void DisposeInternalResources()
		{
			infoLabel = null;
			signControl = null;
		}
		#endregion
	}
}
