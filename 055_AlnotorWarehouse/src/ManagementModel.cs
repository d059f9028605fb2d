using System.ComponentModel;
using System.Windows.Forms;

using Alnotor.Adc.ComponentModel;
using Alnotor.Collections;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Component model shell. The container constructor registers the instance so that disposing
    /// the container disposes it.
    /// </summary>
    public class ManagementModel : Model
	{
		private System.ComponentModel.Container components = null;

		public ManagementModel(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();	
		}

		public ManagementModel()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)	components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		}
		#endregion
	}
}
