using System;
using System.Runtime.InteropServices;

namespace Alnotor.Connectivity
{
    /// <summary>
    /// Names the designer's form that checks a connector ("Type, Assembly"); the designer's connector manager
    /// creates it instead of the generic method invocation form.
    /// </summary>
    [ComVisible(false)]
    [AttributeUsage(AttributeTargets.Class)]
    public class ConnectorCheckingFormAttribute : Attribute
    {
        private readonly string checkingFormTypeName;

        public ConnectorCheckingFormAttribute(string checkingFormTypeName)
        {
            this.checkingFormTypeName = checkingFormTypeName;
        }

        /// <summary>
        /// Resolved when read, so the connector loads where the designer's assembly is absent.
        /// </summary>
        public Type CheckingFormType
        {
            get { return Type.GetType(checkingFormTypeName, true); }
        }
    }
}
