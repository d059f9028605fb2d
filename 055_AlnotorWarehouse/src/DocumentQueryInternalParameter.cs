/*
 * Holds one numbered query parameter and its value, which can be any object. Its name is built
 * from the number alone.
 */
using System;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    public class DocumentQueryInternalParameter
    {
        private int _number;
        private object _value;

        public DocumentQueryInternalParameter()
        {
        }

        public DocumentQueryInternalParameter(int number, object value)
        {
            _number = number;
            _value = value;
        }

        #region Properties

        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public String Name
        {
            get { return ToString(); }
        }

        public Int32 Number
        {
            get { return _number; }
            set { _number = value; }
        }

        #endregion

        public override String ToString()
        {
            // The name is "@" followed by the number. Number 3 gives "@3", and an instance made
            // with the parameterless constructor gives "@0".
            return "@" + Number;
        }
    }
}
