/*
 * Shows its star while a button is enabled and hides it otherwise. It also acts as a command
 * source fixed to the Copy command, with no parameter or target.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Alnotor.Windows.Controls
{
	/// <summary>
	/// Interaction logic for TrackChangesStar.xaml
	/// </summary>
	public partial class TrackChangesStar : UserControl, ICommandSource
	{
		public TrackChangesStar()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Hidden keeps the star's layout space, so the control keeps its size when the star
		/// disappears.
		/// </summary>
		private void Button_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (true.Equals(e.NewValue))
				star.Visibility = Visibility.Visible;
			else
				star.Visibility = Visibility.Hidden;
		}



		public ICommand Command
		{
			get { return ApplicationCommands.Copy; }
		}

		public object CommandParameter
		{
			get { return null; }
		}

		public IInputElement CommandTarget
		{
			get { return null; }
		}
	}
}
