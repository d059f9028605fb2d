using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Alnotor.CompactForms;
using Label = Alnotor.CompactForms.Label;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// The screen of a running workflow (an operation, or an opened document): the actions put
	/// their controls on its workspace, between the header line (the action's HeaderText) and the
	/// footer line (its FooterText), above which the document type's info strings are shown. A fullscreen
	/// action hides the header and the info strings, a really fullscreen one the footer too. The
	/// opened forms are listed, so that a document's form is found by the document's id.
	/// </summary>
	public class ActionForm : FormControl
	{
		private static readonly List<ActionForm> _opened = new List<ActionForm>();

		private readonly Label _headerTextLabel;
		private readonly Label _footerTextLabel;
		private readonly Label _infoFooter = new Label();
		private readonly System.Windows.Forms.Control _workspace = new System.Windows.Forms.Control();
		private string _backgroundImageString;
		private bool _fullscreen;
		private bool _reallyFullscreen;

		public ActionForm(ActionWorkflow workflow)
		{
			MainWorkflow = workflow;
			_headerTextLabel = new SessionLabel(workflow);
			_footerTextLabel = new SessionLabel(workflow);
			foreach (Label label in new[] { _headerTextLabel, _infoFooter, _footerTextLabel })
			{
				label.AutoSize = false;
				label.Height = 0;
				Controls.Add(label);
			}
			Controls.Add(_workspace);
			// The workspace shows the screen's background picture under the steps' controls; the keys it takes (the debugger's,
			// or the typed ones while the screen hands it the focus) are the screen's.
			_workspace.Paint += delegate(object sender, System.Windows.Forms.PaintEventArgs e) { if (Background != null) e.Graphics.DrawImageUnscaled(Background, -_workspace.Left, -_workspace.Top); };
			_workspace.KeyDown += delegate(object sender, System.Windows.Forms.KeyEventArgs e) { OnKeyDown(e); };
			_workspace.KeyPress += delegate(object sender, System.Windows.Forms.KeyPressEventArgs e) { OnKeyPress(e); };
			Resize += delegate { LocateControls(null); };
			lock (_opened)
				_opened.Add(this);
			// The device's scans reach the screen while it is on top (SendBarcodeEvent), as the client's other forms take them.
			CommonDevice.Current.Scan += Device_Scan;
			// A step's control hidden while it has the focus (the quantity box after its step) hands it to the screen, as
			// .NET does (Mono leaves it on the hidden control, which takes no keys; the screen, a container, gives the focus
			// back to it unless it is disabled meanwhile).
			_workspace.ControlAdded += delegate(object sender, System.Windows.Forms.ControlEventArgs e)
			{
				e.Control.VisibleChanged += delegate { if (!e.Control.Visible && e.Control.Focused) { e.Control.Enabled = false; Focus(); e.Control.Enabled = true; } };
			};
			Closing += delegate
			{
				CommonDevice.Current.Scan -= Device_Scan;
				lock (_opened)
					_opened.Remove(this);
			};
		}

		/// <summary> The header and footer lines show their step's template as the workflow's session works it out. </summary>
		private class SessionLabel : Label
		{
			private readonly ActionWorkflow _workflow;

			public SessionLabel(ActionWorkflow workflow)
			{
				_workflow = workflow;
			}

			public override void SetOrUpdateTemplatedText(string text)
			{
				if (!string.IsNullOrEmpty(text) && _workflow.Session != null)
					text = ((string)_workflow.Session.ProcessTemplate(text)).Trim('\r', '\n');
				base.SetOrUpdateTemplatedText(text);
			}
		}

		/// <summary> The keys of the screen go to the workflow's current step (its key jumps: Escape ends a cyclic operation). </summary>
		public override void Form_KeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			MainWorkflow.AcceptKeyDown(e);
		}

		private void Device_Scan(object sender, Alnotor.Barcoding.ScanEventArgs e)
		{
			SendBarcodeEvent(e);
		}

		/// <summary> The form of the opened document with this id, or null. </summary>
		public static ActionForm GetFormByDocumentId(string documentId)
		{
			lock (_opened)
			{
				foreach (ActionForm form in _opened)
				{
					Document document = form.MainWorkflow.GetDocument();
					if (document != null && document.Id == documentId)
						return form;
				}
			}
			return null;
		}

		/// <summary> The documents of the opened forms. </summary>
		public static DocumentCollection GetOpenedDocuments()
		{
			var documents = new DocumentCollection();
			lock (_opened)
			{
				foreach (ActionForm form in _opened)
				{
					Document document = form.MainWorkflow.GetDocument();
					if (document != null)
						documents.Add(document);
				}
			}
			return documents;
		}

		/// <summary> A form that shows the old document goes on with the new one. </summary>
		public static void RefreshDocument(Document oldDocument, Document newDocument)
		{
			if (oldDocument == null)
				return;
			ActionForm form = GetFormByDocumentId(oldDocument.Id);
			if (form != null)
				form.MainWorkflow.SetDocument(newDocument);
		}

		public ActionWorkflow MainWorkflow { get; private set; }

		/// <summary> The area between the header and the info strings that the steps lay their controls out on (the session's Workspace). </summary>
		public System.Windows.Forms.Control Workspace
		{
			get { return _workspace; }
		}

		public Label HeaderTextLabel
		{
			get { return _headerTextLabel; }
		}

		public Label FooterTextLabel
		{
			get { return _footerTextLabel; }
		}

		/// <summary> The document type's info strings, above the footer. </summary>
		public Label InfoFooter
		{
			get { return _infoFooter; }
		}

		/// <summary> Where the header text begins. </summary>
		public int HeaderTextTop
		{
			get { return _headerTextLabel.Top; }
		}

		/// <summary> Where the footer text ends. </summary>
		public int FooterTextBottom
		{
			get { return _footerTextLabel.Bottom; }
		}

		/// <summary> The file of the background picture; empty for none. </summary>
		public string BackgroundImageString
		{
			get { return _backgroundImageString; }
			set
			{
				if (_backgroundImageString == value)
					return;
				_backgroundImageString = value;
				Background = !string.IsNullOrEmpty(value) && File.Exists(value) ? new Bitmap(value) : null;
			}
		}

		/// <summary> Ends the workflow with the state; a form whose workflow no longer runs just closes. </summary>
		public void Abort(ApplicationState state)
		{
			if (MainWorkflow.Working)
				MainWorkflow.Stop(state);
			else
				Close();
		}

		/// <summary> Before an interactive action shows: its fullscreen mode hides the header and footer. </summary>
		public void InitializeBeforeNewAction(VisualAction action)
		{
			_fullscreen = action.FullscreenValue;
			_reallyFullscreen = _fullscreen && action.ReallyFullscreen;
			_headerTextLabel.Visible = _infoFooter.Visible = !_fullscreen;
			_footerTextLabel.Visible = !_reallyFullscreen;
		}

		/// <summary>
		/// Fills the info strings of the session's document type (prefix and session value; an empty
		/// value shows EmptyString, or is left out unless ShowEmpty). True when the lines changed.
		/// </summary>
		public bool ProcessFooter(ActionSession session)
		{
			var lines = new List<string>();
			DocumentType documentType = session.DocumentType;
			// A type whose configuration names no info strings has none.
			if (documentType != null && documentType.InfoStrings != null)
			{
				foreach (InfoString info in documentType.InfoStrings)
				{
					object value = string.IsNullOrEmpty(info.KeyName) ? null : session[info.KeyName];
					string text = value == null ? "" : value.ToString();
					if (text.Length == 0)
					{
						if (!info.ShowEmpty)
							continue;
						text = info.EmptyString;
					}
					lines.Add(info.Prefix + text);
				}
			}
			string infoText = string.Join("\r\n", lines.ToArray());
			if (_infoFooter.Text == infoText)
				return false;
			_infoFooter.Text = infoText;
			return true;
		}

		/// <summary> Puts the header at the top and the footer, with the info strings above it, at the bottom; the workspace fills the rest. </summary>
		public void LocateControls(VisualAction action)
		{
			SuspendLayout();
			try
			{
				int width = ClientSize.Width;
				PlaceLine(_headerTextLabel, !_fullscreen, width);
				_headerTextLabel.Top = 0;
				PlaceLine(_footerTextLabel, !_reallyFullscreen, width);
				_footerTextLabel.Top = ClientSize.Height - _footerTextLabel.Height;
				PlaceLine(_infoFooter, !_fullscreen, width);
				_infoFooter.Top = _footerTextLabel.Top - _infoFooter.Height;
				_workspace.Bounds = new Rectangle(0, _headerTextLabel.Bottom, width, Math.Max(0, _infoFooter.Top - _headerTextLabel.Bottom));
			}
			finally
			{
				ResumeLayout();
			}
		}

		private static void PlaceLine(Label label, bool shown, int width)
		{
			label.Left = 0;
			label.Width = width;
			label.Height = !shown || string.IsNullOrEmpty(label.Text) ? 0 : label.GetPreferredSize(new Size(width, 0)).Height;
		}

		/// <summary>
		/// Shows a device's state picture (a camera's flash, the RFID reader's state) in the form's top right corner, over
		/// the action's controls, until RemoveControlPic takes it away.
		/// </summary>
		public void AddControlPic(System.Windows.Forms.Control pic)
		{
			pic.Location = new Point(ClientSize.Width - pic.Width, 0);
			Controls.Add(pic);
			pic.BringToFront();
		}

		public void RemoveControlPic(System.Windows.Forms.Control pic)
		{
			Controls.Remove(pic);
		}
	}
}
