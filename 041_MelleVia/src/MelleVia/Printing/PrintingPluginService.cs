/*
 * Finds IPrintingPlugin exports with MEF in the folder of this assembly on first access to
 * Instance, and passes each printed label and tag to every plugin in order.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Reflection;
using System.IO;

namespace MelleVia.Printing
{
    public class PrintingPluginService
    {
        private static PrintingPluginService _instance;

        [ImportMany]
        public IPrintingPlugin[] PrintingPlugins { get; set; }


        public static PrintingPluginService Instance {
            get {
                return _instance ?? (_instance = new PrintingPluginService());
            }
            
        }

        private PrintingPluginService()
        {
            // CodeBase is a URI, so it is parsed and LocalPath turns it into a file path before
            // taking the directory.
            var currentAssemlyFile = Assembly.GetExecutingAssembly().CodeBase;
            var currentAssembyUrl = new Uri(currentAssemlyFile);
            var currentDirectory = Path.GetDirectoryName(currentAssembyUrl.LocalPath);
            var catalog = new DirectoryCatalog(currentDirectory);
            var container = new CompositionContainer(catalog);
            // Plugins are imported once here; assemblies added to the folder later are not picked
            // up.
            container.SatisfyImportsOnce(this);
        }

        internal void RaiseOnPrinted(RFIDLabel label, RfidTag tag)
        {
            if (PrintingPlugins != null && PrintingPlugins.Length > 0)
            {
                foreach (var service in PrintingPlugins)
                {
                    // There is no catch, so an exception from one plugin stops the remaining ones
                    // and reaches the caller.
                    service.OnPrinted(label, tag);
                }
            }
        }
    }
}
