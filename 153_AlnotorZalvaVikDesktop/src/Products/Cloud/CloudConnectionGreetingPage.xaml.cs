/*
 * Supplies the navigation state for the greeting step of the cloud-connection wizard: its title,
 * button text and which buttons are enabled or visible. Back and Skip visibility follow the shared
 * MSCloudLiteConnectionSettings.NotFirst flag. The wizard clears that flag just before it creates
 * this page, so both buttons start out off.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using OpenFileDialog = Microsoft.Win32.OpenFileDialog;
namespace Alnotor.ZalvaVik.Desktop.Products.Cloud
{
    
    public partial class CloudConnectionGreetingPage : UserControl, INavigationController, INotifyPropertyChanged
    {
	    private string title;
        public CloudConnectionGreetingPage(string title)
        {
            InitializeComponent();
	        this.title = title;
        }
		
		public Action OnPropertiesChanged{ get; set; }

		public event PropertyChangedEventHandler PropertyChanged;
        public bool AbortEnabled
        {
            get
            {
                // FinishEnabled is always false here, so Abort is always enabled.
                return !FinishEnabled;
            }
        }
		public bool ForwardEnabled
		{
			get
			{
				return true;
			}
			set
			{
				OnPropertiesChanged?.Invoke();
			}
		}

		private void Connector_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
        }

        public bool BackEnabled
		{
			get
			{
				return MSCloudLiteConnectionSettings.NotFirst;
			}
		}
		public bool FinishEnabled
		{
			get
			{
				return false;
			}
		}
		public string PageTitle
		{
			get
			{
                // A null or empty title, as passed by the parameterless constructor, falls back to
                // the default cloud title below.
                if (!string.IsNullOrEmpty(title)) return title;
                return "Подключение к облаку МДЛП";
            }
		}

		public string ForwardButtonText
		{
			get
			{
				return MultiLang.TR.Translate( "AV43VQ-284", "Next");
			}
		}
		public bool SkipVisible
		{
			get
			{
                return MSCloudLiteConnectionSettings.NotFirst;
            }
		}
		public bool SkipEnabled
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Passes an empty title, so PageTitle returns the default text.
		/// </summary>
		public CloudConnectionGreetingPage() : this(string.Empty)
		{
			
		}
		
		public void RefreshOnShow()
        {
        }

        public bool DoSomethingBeforeForward()
        {
            return false;
        }

        public void OnClosing()
        {
        }
        
    }
}
