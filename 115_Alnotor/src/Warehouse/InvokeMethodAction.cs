/*
 * Describes a step that calls a method on an external system: a connector, a class and method
 * name, a list of parameters, a waiting time, and the session variable for the result. It also
 * holds the actions to go to on error or timeout. Apart from ToString, which builds a
 * signature-like label from the method name and parameter names, the class only stores these
 * settings for the designer and for whatever runs the step.
 */
namespace Alnotor.Warehouse
{
    using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
    using System.Runtime.InteropServices;
using Alnotor;
using Alnotor.DataCollection.Xml;
using Alnotor.Warehouse.Design;

    [ProgId("Alnotor.Warehouse.InvokeMethodAction")]
    [Guid("B1C37287-650A-4ddf-9784-C056900B2960")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [MultiLang.ml_DisplayTypeName("BMG4VA-828", "External method call")]
    [Alnotor.Warehouse.Design.Icon("Action - Вызов метода внешней системы")]
    [MultiLang.ml_DisplayGroup("BMG4JA-819", "Programming")]
#pragma warning disable 0618
    [ComVisible(false), Alnotor.ComponentModel.ServerHosted(true), Alnotor.Warehouse.Design.Designer("Alnotor.Warehouse.Design.InvokeMethodActionDesigner, Alnotor.ZalvaVik.Design")]
    public class InvokeMethodAction : Action
    {
        private string connectorId;
        private string className, methodName;
        /// <summary>
        /// Starts at 0; nothing here checks its range, so any value is stored as given.
        /// </summary>
        private int waitingTime;
        /// <summary>
        /// Defaults to the name "Result" unless changed.
        /// </summary>
        private string sessionVariable = "Result";
        private string errorDirection = "";
        private bool showErrorText = true;

        private string timeoutDirection = "";
        /// <summary>
        /// The default timeout text is translated once, when the action is constructed, so it
        /// follows the language active at that moment.
        /// </summary>
        private string timeoutMessage = MultiLang.TR.Translate("AZA1yg-21","While waiting for the result is expired.");

        /// <summary>
        /// Parameters has only a getter, so the parameter editor changes this one collection in
        /// place and it is never replaced.
        /// </summary>
        private InvokeParameterCollection parameters = new InvokeParameterCollection();

        public InvokeMethodAction()
            : base()
        {
            
        }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.ConnectorEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ConnectorId { get { return connectorId; } set { connectorId = value; } }

        public string ClassName { get { return className; } set { className = value; } }
        public string MethodName { get { return methodName; } set { methodName = value; } }

        public int WaitingTime { get { return waitingTime; } set { waitingTime = value; } }

        public string SessionVariable { get { return sessionVariable; } set { sessionVariable = value; } }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor)),
        System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public string ErrorDirection { get { return errorDirection; } set { errorDirection = value; } }

        [System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool ShowErrorText { get { return showErrorText; } set { showErrorText = value; } }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor)),
        System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        [Alnotor.Warehouse.Design.DefaultEmptyDirection]
        public string TimeoutDirection { get { return timeoutDirection; } set { timeoutDirection = value; } }

        public string TimeoutMessage { get { return timeoutMessage; } set { timeoutMessage = value; } }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.ParametersEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor)),
        System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.CollectionTypeConverter, Alnotor.ZalvaVik.Design")]
        public InvokeParameterCollection Parameters { get { return parameters; } }

        /// <summary>
        /// Builds a label such as "Calc(a, b)" for MethodName "Calc" with parameters named a and b.
        /// With no parameters it gives "Calc()", and a null method name gives just "(a, b)", since
        /// string concatenation treats null as empty.
        /// </summary>
        public override string ToString()
        {
            string result = methodName + "(";

            // i counts the names already written, so a separator follows every name except the
            // last. With three parameters, Count - 1 is 2: i is 0 and 1 for the first two names,
            // which get a comma, and 2 for the third, which does not.
            int i = 0;
            foreach(InvokeParameter p in parameters)
            {
                result += p.Name;
                if (i < parameters.Count - 1)
                    result += ", ";

				i++;
            }

            result += ")";

            return result;
        }
    }
}
