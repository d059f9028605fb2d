/*
 * Shows a screen whose main text comes from a template. In transparent mode it adds its own header
 * and footer labels, drawn over a panel that covers the workspace form. Begin runs the work
 * through FormStack.Invoke when the action is not interactive. _BeginImpl builds the controls on
 * the first begin, fills their text, lays them out and schedules focus on a background thread.
 * BeforeLeave either hides the controls or, when leaving only for a while, saves the id of the
 * last focused control so that a repeated Begin can focus it again. DisposeInternalResources
 * detaches and disposes the transparent-mode controls.
 */
using System;
using System.Drawing;
using Alnotor.DataCollection.Xml;
using Alnotor.Warehouse;
using Alnotor.CompactForms;
using Alnotor.Diagnostics;
using Alnotor.Barcoding;
using System.Runtime.InteropServices;
using System.Threading;


namespace Alnotor.Warehouse.Compact
{
	[ComVisible(false)]
	public class VisualUserAction : VisualAction
	{
		/// <summary>
		/// Built once per instance by MakeTransparentBackground and released in
		/// DisposeInternalResources.
		/// </summary>
		TransparentPanel _transparentPanel;

		public Label MainLabel;
		public Label headerLabel;
		public Label FooterLabel;

		/// <summary>
		/// An empty string means no control is saved. It is set by BeforeLeave(true) and read by a
		/// repeated Begin.
		/// </summary>
		string _savedLastFocusedControlId = "";

		public VisualUserAction()
		{
		}

		public string MainText 
		{ 
			get;
			set; 
		}

		public bool Transparent
		{
			get;
			set;
		}

		/// <summary>
		/// Transparent actions report as not interactive, which makes Begin run through
		/// FormStack.Invoke.
		/// </summary>
		public override bool Interactive
		{
			get
			{
				return !Transparent;
			}
		}

		public override bool IsModifyData
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Nulling the labels makes the next SetControls build new ones, because it only creates
		/// them when MainLabel is null.
		/// </summary>
		protected override void OnStartupInitialize()
		{
			base.OnStartupInitialize();

			MainLabel = null;
			headerLabel = null;
			FooterLabel = null;
		}

		/// <summary>
		/// The early return keeps one panel per instance. The panel covers the whole client area,
		/// starting at 0,0.
		/// </summary>
		private void MakeTransparentBackground()
		{
			if (_transparentPanel != null)
				return;

			ActionForm workspaceForm = Session.WorkspaceForm;

			// saving _transparentPanel has to be first to allow child controls to access it inside form constructor

			_transparentPanel = new TransparentPanel(workspaceForm);
			_transparentPanel.BorderStyle = System.Windows.Forms.BorderStyle.None;

			// order is important here - not only Visible = true will show the controls up on the screen, but also throw an exception in bad case :)
			_transparentPanel.Parent = workspaceForm;
			_transparentPanel.Left = 0;
			_transparentPanel.Top = 0;
			_transparentPanel.Width = workspaceForm.ClientSize.Width;
			_transparentPanel.Height = workspaceForm.ClientSize.Height;
		}

		public override void Begin()
		{
			Begin(false);
		}

		public override void Begin(bool repeatedly)
		{
			if (!Interactive)
			{
				// Overviews should be rendered synchronously to prevent situation when they are rendered
				// when UI thread is "dead" because it is waiting for the answer.
				// It is not guaranteed that synchronous Invoke will be called from other thread because
				// message loop is going to process incoming messages while waiting, and Overview WILL be processed
				// asynchronously in this case
				FormStack.Invoke(delegate()
					{
						_BeginImpl(repeatedly);
					});
			}
			else
			{
				_BeginImpl(repeatedly);
			}
		}

