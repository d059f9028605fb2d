/*
 * Presents a server task in a property grid through wrapper properties. Period is shown as a
 * TimeSpan and kept on the task as whole seconds of at least 30. Parameters is shown as string
 * key/value entries that are copied out of and back into the task's field values. FilterProperties
 * swaps the grid's Period and Parameters descriptors for ones built with this designer, so grid
 * edits pass through these wrappers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Alnotor.Warehouse.Design
{
    class ServerTaskDesigner : IDesigner
    {
        private ServerTask _serverTask;
        private EnvironmentHost _host;

        public ServerTaskDesigner(ServerTask serverTask, EnvironmentHost host)
        {
            _serverTask = serverTask;
            _host = host;
        }

        public object Component
        {
            get { return _serverTask; }
        }


        public TimeSpan Period
        {
            // The task keeps whole seconds, so a stored 90 shows as 00:01:30.
            get { return new TimeSpan(0, 0, _serverTask.Period); }
            set
            {
                // Fractions are truncated before the check, and anything under 30, negatives
                // included, is raised to 30: 29.9 seconds becomes 30, while 45.7 becomes 45.
                if ((int)value.TotalSeconds < 30)
                    _serverTask.Period = 30;
                else
                    _serverTask.Period = (int)value.TotalSeconds;
            }
        }

        public StringEntryCollection Parameters
        {
            get
            {
                // A new collection is built on each read, so changing it does nothing to the task
                // until it is assigned back through the setter.
                StringEntryCollection result = new StringEntryCollection();
                for (int i = 0; i < _serverTask.Parameters.Count; i++)
                {
                    result.Add(new StringEntry(_serverTask.Parameters[i].FieldName, _serverTask.Parameters[i].Value.ToString()));
                }
                return result;
            }
            set
            {
                try
                {
                    // Clearing comes before the null check, so assigning null empties the
                    // parameters; if an add fails partway, the entries already added stay.
                    _serverTask.Parameters.Clear();
                    if (value == null) return;

                    foreach (StringEntry entry in value)
                    {
                        _serverTask.Parameters.Add(new FieldValue(entry.Key, entry.Value));
                    }
                }
                catch (Exception ex)
                {
                    // The error is logged and shown but not rethrown, so the setter returns
                    // normally.
                    Alnotor.Log.Write(ex);
                    System.Windows.Forms.MessageBox.Show(string.Format(MultiLang.TR.Translate("BLIXyA-1810", "Failed to fill the button collection. Error: {0}."), ex.Message), "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
        }

        public void FilterProperties(PropertyDescriptorCollectionEx properties)
        {

            var timeout = properties.Find("Period", true);
            if (timeout != null)
            {
                properties.Remove(timeout);

                var attrs = new Attribute[timeout.Attributes.Count];
                timeout.Attributes.CopyTo(attrs, 0);
                var propAssignedCategories = new EnvPropertyDescriptor(null, this, "Period", MultiLang.TR.Translate("BLIKYA-1300", "Call period (hh:mm:cc)"), attrs);
                properties.Add(propAssignedCategories);
            }

            var prop = properties["Parameters"];
            if (prop != null)
                properties.Remove(prop);

            var propParameters = new EnvPropertyDescriptor(this, "Parameters", "Parameters", new Attribute[] {
                new EditorAttribute(typeof(ParametersServerTaskActionEditor), typeof(System.Drawing.Design.UITypeEditor)),
                new TypeConverterAttribute(typeof(CollectionTypeConverter)) });
            properties.Add(propParameters);
        }
    }
}
