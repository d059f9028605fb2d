/*
 * Starts scripted UI tests when a uitest1.xml file exists in the database configuration folder. On
 * a background thread the file is loaded, its document's child elements are parsed into command
 * trees, and each tree runs on a new thread of its own. Parse and execution failures are logged
 * instead of being rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;
using Alnotor.CompactForms;
using Android.Views;

namespace Alnotor.Warehouse.Compact.Testing
{
    public class TestManager
    {
        public static void InitIfExist()
        {
            var fileName = Path.Combine(PathConfiguration.DatabaseConfigurationPath, "uitest1.xml");
            // Without the file nothing is started, so tests run only where the script has been
            // placed.
            if (File.Exists(fileName))  
            {
                // Loading and parsing happen off the calling thread, and any exception they raise
                // is logged here.
                var l = new Thread(() =>
                {
                    try
                    {
                        Test1(fileName);
                    }
                    catch (Exception ee)
                    {
                        Log.Write("Test Xml Parse Error", ee);
                    }
                });
                l.Start();
            }
        }

        private static void Test1(string path)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(File.ReadAllText(path));

            List<ICommand> commands = new List<ICommand>();
            // Only the document's direct children are visited, and an XML document holds a single
            // root element, so the root element itself names the top command, for example <Loop
            // count="-1">.
            foreach (var node in document)
            {
                XmlElement e = node as XmlElement;
                if (e == null)
                {
                    continue;
                }
                // A parse failure is logged and that element is skipped.
                try
                {
                    var command = CommandFactoryMethod.ParseCommand(e);
                    if (command != null)
                    {
                        commands.Add(command);
                    }
                }
                catch (Exception ee)
                {
                    Log.Write("Test Pars Error", ee);
                }
            }

            foreach (var command in commands)
            {
                try
                {
                    // Each top-level command gets its own thread, so they run in parallel;
                    // exceptions inside these threads are logged within each thread.
                    var l = new Thread(() =>
                    {
                        try
                        {
                            command.DoWork();
                        }
                        catch (Exception ex)
                        {
                            Log.Write("Test Exec Error", ex);
                        }
                    });
                    // Test1 does not wait for these threads, so it can return while the commands
                    // are still running.
                    l.Start();   
                }
                catch (Exception ee)
                {
                    Log.Write("Test Exec Error", ee);
                }
            }
        }
    }
}
