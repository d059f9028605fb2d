/*
 * Wraps a FieldInfo for a property grid, hiding the wrapped object and host with Browsable(false)
 * and exposing name and type. The type is stored as text in FieldInfo and converted to and from
 * the DesignTypeCode enum.
 */
using System;
using System.ComponentModel;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
    class ParameterPropertiesWrapper
    {
        private readonly FieldInfo _fieldInfo;
        private readonly DesignHost _host;

        public ParameterPropertiesWrapper(FieldInfo fieldInfo, DesignHost host)
        {
            _fieldInfo = fieldInfo;
            _host = host;
        }

        [Browsable(false)]
        public FieldInfo FieldInfo
        {
            get { return _fieldInfo; }
        }

        [Browsable(false)]
        public DesignHost Host
        {
            get { return _host; }
        }

        public string FieldName
        {
            get
            {
                return _fieldInfo.FieldName;
            }
            set
            {
                _fieldInfo.FieldName = value;

                // The manager is looked up by this wrapper; when none is registered, the name
                // still changes but no notification or redraw happens.
                IObjectManager m = _host.GetManager(this);
                if (m != null)
                {
                    _host.NotifyChanged(m);
                    m.UpdateView();
                }
            }
        }

        public FieldManager.DesignTypeCode FieldType
        {
            get
            {
                // Parses case-insensitively; Enum.Parse throws if the stored text is null or not a
                // member name.
                FieldManager.DesignTypeCode typeCode = (FieldManager.DesignTypeCode)Enum.Parse(typeof(FieldManager.DesignTypeCode), _fieldInfo.FieldType, true);
                return typeCode;
            }
            set
            {
                string typeStr = value.ToString();
                // The comparison is case-sensitive, so stored text differing from the enum name
                // only in case is rewritten. Unlike FieldName, no change notification is raised.
                if (_fieldInfo.FieldType != typeStr)
                    _fieldInfo.FieldType = typeStr;
            }
        }
    }
}
