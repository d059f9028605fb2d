/*
 * Shows a dialog listing the property names of a given data type in the dataBox list for the user
 * to pick from. The OK and cancel commands close the dialog by setting DialogResult to true or
 * false, and both commands can run at any time.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Alnotor.Eaf;
using Alnotor.Eaf.Model;

namespace Alnotor.Windows.Controls
{
	/// <summary>
	/// Interaction logic for SpreadsheetColumnSettingsWindow.xaml
	/// </summary>
	public partial class SpreadsheetColumnSettingsWindow : Window
	{
		private Type dataType = null;

		public SpreadsheetColumnSettingsWindow(Type dataType)
		{
			InitializeComponent();
			this.dataType = dataType;
			// ItemsSource gets the single list built here, and DataNames builds a new list on each
			// read.
			this.dataBox.ItemsSource = this.DataNames;
		}

		private void Command_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		private void CloseWindow_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			this.DialogResult = true;
		}

		private void CancelWindow_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			this.DialogResult = false;
		}

		/// <summary>
		/// Property names of the data type, leaving out any name that ends with "Uid". For
		/// properties Name and OwnerUid the list holds only Name. A null type gives an empty list.
		/// </summary>
		public List<string> DataNames
		{
			get
			{
				if (this.dataType == null)
					return new List<string>();

				// Domain objects take their descriptors from the ServerData type info. If no info
				// is found, the code falls through to reflection.
				if (typeof(DomainObject).IsAssignableFrom(dataType) == true)
				{
					DomainTypeInfo dti = Alnotor.Eaf.ServerData.GetTypeInfo(dataType);
					if (dti != null)
					{
						PropertyDescriptorCollection pdc = dti.GetPropertyDescriptors();

						return (from PropertyDescriptor pd in pdc where pd.Name.EndsWith("Uid") == false select pd.Name).ToList();
					}
				}

				// Reflection keeps only public properties declared on this type itself, so
				// inherited ones are dropped.
				PropertyInfo[] pis = (from PropertyInfo pi in this.dataType.GetProperties() where (pi.DeclaringType == this.dataType) && (pi.Name.EndsWith("Uid") == false) select pi).ToArray();
				return (from PropertyInfo pi in pis select pi.Name).ToList();
			}

			set { }
		}
	}
}
