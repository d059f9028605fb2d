using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace Alnotor.Diagnostics.Script
{
    public class TestScript
    {
        private static TestScript _instance;
        public static TestScript Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = Load();
                }
                return _instance;
            }
        }

        TestScript()
        {
        }

        OnActionHandler[] _handlers = new OnActionHandler[0];
        public OnActionHandler[] Handlers
        {
            get { return _handlers; }
            set { _handlers = value; }
        }


        public void OnActionBegin(string id, string name)
        {
            // Only the first matching handler is considered, even when it has reached its limit.
            foreach (var item in _handlers)
            {
                if (item.ActionIdOrName == id || item.ActionIdOrName == name)
                {
                    if (item.StopCounter > 0 && item.RunCounter >= item.StopCounter)
                    {
                        break;
                    }
                    item.RunCounter++;
                    CommandExecutorHelper.Instance.Run(item.SmartScript);
                    break;
                }
            }
        }

        private static string _scriptFileName;
        private static string GetScriptFileName()
        {
            // if the script file name is not defined
            if (_scriptFileName == null)
            {
                // get the full name of the executing assembly's location
                string fileName = Assembly.GetExecutingAssembly().GetName().CodeBase;

                // convert the full name to URI
                Uri uri = new Uri(fileName);
                // convert the URI to a local path
                fileName = uri.LocalPath;

                // if the file name is not null or empty
                if (!String.IsNullOrEmpty(fileName))
                {
                    // get the directory path from the full path
                    fileName = Path.GetDirectoryName(fileName);
                }
                // compose the full path into the script file
                _scriptFileName = Path.Combine(fileName, "TestScript.xml");
            }

            // return the script file name
            return _scriptFileName;
        }


        /// <summary>
        /// A missing or unreadable script file gives an empty script, so no actions trigger
        /// commands.
        /// </summary>
        public static TestScript Load()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(TestScript));
            if (!File.Exists(GetScriptFileName()))
            {
                return new TestScript();
            }
            try
            {
                using (FileStream fs = new FileStream(GetScriptFileName(), System.IO.FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // A root of another type makes this null, and Instance then loads again on
                    // every access.
                    TestScript script = serializer.Deserialize(fs) as TestScript;
                    return script;
                }
            }
            catch (Exception)
            {
                return new TestScript();
            }
        }
    }
}
