/*
 * Defines an action that calls a server-side handler by key through
 * BaseRuntimeContext.Current.ServerEvents.Invoke and stores the returned value in the session.
 * Begin checks the connector id, the method name and the waiting time. It then calls InvokeMethod
 * and maps Success, Fail or Timeout to NextDirection, ErrorDirection or TimeoutDirection.
 * InvokeMethod builds the key, resolves each parameter from a session template or a literal, and
 * converts it to the declared type when it can. It passes the arguments with the current device
 * info and unwraps a wrapped InvokeResult before storing the value under SessionVariable.
 */
namespace Alnotor.Warehouse
{
    using System.Runtime.InteropServices;
    using Alnotor.DataCollection;
    using Alnotor.DataCollection.Xml;
    using Alnotor.Execution;

    [Guid("B1C37287-650A-4ddf-9784-C056900B2960")]
    [ProgId("Alnotor.Warehouse.InvokeMethodAction")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Alnotor.Warehouse.Design.Designer("Alnotor.Warehouse.Design.InvokeMethodActionDesigner, Alnotor.ZalvaVik.Design")] // joined from 115's copy: the designer's property grid takes this class's designer from it
    public class InvokeMethodAction : Action, ISynchronousAction
    {
        /// <summary>
        /// Outcome of InvokeMethod, read only by Begin to choose a direction.
        /// </summary>
        private enum InvokationResult
        {
            Success,
            Fail,
            Timeout
        }

        #region Fields

        private string connectorId;

        private string className;

        private string methodName;

        private int waitingTime;

        /// <summary>
        /// Session entry that receives the call's result; a null or empty name makes InvokeMethod
        /// skip storing it.
        /// </summary>
        private string sessionVariable = "Result";

        private string errorDirection = "";

        private bool showErrorText = true;

        private string timeoutDirection = "";

        private string timeoutMessage = "Время ожидания результата истекло.";

        private InvokeParameterCollection parameters = new InvokeParameterCollection();

        #endregion

        #region Constructors

        public InvokeMethodAction()
        {
        }

        #endregion

        #region Properties

        public string ConnectorId
        {
            get
            {
                return this.connectorId;
            }
            set
            {
                this.connectorId = value;
            }
        }

        public string ClassName
        {
            get
            {
                return this.className;
            }
            set
            {
                this.className = value;
            }
        }

        public string MethodName
        {
            get
            {
                return this.methodName;
            }
            set
            {
                this.methodName = value;
            }
        }

        /// <summary>
        /// Maximum waiting time for invocation result, seconds.
        /// </summary>
        public int WaitingTime
        {
            get
            {
                return this.waitingTime;
            }
            set
            {
                this.waitingTime = value;
            }
        }

        public string SessionVariable
        {
            get
            {
                return this.sessionVariable;
            }
            set
            {
                this.sessionVariable = value;
            }
        }

        public string ErrorDirection
        {
            get
            {
                return this.errorDirection;
            }
            set
            {
                this.errorDirection = value;
            }
        }

        public bool ShowErrorText
        {
            get
            {
                return this.showErrorText;
            }
            set
            {
                this.showErrorText = value;
            }
        }

        public string TimeoutDirection
        {
            get
            {
                return this.timeoutDirection;
            }
            set
            {
                this.timeoutDirection = value;
            }
        }

        public string TimeoutMessage
        {
            get
            {
                return this.timeoutMessage;
            }
            set
            {
                this.timeoutMessage = value;
            }
        }

        public InvokeParameterCollection Parameters
        {
            get
            {
                return this.parameters;
            }
        }
        #endregion

        #region ISynchronousAction Members

        public ActionResult Begin(ActionSession session, SimpleApplication parentApp)
        {
            // Missing configuration is logged and sent to ErrorDirection in Normal state rather
            // than thrown, so the workflow goes on along its error path.
            if (this.connectorId == null || this.connectorId.Length == 0)
            {
                Log.Write(LR.Get("InvokeMethodAction '" + this.Name + "': Не указан идентификатор обработчика."));
                return new ActionResult(this.ErrorDirection, ApplicationState.Normal, "");
            }

            if (this.methodName == null || this.methodName.Length == 0)
            {
                Log.Write(LR.Get("InvokeMethodAction '" + this.Name + "': Не указано имя метода."));
                return new ActionResult(this.ErrorDirection, ApplicationState.Normal, "");
            }

            // Only negative values are rejected; zero passes.
            if (this.waitingTime < 0)
            {
                Log.Write("InvokeMethodAction '" + this.Name + "': waitingTime < 0.");
                return new ActionResult(this.ErrorDirection, ApplicationState.Normal, "");
            }

            InvokeMethodAction.InvokationResult invokationResult = this.InvokeMethod(session);
            if (invokationResult == InvokeMethodAction.InvokationResult.Success)
            {
                return new ActionResult(this.NextDirection, ApplicationState.Normal, "");
            }

            if (invokationResult == InvokeMethodAction.InvokationResult.Timeout)
            {
                // TimeoutDirection is used only when it is set; otherwise a timeout goes to
                // ErrorDirection like any other failure.
                if (string.IsNullOrEmpty(timeoutDirection))
                {
                    return new ActionResult(this.ErrorDirection, ApplicationState.Normal, "");
                }

                return new ActionResult(this.TimeoutDirection, ApplicationState.Normal, "");
            }

            // Reached only for Fail.
            return new ActionResult(this.ErrorDirection, ApplicationState.Normal, "");
        }

