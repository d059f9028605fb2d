using Alnotor.Infrastructure;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Welcome
{
	/// <summary>
	/// The "set up 1C" step of the start page: it points to the driver's documentation and to the
	/// database's processings for 1C. MainFormProf sets DocPath and Instance, then calls Initialize.
	/// </summary>
	public partial class Setup1CForm : Form
	{
		public Setup1CForm()
		{
			this.InitializeComponent();
		}

		public string DocPath { get; set; }

		public AppInstance Instance { get; set; }

		string ProcessingsFolder
		{
			get { return Path.Combine(this.Instance.Folder, "Обработки для 1С"); }
		}

		/// <summary>
		/// Each link is offered only when its file or folder is there.
		/// </summary>
		public void Initialize()
		{
			this.docLink.Enabled = File.Exists(this.DocPath);
			this.folderLink.Enabled = this.Instance != null && Directory.Exists(this.ProcessingsFolder);
		}

		private void Open(string path)
		{
			try
			{
				Process.Start(new ProcessStartInfo("explorer.exe", string.Concat("\"", path, "\"")));
			}
			catch
			{
			}
		}

		private void docLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			this.Open(this.DocPath);
		}

		private void folderLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			this.Open(this.ProcessingsFolder);
		}
	}
}