		private void _BeginImpl(bool repeatedly)
		{
			try
			{
				// Busy stays true for the whole body and is reset in finally. Exceptions are
				// logged and not rethrown.
				base.Begin();

				Busy = true;

				// A repeated begin keeps the existing controls and only refreshes their text and
				// layout.
				if (!repeatedly)
					SetControls();

				FillContent();

				if (!Transparent)
				{
					RefreshElementsLocation();
				}
				else
				{
					// In transparent mode a repeated begin refreshes the panel's background
					// instead of setting the session header and footer.
					if (repeatedly && _transparentPanel != null) 
						_transparentPanel.UpdateBackground();
				}

				// On a repeated begin, an active inplace control is validated; if there is none,
				// the saved control id is focused. A first begin passes "" instead.
				if (repeatedly)
				{
					if (InplaceContextStorage.ActiveControlContext != null)
						InplaceContextStorage.ValidateFocusedControl();
					else
						DefferedFocusInplaceControlOnBegin(_savedLastFocusedControlId);
				}
				else
				{
					DefferedFocusInplaceControlOnBegin("");
				}
			}
			catch (Exception ex)
			{
				Log.Write("_BeginImpl", ex);
			}
			finally
			{
				Busy = false;
			}
		}

		/// <summary>
		/// After waiting 300 ms, focus runs on the UI thread, and only if this action's Id still
		/// matches the global current action. This keeps a late callback from moving focus in a
		/// newer action. The thread is a background thread, so it does not keep the process alive.
		/// </summary>
		private void DefferedFocusInplaceControlOnBegin(string controlId)
		{
			Thread th = new Thread(delegate()
			{
				Thread.Sleep(300);

				FormStack.Invoke(delegate()
				{
					if (ActionsApplication.GlobalCurrentAction != null && ActionsApplication.GlobalCurrentAction.Id == Id)
						FocusInplaceControl(controlId);
				});
			});

			NightWatch.AddThreadRef(th);
			th.IsBackground = true;
			th.Start();
		}

		public override void RestoreAfterSleep()
		{
			base.RestoreAfterSleep();
			if (MainLabel != null)
				MainLabel.UpdateTemplatedText();
		}

		protected override void RefreshElementsLocation()
		{
			try
			{
				ActionsApplication.RefreshFlowGuid();
				if (Session != null)
				{
					bool change_header = Session.SetHeaderText(HeaderText);
					// Header and footer are both set; either change triggers a relayout.
					bool change_footer = Session.SetFooterText(FooterText);
					if (change_header || change_footer)
						Session.WorkspaceForm.LocateControls(this);
				}
			}
			catch (Exception ex)
			{
				Log.Write("VisualUserAction.RefreshElementsLocation", ex);
			}
		}

		protected void SetControls()
		{
			try
			{
				// Setting -1 forces the next LocateControls to lay out again, because no real
				// width equals -1.
				_widthLocated = -1;
				Session.WorkspaceForm.SuspendLayout();

				if (MainLabel == null)
				{
					MainLabel = new Alnotor.CompactForms.Label();
					MainLabel.Name = "tName12345";
					MainLabel.ForeColor = Color.Black;
					MainLabel.Font = FormStyle.CurrentStyle.NormalFont;

					// In non-transparent mode the label lives in Flow and resizes itself. In
					// transparent mode all three labels sit directly on the workspace form, above
					// the panel.
					if (!Transparent)
					{
						MainLabel.AutoResizable = true;
						MainLabel.Location = new Point(0, 0);
						Flow.Controls.Add(MainLabel);
					}
					else
					{
						MakeTransparentBackground();

						headerLabel = new Label();
						headerLabel.BackColor = Color.Transparent;
						headerLabel.TextAlign = ContentAlignment.TopCenter;
						headerLabel.ForeColor = Color.Black;
						headerLabel.Font = FormStyle.CurrentStyle.NormalFont;
						headerLabel.AutoResizable = true;

						FooterLabel = new Label();
						FooterLabel.BackColor = Color.Transparent;
						FooterLabel.TextAlign = ContentAlignment.TopLeft;
						FooterLabel.Font = FormStyle.CurrentStyle.NormalFont;

						// We assume that header and footer are static elements that always exist and don't need any additional initialization
						// The transparent panel is NEW on each action and must be initialized individually
						Session.WorkspaceForm.Controls.Add(headerLabel);
						Session.WorkspaceForm.Controls.Add(FooterLabel);
						MainLabel.BackColor = Color.Transparent;
						Session.WorkspaceForm.Controls.Add(MainLabel);
					}
				}
				else
				{
					// When the labels already exist, only the panel's background is refreshed.
					if (_transparentPanel != null) 
						_transparentPanel.UpdateBackground();
				}

				// The panel is brought to the front before the labels, so the main, header and
				// footer labels end up above it in the z-order.
				if (Transparent)
				{
					_transparentPanel.Visible = true;
					_transparentPanel.BringToFront();
				}

				MainLabel.Visible = true;
				MainLabel.BringToFront();

				if (headerLabel != null)
				{
					headerLabel.Visible = true;
					headerLabel.BringToFront();
				}

				if (FooterLabel != null)
				{
					FooterLabel.Visible = true;
					FooterLabel.BringToFront();
				}
			}
			catch (Exception ex)
			{
				Log.Write("VisualUserAction.SetControls", ex);
			}
		}