        #endregion

        /// <summary>
        /// Catches every exception from building the arguments and from the call itself.
        /// TimeoutException maps to Timeout and anything else to Fail, each logged with the invoke
        /// key.
        /// </summary>
        private InvokationResult InvokeMethod(ActionSession session)
        {
            object result = null;

            // Declared outside the try so the catch blocks can log which key failed; it is still
            // empty if the failure comes before the key is built.
            string invokeKey = "";
            try
            {
                DeviceInfo deviceInfo = null;
                ServerSession invokeCommandSession = ServerSession.Get();
                if (invokeCommandSession != null)
                {
                    deviceInfo = invokeCommandSession.DeviceInfo;
                }

                // Without a server session or its device info, an empty DeviceInfo is passed, so
                // Invoke is never handed null here.
                if (deviceInfo == null)
                {
                    deviceInfo = new DeviceInfo();
                }


                // The key is connector:method, or connector:class.method when ClassName is set.
                // For example, connector "C1", class "Stock" and method "Move" give
                // "C1:Stock.Move".
                if (this.className == null || this.className.Length == 0)
                {
                    invokeKey = this.connectorId + ':' + this.methodName;
                }
                else
                {
                    invokeKey = this.connectorId + ':' + this.className + '.' + this.methodName;
                }

                InvokeArgs invokeArgs = new InvokeArgs();
                foreach (InvokeParameter parameter in this.parameters)
                {
                    object value;
                    // Only text that both starts with '{' and ends with '}', such as "{Qty}", is
                    // looked up as a session template. Anything else, including null, is passed as
                    // its literal value.
                    if ((parameter.Value != null) && (parameter.Value.StartsWith("{") && parameter.Value.EndsWith("}")))
                    {
                        value = session.FindTemplateValue(parameter.Value, true);
                    }
                    else
                    {
                        value = parameter.Value;
                    }

                    System.Type argType = FieldInfo.GetTypeFromTypeCode(parameter.Type);
                    // A declared type of object means no conversion; the raw value is passed as it
                    // is.
                    if (argType == typeof(object))
                    {
                        invokeArgs.AddArg(parameter.Name, value);
                    }
                    else
                    {
                        // When conversion is not possible the value falls back to its string form,
                        // or to null, so the call is still made instead of failing on the
                        // argument.
                        if (Alnotor.DataCollection.Convertion.CanConvert(value, argType, false) == false)
                        {
                            if (value != null)
                            {
                                invokeArgs.AddArg(parameter.Name, value.ToString());
                            }
                            else
                            {
                                invokeArgs.AddArg(parameter.Name, null);
                            }
                        }
                        else
                        {
                            invokeArgs.AddArg(parameter.Name, Convertion.Convert(value, argType));
                        }
                    }
                }

                bool asyncPost = false;
                result = BaseRuntimeContext.Current.ServerEvents.Invoke(invokeKey, new object[] { invokeArgs }, deviceInfo, out asyncPost);
            }
            catch (System.TimeoutException exc)
            {
                Log.Write("InvokeMethodAction.InvokeMethod '" + invokeKey + "' timeout", exc, Log.LogType.Warning);
                return InvokeMethodAction.InvokationResult.Timeout;

            }
            catch (System.Exception exc)
            {
                Log.Write("InvokeMethodAction.InvokeMethod '" + invokeKey + "' error", exc);
                return InvokeMethodAction.InvokationResult.Fail;
            }

            // Without a target variable the result is dropped and the call still counts as a
            // success.
            if (SessionVariable == null || SessionVariable.Length == 0)
            {
                return InvokeMethodAction.InvokationResult.Success;
            }

            // A wrapped InvokeResult is replaced by its inner Result; an unwrapped one is stored
            // as the InvokeResult object itself.
            var invokeResult = result as Alnotor.Warehouse.InvokeResult;
            if (invokeResult != null)
            {
                if (invokeResult.Wrapped)
                {
                    result = invokeResult.Result;
                }
            }
                
            if (this.sessionVariable == null || this.sessionVariable == "")
            {
                session["result"] = result;
            }
            else
            {
                session[this.sessionVariable] = result;
            }

            return InvokeMethodAction.InvokationResult.Success;
        }
    }
}
