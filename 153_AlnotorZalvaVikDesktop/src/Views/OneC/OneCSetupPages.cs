using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Alnotor.ZalvaVik.Desktop.Views.Forms;

namespace Alnotor.ZalvaVik.Desktop
{
    /// <summary>
    /// Local 1C setup: the configuration of the database (1CConfigs.xml) is picked here; the next page is the
    /// auto or manual choice. Written from its caller, OneCConnectionMethod.
    /// </summary>
    public class OneCCheckConfiguration : UserForm, Views.OneC.IOneCWizardPage
    {
        private readonly WeakReference<Window> parent;

        public OneCCheckConfiguration(Window parent)
        {
            this.parent = new WeakReference<Window>(parent);
            var configs = new ComboBox { Margin = new Thickness(10), DisplayMemberPath = "Name" };
            configs.SetBinding(ItemsControl.ItemsSourceProperty, "AvaibleOneCConfigs");
            configs.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, "SelectedOneCConfig");
            Content = configs;
        }

        public FrameworkElement GetNextPage()
        {
            Window owner = null;
            parent.TryGetTarget(out owner);
            return new Views.OneC.Select1CAutoOrManual(owner) { DataContext = DataContext };
        }
    }
}

namespace Alnotor.ZalvaVik.Desktop.Views.OneC
{
    /// <summary>
    /// Automatic online setup: the picked base is connected (OneCContext.BeginSaveSettings launches 1C with the
    /// exchange processing and writes the connector); the next page is the device page. Written from its caller,
    /// Select1CAutoOrManual.
    /// </summary>
    public class OnlineSelectForm : UserForm, IOneCWizardPage
    {
        private readonly WeakReference<Window> parent;

        public OnlineSelectForm(Window parent)
        {
            this.parent = new WeakReference<Window>(parent);
            Content = new TextBlock { Margin = new Thickness(10), TextWrapping = TextWrapping.Wrap };
            ((TextBlock)Content).SetBinding(TextBlock.TextProperty, "Connection1CInfo");
        }

        protected override void OnLoaded(object sender, RoutedEventArgs e)
        {
            base.OnLoaded(sender, e);
            var context = DataContext as OneCContext;
            if (context != null)
                context.BeginSaveSettings(SaveSettinsAction.Launch1C | SaveSettinsAction.WriteConnector);
        }

        public FrameworkElement GetNextPage()
        {
            Window owner = null;
            parent.TryGetTarget(out owner);
            return new InstallDevicePage(owner);
        }
    }
}

namespace Alnotor.ZalvaVik.Desktop.Views.Forms
{
    /// <summary>
    /// Picks a 1C infobase from the ones the 1C launcher lists (%APPDATA%\1C\1CEStart\ibases.v8i). Written from its
    /// caller, Select1CAutoOrManual.
    /// </summary>
    public class SelectOneCBaseForm : Window
    {
        private readonly ListBox bases = new ListBox { Margin = new Thickness(10) };

        public SelectOneCBaseForm()
        {
            Width = 500;
            Height = 400;
            bases.ItemsSource = LoadBases(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "1C", "1CEStart", "ibases.v8i"));
            bases.MouseDoubleClick += (s, e) => { if (bases.SelectedItem != null) DialogResult = true; };
            Content = bases;
        }

        public OneCBase SelectedBase
        {
            get { return bases.SelectedItem as OneCBase; }
            set { bases.SelectedItem = ((IEnumerable<OneCBase>)bases.ItemsSource).FirstOrDefault(b => value != null && b.Path == value.Path); }
        }

        /// <summary>
        /// The [name] sections of an ibases.v8i file with their Connect= line; none when the file is missing.
        /// </summary>
        public static List<OneCBase> LoadBases(string file)
        {
            var result = new List<OneCBase>();
            if (!File.Exists(file))
                return result;
            string name = null;
            foreach (var line in File.ReadAllLines(file).Select(l => l.Trim()))
            {
                if (line.StartsWith("[") && line.EndsWith("]"))
                    name = line.Substring(1, line.Length - 2);
                else if (name != null && line.StartsWith("Connect=", StringComparison.OrdinalIgnoreCase))
                    result.Add(new OneCBase(name, line.Substring("Connect=".Length)) { OneCVersion = "8.2/8.3" });
            }
            return result;
        }
    }
}
