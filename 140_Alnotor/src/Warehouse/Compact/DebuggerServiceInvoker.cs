/*
 * Server-side dispatcher for the debugger service. TryInvokeMember maps an incoming member name to
 * a wrapper method. Each wrapper unpacks the positional argument array, calls the same-named
 * method on the IDebuggerService held since construction, and passes back its return value through
 * result. On success a wrapper returns true with Error null; if the target throws, it returns
 * false with result null and Error built by GetExeptionString. Only Connect reports output
 * parameters, by writing them back into the argument array and listing their indices in OutParams.
 * Most wrappers cast their arguments before the try, so a missing or mistyped argument escapes as
 * an exception instead of becoming Error.
 */
using System;
using System.Collections.Generic;
using ServerRPC;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Server invoker class
    /// </summary>
    public class DebuggerServiceInvoker : ServerRPC.ITargetServer
    {
        /// <summary>
        /// Every wrapper forwards to this one instance; it is assigned in the constructor and is
        /// readonly, so it is never replaced.
        /// </summary>
        private readonly IDebuggerService target;
        
        /// <summary>
        /// Constructor of this class
        /// </summary>
        /// <param name="target">Invoked target</param>
        public DebuggerServiceInvoker(IDebuggerService target){
            this.target = target;
        }


        /// <summary>
        /// Builds the text stored in Error. The localized format string receives the call kind,
        /// member name, exception message and source, in that order; for example, ("method", "Run",
        /// e) fills {0} with the localized "method", {1} with "Run", and {2} and {3} with e.Message
        /// and e.Source. For the outer exception only Message and Source appear, with no stack
        /// trace.
        /// </summary>
        public static string GetExeptionString(string TypeCall, string name, Exception e)
        {
            String strMessage = String.Format(LR.Get("Error in {0} {1} {2} {3}"), TypeCall, name, e.Message, e.Source);

            #region Если есть внутреннее исключение, то получаем его стэк
            // When an inner exception exists, its full ToString, stack trace included, follows a
            // CRLF; otherwise the string is just the formatted line.
            if (e.InnerException != null)
            {
                strMessage += "\r\n" + e.InnerException.ToString();
            }      
            #endregion
            return strMessage;
        }
        /// <param name="argsOrig">strServerIP, bScheduleSupport, strConfiguration, strSessionId, strmodel </param>
        /// <param name="result">bool</param>
        /// <param name="Error">Ошибки, произошедшие в процессе работы</param>
        /// <param name="OutParams">Выходные параметры</param>
        public bool Connect(object[] argsOrig, out object result, List<int> OutParams, out String Error)
        {
            // argsOrig must hold five entries of these types, because each slot is cast here
            // outside the try; a null in slot 1 fails the Boolean unboxing and throws.
            String strServerIP = ((String)argsOrig[0]);
            Boolean bScheduleSupport = ((Boolean)argsOrig[1]);
            String strConfiguration = ((String)argsOrig[2]);
            String strSessionId = ((String)argsOrig[3]);
            String strmodel=((String)argsOrig[4]);
            try
            {
                // target.Connect assigns all five out parameters and returns the value placed in
                // result.
                result = target.Connect(out strServerIP, out bScheduleSupport, out strConfiguration, out strSessionId,out strmodel);
                Error = null;
                // Writing the assigned values back into argsOrig by index is how they reach the
                // caller, so the slot order has to match the order read above.
                argsOrig[0] = strServerIP;
                argsOrig[1] = bScheduleSupport;
                argsOrig[2] = strConfiguration;
                argsOrig[3] = strSessionId;
                argsOrig[4] = strmodel;
                // Indices 0 through 4 mark which argsOrig slots are outputs. AddRange appends, so
                // any entries already in OutParams stay ahead of these.
                int[] OutParamsArray = { 0,1, 2, 3, 4 };
                OutParams.AddRange(OutParamsArray);
                return true;
            }
            catch (Exception e)
            {
                // On failure nothing is written back and OutParams is unchanged, because both the
                // write-back and AddRange come after the call that threw.
                result = null;
                Error = GetExeptionString(LR.Get("method"), "Connect", e);
                return false;
            }
        }





        /// <param name="result">bool</param>
        /// <param name="Error">Ошибки, произошедшие в процессе работы</param>
        /// <param name="OutParams">Выходные параметры</param>
        public bool Disconnect(object[] argsOrig, out object result, List<int> OutParams, out String Error)
        {
            try
            {
                // Takes no arguments, so argsOrig is never read and may be empty.
                result = target.Disconnect();
                Error = null;
                return true;
            }
            catch (Exception e)
            {
                result = null;
                Error = GetExeptionString(LR.Get("method"), "Disconnect", e);
                return false;
            }
        }




        /// <param name="argsOrig">strName, value </param>
        /// <param name="Error">Ошибки, произошедшие в процессе работы</param>
        /// <param name="OutParams">Выходные параметры</param>
        public bool SetActionSessionValue(object[] argsOrig, out object result, List<int> OutParams, out String Error)
        {
            // Slot 0 is the name and slot 1 the value, both cast to String before the try. A null
            // entry casts to a null string without error, but a non-string object throws
            // InvalidCastException here.
            String strName = ((String)argsOrig[0]);
            String value = ((String)argsOrig[1]);
            try
            {
                result = target.SetActionSessionValue(strName, value);
                Error = null;
                return true;
            }
            catch (Exception e)
            {
                result = null;
                Error = GetExeptionString(LR.Get("method"), "SetActionSessionValue", e);
                return false;
            }
        }




        /// <param name="argsOrig">documentId </param>
        /// <param name="Error">Ошибки, произошедшие в процессе работы</param>
        /// <param name="OutParams">Выходные параметры</param>
        public bool GetDocument(object[] argsOrig, out object result, List<int> OutParams, out String Error)
        {
            // Only slot 0 is read; any extra entries are ignored.
            String documentId = ((String)argsOrig[0]);
            try
            {
                // Whatever target.GetDocument returns becomes result unchanged, and a null return
                // still counts as success.
                result = target.GetDocument(documentId);
                Error = null;
                return true;
            }
            catch (Exception e)
            {
                result = null;
                Error = GetExeptionString(LR.Get("method"), "GetDocument", e);
                return false;
            }
        }





        /// <param name="argsOrig">actionId </param>
        /// <param name="Error">Ошибки, произошедшие в процессе работы</param>
        /// <param name="OutParams">Выходные параметры</param>
        public bool UpdateDebugDocument(object[] argsOrig, out object result, List<int> OutParams, out String Error)
        {
            // Slot 0 carries the action id. The wrapper reports success whenever the target does
            // not throw, whatever value it returns.
            String actionId = ((String)argsOrig[0]);
            try
            {
                result = target.UpdateDebugDocument(actionId);
                Error = null;
                return true;
            }
            catch (Exception e)
            {
                result = null;
                Error = GetExeptionString(LR.Get("method"), "UpdateDebugDocument", e);
                return false;
            }
        }


        /// <param name="argsOrig">strServerIP, Expressions, ProcessThreadID, StackIndex </param>
        /// <param name="Error">Ошибки, произошедшие в процессе работы</param>
        /// <param name="OutParams">Выходные параметры</param>
        public bool GetScope(object[] argsOrig, out object result, List<int> OutParams, out String Error)
        {
            // Four positional arguments: a String, a String array, then two boxed ints. The int
            // casts unbox, so a null, or a long or short, in slot 2 or 3 throws before the try.
            String strServerIP = (String)argsOrig[0];
            String[] Expressions = (String[])argsOrig[1];
            int ProcessThreadID = (int)argsOrig[2];
            int StackIndex = (int)argsOrig[3];
            try
            {
                result = target.GetScope(strServerIP, Expressions, ProcessThreadID, StackIndex);
                Error = null;
                return true;
            }
            catch (Exception e)
            {
                result = null;
                Error = GetExeptionString(LR.Get("method"), "GetScope", e);
                return false;
            }
        }




        /// <param name="argsOrig">oBreakpoints </param>
        /// <param name="result">bool</param>
        /// <param name="Error">Ошибки, произошедшие в процессе работы</param>
        /// <param name="OutParams">Выходные параметры</param>
        public bool Run(object[] argsOrig, out object result, List<int> OutParams, out String Error)
        {
            // Slot 0 must be a String[] or null; a list or an object[] instance fails this cast
            // even when every element is a string.
            String[] oBreakpoints = ((String[])argsOrig[0]);
            try
            {
                result = target.Run(oBreakpoints);
                Error = null;
                return true;
            }
            catch (Exception e)
            {
                result = null;
                Error = GetExeptionString(LR.Get("method"), "Run", e);
                return false;
            }
        }





        /// <param name="result">bool</param>
        /// <param name="Error">Ошибки, произошедшие в процессе работы</param>
        /// <param name="OutParams">Выходные параметры</param>
        public bool Break(object[] argsOrig, out object result, List<int> OutParams, out String Error)
        {
            try
            {
                // Break, Stop, StepInto, StepOver and StepOut share this shape: no argument is
                // read, and the target's return value is boxed into result.
                result = target.Break();
                Error = null;
                return true;
            }
            catch (Exception e)
            {
                result = null;
                Error = GetExeptionString(LR.Get("method"), "Break", e);
                return false;
            }
        }





        /// <param name="result">bool</param>
        /// <param name="Error">Ошибки, произошедшие в процессе работы</param>
        /// <param name="OutParams">Выходные параметры</param>
        public bool Stop(object[] argsOrig, out object result, List<int> OutParams, out String Error)
        {
            try
            {
                // Same argument-free forwarding as Break; a thrown exception is reported under the
                // name "Stop".
                result = target.Stop();
                Error = null;
                return true;
            }
            catch (Exception e)
            {
                result = null;
                Error = GetExeptionString(LR.Get("method"), "Stop", e);
                return false;
            }
        }





        /// <param name="result">bool</param>
        /// <param name="Error">Ошибки, произошедшие в процессе работы</param>
        /// <param name="OutParams">Выходные параметры</param>
        public bool StepInto(object[] argsOrig, out object result, List<int> OutParams, out String Error)
        {
            try
            {
                // Same shape as Break; only the target method and the name in the error text
                // differ.
                result = target.StepInto();
                Error = null;
                return true;
            }
            catch (Exception e)
            {
                result = null;
                // The member name given to GetExeptionString is a literal in each wrapper,
                // separate from the dispatch string in TryInvokeMember, so renaming a member means
                // changing both.
                Error = GetExeptionString(LR.Get("method"), "StepInto", e);
                return false;
            }
        }





        /// <param name="result">bool</param>
        /// <param name="Error">Ошибки, произошедшие в процессе работы</param>
        /// <param name="OutParams">Выходные параметры</param>
        public bool StepOver(object[] argsOrig, out object result, List<int> OutParams, out String Error)
        {
            try
            {
                // Same argument-free forwarding as StepInto.
                result = target.StepOver();
                Error = null;
                return true;
            }
            catch (Exception e)
            {
                result = null;
                Error = GetExeptionString(LR.Get("method"), "StepOver", e);
                return false;
            }
        }





        /// <param name="result">bool</param>
        /// <param name="Error">Ошибки, произошедшие в процессе работы</param>
        /// <param name="OutParams">Выходные параметры</param>
        public bool StepOut(object[] argsOrig, out object result, List<int> OutParams, out String Error)
        {
            try
            {
                // Same argument-free forwarding as StepInto and StepOver.
                result = target.StepOut();
                Error = null;
                return true;
            }
            catch (Exception e)
            {
                result = null;
                Error = GetExeptionString(LR.Get("method"), "StepOut", e);
                return false;
            }
        }





        /// <param name="argsOrig">strEnvironment </param>
        /// <param name="result">bool</param>
        /// <param name="Error">Ошибки, произошедшие в процессе работы</param>
        /// <param name="OutParams">Выходные параметры</param>
        public bool SetEnvironment(object[] argsOrig, out object result, List<int> OutParams, out String Error)
        {
            // The environment arrives as a single string in slot 0 and goes to the target
            // unchanged; the wrapper does not inspect it.
            String strEnvironment = ((String)argsOrig[0]);
            try
            {
                result = target.SetEnvironment(strEnvironment);
                Error = null;
                return true;
            }
            catch (Exception e)
            {
                result = null;
                Error = GetExeptionString(LR.Get("method"), "SetEnvironment", e);
                return false;
            }
        }





        /// <param name="result">strEnvironment</param>
        /// <param name="Error">Ошибки, произошедшие в процессе работы</param>
        /// <param name="OutParams">Выходные параметры</param>
        public bool GetEnvironment(object[] argsOrig, out object result, List<int> OutParams, out String Error)
        {
            try
            {
                // No input is read; whatever the target returns becomes result.
                result = target.GetEnvironment();
                Error = null;
                return true;
            }
            catch (Exception e)
            {
                result = null;
                Error = GetExeptionString(LR.Get("method"), "GetEnvironment", e);
                return false;
            }
        }




        /// <param name="argsOrig">index, name, description </param>
        /// <param name="result">bool</param>
        /// <param name="Error">Ошибки, произошедшие в процессе работы</param>
        /// <param name="OutParams">Выходные параметры</param>
        public bool DocumentTypeAdd(object[] argsOrig, out object result, List<int> OutParams, out String Error)
        {
            // Slot 0 is unboxed as int, so the caller must send an int and not another numeric
            // type; slots 1 and 2 are the name and description.
            int index = (int)argsOrig[0];
            String name = (String)argsOrig[1];
            String description = (String)argsOrig[2];
            try
            {
                result = target.DocumentTypeAdd(index, name, description);
                Error = null;
                return true;
            }
            catch (Exception e)
            {
                result = null;
                Error = GetExeptionString(LR.Get("method"), "DocumentTypeAdd", e);
                return false;
            }
        }




        /// <param name="argsOrig">index, name </param>
        /// <param name="result">bool</param>
        /// <param name="Error">Ошибки, произошедшие в процессе работы</param>
        /// <param name="OutParams">Выходные параметры</param>
        public bool DocumentTypeMove(object[] argsOrig, out object result, List<int> OutParams, out String Error)
        {
            // index comes before name. If the two are sent in the other order, the int unboxing
            // fails before the target is reached.
            int index = (int)argsOrig[0];
            String name = (String)argsOrig[1];
            try
            {
                result = target.DocumentTypeMove(index, name);
                Error = null;
                return true;
            }
            catch (Exception e)
            {
                result = null;
                Error = GetExeptionString(LR.Get("method"), "DocumentTypeMove", e);
                return false;
            }
        }




        /// <param name="argsOrig">name </param>
        /// <param name="result">bool</param>
        /// <param name="Error">Ошибки, произошедшие в процессе работы</param>
        /// <param name="OutParams">Выходные параметры</param>
        public bool DocumentTypeRemove(object[] argsOrig, out object result, List<int> OutParams, out String Error)
        {
            // Identifies the document type only by the name in slot 0.
            String name = ((String)argsOrig[0]);
            try
            {
                result = target.DocumentTypeRemove(name);
                Error = null;
                return true;
            }
            catch (Exception e)
            {
                result = null;
                Error = GetExeptionString(LR.Get("method"), "DocumentTypeRemove", e);
                return false;
            }
        }




        /// <param name="argsOrig">document </param>
        /// <param name="result">bool</param>
        /// <param name="Error">Ошибки, произошедшие в процессе работы</param>
        /// <param name="OutParams">Выходные параметры</param>
        public bool DocumentTypeSet(object[] argsOrig, out object result, List<int> OutParams, out String Error)
        {
            // The whole document type travels as one string in slot 0 and is passed on as it is.
            String document = ((String)argsOrig[0]);
            try
            {
                result = target.DocumentTypeSet(document);
                Error = null;
                return true;
            }
            catch (Exception e)
            {
                result = null;
                Error = GetExeptionString(LR.Get("method"), "DocumentTypeSet", e);
                return false;
            }
        }




        /// <param name="argsOrig">index, name, documentTypeName, sourceId </param>
        /// <param name="result">bool</param>
        /// <param name="Error">Ошибки, произошедшие в процессе работы</param>
        /// <param name="OutParams">Выходные параметры</param>
        public bool ActionAdd(object[] argsOrig, out object result, List<int> OutParams, out String Error)
        {
            // Four slots: an int index, then the name, document type name and source id as
            // strings. All four are cast before the try.
            int index = (int)argsOrig[0];
            String name = (String)argsOrig[1];
            String documentTypeName = (String)argsOrig[2];
            String sourceId = (String)argsOrig[3];
            try
            {
                result = target.ActionAdd(index, name, documentTypeName, sourceId);
                Error = null;
                return true;
            }
            catch (Exception e)
            {
                result = null;
                Error = GetExeptionString(LR.Get("method"), "ActionAdd", e);
                return false;
            }
        }




        /// <param name="argsOrig">index, name </param>
        /// <param name="result">bool</param>
        /// <param name="Error">Ошибки, произошедшие в процессе работы</param>
        /// <param name="OutParams">Выходные параметры</param>
        public bool ActionMove(object[] argsOrig, out object result, List<int> OutParams, out String Error)
        {
            // Same int-then-string layout as DocumentTypeMove.
            int index = (int)argsOrig[0];
            String name = (String)argsOrig[1];
            try
            {
                result = target.ActionMove(index, name);
                Error = null;
                return true;
            }
            catch (Exception e)
            {
                result = null;
                Error = GetExeptionString(LR.Get("method"), "ActionMove", e);
                return false;
            }
        }




        /// <param name="argsOrig">name </param>
        /// <param name="result">bool</param>
        /// <param name="Error">Ошибки, произошедшие в процессе работы</param>
        /// <param name="OutParams">Выходные параметры</param>
        public bool ActionRemove(object[] argsOrig, out object result, List<int> OutParams, out String Error)
        {
            // Removes by the name in slot 0, as DocumentTypeRemove does.
            String name = ((String)argsOrig[0]);
            try
            {
                result = target.ActionRemove(name);
                Error = null;
                return true;
            }
            catch (Exception e)
            {
                result = null;
                Error = GetExeptionString(LR.Get("method"), "ActionRemove", e);
                return false;
            }
        }




        /// <param name="argsOrig">action </param>
        /// <param name="result">bool</param>
        /// <param name="Error">Ошибки, произошедшие в процессе работы</param>
        /// <param name="OutParams">Выходные параметры</param>
        public bool ActionSet(object[] argsOrig, out object result, List<int> OutParams, out String Error)
        {
            // The action travels as one string in slot 0, as the document type does in
            // DocumentTypeSet.
            String action = ((String)argsOrig[0]);
            try
            {
                result = target.ActionSet(action);
                Error = null;
                return true;
            }
            catch (Exception e)
            {
                result = null;
                Error = GetExeptionString(LR.Get("method"), "ActionSet", e);
                return false;
            }
        }




        /// <param name="argsOrig">index, name </param>
        /// <param name="result">bool</param>
        /// <param name="Error">Ошибки, произошедшие в процессе работы</param>
        /// <param name="OutParams">Выходные параметры</param>
        public bool OperationAdd(object[] argsOrig, out object result, List<int> OutParams, out String Error)
        {
            // Carries only an index and a name, unlike ActionAdd, which also carries a document
            // type name and a source id.
            int index = (int)argsOrig[0];
            String name = (String)argsOrig[1];
            try
            {
                result = target.OperationAdd(index, name);
                Error = null;
                return true;
            }
            catch (Exception e)
            {
                result = null;
                Error = GetExeptionString(LR.Get("method"), "OperationAdd", e);
                return false;
            }
        }

        /// <param name="argsOrig">name </param>
        /// <param name="result">bool</param>
        /// <param name="Error">Ошибки, произошедшие в процессе работы</param>
        /// <param name="OutParams">Выходные параметры</param>
        public bool OperationRemove(object[] argsOrig, out object result, List<int> OutParams, out String Error)
        {
            // Removes by the name in slot 0.
            String name = ((String)argsOrig[0]);
            try
            {
                result = target.OperationRemove(name);
                Error = null;
                return true;
            }
            catch (Exception e)
            {
                result = null;
                Error = GetExeptionString(LR.Get("method"), "OperationRemove", e);
                return false;
            }
        }




        /// <param name="argsOrig">operation </param>
        /// <param name="result">bool</param>
        /// <param name="Error">Ошибки, произошедшие в процессе работы</param>
        /// <param name="OutParams">Выходные параметры</param>
        public bool OperationSet(object[] argsOrig, out object result, List<int> OutParams, out String Error)
        {
            // The operation travels as one string in slot 0.
            String operation = ((String)argsOrig[0]);
            try
            {
                result = target.OperationSet(operation);
                Error = null;
                return true;
            }
            catch (Exception e)
            {
                result = null;
                Error = GetExeptionString(LR.Get("method"), "OperationSet", e);
                return false;
            }
        }






        /// <param name="argsOrig">command, line </param>
        /// <param name="Error">Ошибки, произошедшие в процессе работы</param>
        /// <param name="OutParams">Выходные параметры</param>
        public bool Evaluate(object[] argsOrig, out object result, List<int> OutParams, out String Error)
        {
            // Slot 0 is the command text and slot 1 the line as a boxed int.
            String command = ((String)argsOrig[0]);
            int line = ((int)argsOrig[1]);
            try
            {
                // The evaluation's return object is passed back as result unchanged.
                result = target.Evaluate(command, line);
                Error = null;
                return true;
            }
            catch (Exception e)
            {
                result = null;
                Error = GetExeptionString(LR.Get("method"), "Evaluate", e);
                return false;
            }
        }






        /// <param name="argsOrig">breakpoints </param>
        /// <param name="result">bool</param>
        /// <param name="Error">Ошибки, произошедшие в процессе работы</param>
        /// <param name="OutParams">Выходные параметры</param>
        public bool BreakpointSet(object[] argsOrig, out object result, List<int> OutParams, out String Error)
        {
            // Breakpoints come as a String[] in slot 0, the same form Run receives.
            String[] breakpoints = ((String[])argsOrig[0]);
            try
            {
                result = target.BreakpointSet(breakpoints);
                Error = null;
                return true;
            }
            catch (Exception e)
            {
                result = null;
                Error = GetExeptionString(LR.Get("method"), "BreakpointSet", e);
                return false;
            }
        }






        /// <param name="argsOrig">breakpoints </param>
        /// <param name="result">bool</param>
        /// <param name="Error">Ошибки, произошедшие в процессе работы</param>
        /// <param name="OutParams">Выходные параметры</param>
        public bool BreakpointRemove(object[] argsOrig, out object result, List<int> OutParams, out String Error)
        {
            // Same String[] layout as BreakpointSet.
            String[] breakpoints = ((String[])argsOrig[0]);
            try
            {
                result = target.BreakpointRemove(breakpoints);
                Error = null;
                return true;
            }
            catch (Exception e)
            {
                result = null;
                Error = GetExeptionString(LR.Get("method"), "BreakpointRemove", e);
                return false;
            }
        }



        /// <summary>
        /// Получить информацию о сессиях в формате настройки
        /// </summary>
        public bool GetCurrentSessionTypes(object[] argsOrig, out object result, List<int> OutParams, out string Error)
        {
            // Reads no arguments and passes the target's return value through as result.
            try
            {
                result = target.GetCurrentSessionTypes();
                Error = null;
                return true;
            }
            catch (Exception ex)
            {
                result = null;
                Error = GetExeptionString(LR.Get("method"), "GetCurrentSessionTypes", ex);
                return false;
            }
        }

        /// <summary>
        /// Включить замер производительности
        /// </summary>
        public bool BeginPerformanceMeasurement(object[] argsOrig, out object result, List<int> OutParams, out string Error)
        {
            try
            {
                // Unlike the other wrappers, this cast sits inside the try. A missing slot or a
                // non-string value is therefore reported through Error with false instead of
                // escaping, and a null slot arrives as a null string.
                string timeout_or_null = (string)argsOrig[0];

                result = target.BeginPerformanceMeasurement(timeout_or_null);
                Error = null;
                return true;
            }
            catch (Exception ex)
            {
                result = null;
                Error = GetExeptionString(LR.Get("method"), "BeginPerformanceMeasurement", ex);
                return false;
            }
        }

        /// <summary>
        /// Завершить и получить результат замера производительности
        /// </summary>
        public bool EndPerformanceMeasurement(object[] argsOrig, out object result, List<int> OutParams, out string Error)
        {
            try
            {
                // Takes nothing and returns whatever the target produced as result.
                result = target.EndPerformanceMeasurement();
                Error = null;
                return true;
            }
            catch (Exception ex)
            {
                result = null;
                Error = GetExeptionString(LR.Get("method"), "EndPerformanceMeasurement", ex);
                return false;
            }
        }

        /// <summary>
        /// Routes a member name to its wrapper by exact, case-sensitive string match. An unknown
        /// name returns false with result and Error both null, while a wrapper that fails always
        /// sets Error, so the two cases can be told apart.
        /// </summary>
        public bool TryInvokeMember(String name, object[] argsOrig, out object result, List<int> OutParams, out String Error)
        {
            // The out parameters must be assigned on every path, including the default branch, so
            // they start as null.
            result = null;
            Error = null;
            switch (name)
            {

                case "Connect":
                    return Connect(argsOrig, out result, OutParams, out Error);
                case "Disconnect":
                    return Disconnect(argsOrig, out result, OutParams, out Error);
                case "SetActionSessionValue":
                    return SetActionSessionValue(argsOrig, out result, OutParams, out Error);
                case "GetDocument":
                    return GetDocument(argsOrig, out result, OutParams, out Error);
                case "Run":
                    return Run(argsOrig, out result, OutParams, out Error);
                case "Break":
                    return Break(argsOrig, out result, OutParams, out Error);
                case "Stop":
                    return Stop(argsOrig, out result, OutParams, out Error);
                case "StepInto":
                    return StepInto(argsOrig, out result, OutParams, out Error);
                case "StepOver":
                    return StepOver(argsOrig, out result, OutParams, out Error);
                case "StepOut":
                    return StepOut(argsOrig, out result, OutParams, out Error);
                case "SetEnvironment":
                    return SetEnvironment(argsOrig, out result, OutParams, out Error);
                case "GetEnvironment":
                    return GetEnvironment(argsOrig, out result, OutParams, out Error);
                case "DocumentTypeAdd":
                    return DocumentTypeAdd(argsOrig, out result, OutParams, out Error);
                case "DocumentTypeMove":
                    return DocumentTypeMove(argsOrig, out result, OutParams, out Error);
                case "DocumentTypeRemove":
                    return DocumentTypeRemove(argsOrig, out result, OutParams, out Error);
                case "DocumentTypeSet":
                    return DocumentTypeSet(argsOrig, out result, OutParams, out Error);
                case "ActionAdd":
                    return ActionAdd(argsOrig, out result, OutParams, out Error);
                case "ActionMove":
                    return ActionMove(argsOrig, out result, OutParams, out Error);
                case "ActionRemove":
                    return ActionRemove(argsOrig, out result, OutParams, out Error);
                case "ActionSet":
                    return ActionSet(argsOrig, out result, OutParams, out Error);
                case "OperationAdd":
                    return OperationAdd(argsOrig, out result, OutParams, out Error);
                case "OperationRemove":
                    return OperationRemove(argsOrig, out result, OutParams, out Error);
                case "OperationSet":
                    return OperationSet(argsOrig, out result, OutParams, out Error);
                case "Evaluate":
                    return Evaluate(argsOrig, out result, OutParams, out Error);
                case "BreakpointSet":
                    return BreakpointSet(argsOrig, out result, OutParams, out Error);
                case "BreakpointRemove":
                    return BreakpointRemove(argsOrig, out result, OutParams, out Error);
                case "GetCurrentSessionTypes":
                    return GetCurrentSessionTypes(argsOrig, out result, OutParams, out Error);
                case "BeginPerformanceMeasurement":
                    return BeginPerformanceMeasurement(argsOrig, out result, OutParams, out Error);
                case "EndPerformanceMeasurement":
                    return EndPerformanceMeasurement(argsOrig, out result, OutParams, out Error);
                case "UpdateDebugDocument":
                    return UpdateDebugDocument(argsOrig, out result, OutParams, out Error);
                case "GetScope":
                    return GetScope(argsOrig, out result, OutParams, out Error);
                // For an unrecognized name no wrapper runs, so argsOrig and OutParams are left
                // untouched.
                default: return false;
            }
        }
    }
}