		/// <summary>
		/// Holds the Flow width that was last laid out. For example, if the first call lays out at
		/// width 240, a later call at 240 returns at once.
		/// </summary>
		int _widthLocated = -1;
		public override void LocateControls()
		{
			try
			{
				if (!Transparent)
				{
					if (_widthLocated == Flow.ClientSize.Width)
						return;

					Flow.SuspendLayout();

					int maxWidth = Flow.ClientSize.Width;
					MainLabel.Width = maxWidth;
					_widthLocated = Flow.ClientSize.Width;

					int maxHeight = Flow.ClientSize.Height;
					MainLabel.SetHeight(maxHeight);

					Flow.ResumeLayout();
				}
				else
				{
					// A null header means the transparent labels have not been built yet, so there
					// is nothing to place.
					if (headerLabel == null)
						return;

					Session.WorkspaceForm.SuspendLayout();

					Label headerTextLabel = Session.WorkspaceForm.HeaderTextLabel;
					if (headerTextLabel != null)
					{
						headerLabel.Location = new System.Drawing.Point(0, Session.WorkspaceForm.HeaderTextTop);
						headerLabel.Width = headerTextLabel.Width;
					}

					Label footerTextLabel = Session.WorkspaceForm.FooterTextLabel;
					if (footerTextLabel != null)
					{
						FooterLabel.Width = footerTextLabel.Width;
						FooterLabel.Left = footerTextLabel.Left;
						// The footer's bottom sits one pixel above FooterTextBottom. The main
						// label fills the space between header and footer: a header RealBottom of
						// 40 and a footer Top of 280 give a Top of 41 and a height of 239.
						FooterLabel.Top = Session.WorkspaceForm.FooterTextBottom  - FooterLabel.RealHeight - 1;
					}

					MainLabel.Location = new System.Drawing.Point(headerLabel.Left, headerLabel.RealBottom + 1);
					MainLabel.Size = new System.Drawing.Size(headerLabel.Width, FooterLabel.Top - MainLabel.Top);

					Session.WorkspaceForm.ResumeLayout();
				}
			}
			catch (Exception ex)
			{
				Log.Write("VisualUserAction.LocateControls", ex);
				// Unlike the other layout helpers, this one rethrows after logging.
				throw;
			}
		}

		/// <summary>
		/// The controls are hidden, not disposed, and the hiding runs on MainLabel's UI thread.
		/// Each control is checked for disposal again inside the delegate.
		/// </summary>
		protected void RemoveControls()
		{
			try
			{
				if (MainLabel != null && !MainLabel.IsDisposed)
				{
					FormControl parentForm = MainLabel.ParentForm;
					if (parentForm != null)
						parentForm.SuspendLayout();

					MainLabel.Invoke(new ThreadStart(() =>
					{
						if (MainLabel != null && !MainLabel.IsDisposed)
							MainLabel.Visible = false;
						if (headerLabel != null && !headerLabel.IsDisposed)
							headerLabel.Visible = false;
						if (FooterLabel != null && !FooterLabel.IsDisposed)
							FooterLabel.Visible = false;
						if (Transparent && _transparentPanel != null && !_transparentPanel.IsDisposed)
							_transparentPanel.Visible = false;
					}));
				}
			}
			catch (Exception ex)
			{
				Log.Write("VisualUserAction.RemoveControls", ex);
				throw;
			}
		}

		/// <summary>
		/// Labels that are null are skipped, and layout follows so the positions match the new
		/// text.
		/// </summary>
		protected void FillContent()
		{
			if (MainLabel != null)
				MainLabel.SetOrUpdateTemplatedText(MainText);
			if (headerLabel != null)
				headerLabel.SetOrUpdateTemplatedText(HeaderText);
			if (FooterLabel != null)
				FooterLabel.SetOrUpdateTemplatedText(FooterText);

			LocateControls();
		}

		/// <summary>
		/// Controls are searched in order: the header (this action's own, or else the form's), then
		/// the main label, then the footer, stopping at the first label that takes focus. The
		/// result from this action's own footer is not checked.
		/// </summary>
		protected void FocusInplaceControl(string controlId)
		{
			try
			{
				ActionForm awf = Session.WorkspaceForm;
				if (headerLabel == null)
				{
					if (awf != null && awf.HeaderTextLabel != null && awf.HeaderTextLabel.FocusInplaceControl(controlId))
						return;
				}
				else
				{
					if (headerLabel.FocusInplaceControl(controlId))
						return;
				}

				if (MainLabel != null && MainLabel.FocusInplaceControl(controlId))
					return;

				if (FooterLabel == null)
				{
					if (awf != null && awf.FooterTextLabel != null && awf.FooterTextLabel.FocusInplaceControl(controlId))
						return;
				}
				else
				{
					FooterLabel.FocusInplaceControl(controlId);
				}
			}
			catch (Exception ex)
			{
				Log.Write("VisualUserAction.FocusInplaceControl", ex);
			}
		}

		/// <summary>
		/// Uses the same header, main, footer order as FocusInplaceControl to move focus to the
		/// next inplace control.
		/// </summary>
		protected void FocusNextInplaceControl()
		{
			try
			{
				ActionForm awf = Session.WorkspaceForm;
				if (headerLabel == null)
				{
					if (awf != null && awf.HeaderTextLabel != null && awf.HeaderTextLabel.FocusNextInplaceCotrol())
						return;
				}
				else
				{
					if (headerLabel.FocusNextInplaceCotrol())
						return;
				}

				if (MainLabel != null && MainLabel.FocusNextInplaceCotrol())
					return;

				if (FooterLabel == null)
				{
					if (awf != null && awf.FooterTextLabel != null && awf.FooterTextLabel.FocusNextInplaceCotrol())
						return;
				}
				else
				{
					FooterLabel.FocusNextInplaceCotrol();
				}
			}
			catch (Exception ex)
			{
				Log.Write("VisualUserAction.FocusNextInplaceControl", ex);
			}
		}


		public override void BeforeLeave()
		{
			BeforeLeave(false);
		}

		/// <summary>
		/// The scanner is turned off in both cases. A temporary leave keeps the controls and saves
		/// the last active control id. A final leave hides the controls on the UI thread and clears
		/// the saved id.
		/// </summary>
		public override void BeforeLeave(bool temporarily)
		{
			TurnOffScanner();
			if (!temporarily)
			{
				base.BeforeLeave();
				FormStack.Invoke(delegate()
				{
					RemoveControls();
				});
			}

			if (temporarily && InplaceContextStorage.LastActiveControlContext != null) 
			{
				_savedLastFocusedControlId = InplaceContextStorage.LastActiveControlContext.ControlId;
			}
			else
			{
				_savedLastFocusedControlId = "";
			}
		}

		/// <summary>
		/// Only transparent mode releases controls here. Each one is detached from its parent
		/// before it is disposed. In non-transparent mode nothing is released by this method.
		/// </summary>
		protected override void DisposeInternalResources()
		{
			if (Transparent)
			{
				if (MainLabel != null)
				{
					MainLabel.Parent = null;

					if (!MainLabel.IsDisposed)
						MainLabel.Dispose();

					MainLabel = null;
				}

				if (headerLabel != null)
				{
					headerLabel.Parent = null;

					if (!headerLabel.IsDisposed)
						headerLabel.Dispose();
					
					headerLabel = null;
				}

				if (FooterLabel != null)
				{
					FooterLabel.Parent = null;

					if (!FooterLabel.IsDisposed)
						FooterLabel.Dispose();

					FooterLabel = null;
				}

				if (_transparentPanel != null)
				{
					_transparentPanel.Parent = null;

					if (!_transparentPanel.IsDisposed)
						_transparentPanel.Dispose();

					_transparentPanel = null;
				}
			}
		}
	}
}
