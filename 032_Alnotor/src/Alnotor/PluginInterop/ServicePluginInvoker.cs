/*
 * Receives interop calls on the service side and runs them as ordinary method calls on a wrapped
 * object. The constructor builds a table from method name to every public instance method of that
 * name, once, from the object's runtime type. Invoke deserializes the argument strings, picks the
 * first overload whose parameter count matches and whose types fit after conversion, and calls it.
 * It returns the result serialized, or an empty string for null. Any failure is logged and
 * returned as a serialized exception, or as null if even that fails;
 * ClientPluginInvoker.ProcessResult reads these shapes.
 */
using Com.Alnotor.Plugin;
using Java.Interop;
using System;
using System.Collections.Generic;
using System.Reflection;
using static Android.Views.View;

namespace Alnotor.PluginInterop
{
    /// <summary>
    /// Represents a sandbox line invoker on the service side 
    /// </summary>
    public class ServicePluginInvoker : IPluginInteropStub
    {
        private object _object;
        /// <summary>
        /// Keyed by plain method name. It also holds inherited public methods such as ToString and
        /// the get_ and set_ accessor methods of public properties, in the order reflection returns
        /// them.
        /// </summary>
        private Dictionary<string, List<MethodInfo>> _methods = new Dictionary<string, List<MethodInfo>>();

        public ServicePluginInvoker(object obj)
            : base()
        {
            _object = obj;
            // The table reflects the object given here and is not rebuilt afterwards.
            _initializeMethodTable();
        }

        /// <summary>
        /// Invoke method call and serialize result
        /// </summary>
        /// <param name="methodName"></param>
        /// <param name="params"></param>
        /// <returns></returns>
        public override string Invoke(string methodName, string[] @params)
        {
            try
            {
                // Checked at call time because FindMethod would otherwise call GetType on a null
                // object.
                if (_object == null)
                    throw new InvalidOperationException("No object specified");

                LogInvoke(methodName, @params);
            
                object[] paramarray = GetParamObjectList(@params);
                MethodInfo methodInfo = FindMethod(methodName, paramarray);

                // Reflection wraps an exception thrown by the target method in
                // TargetInvocationException, and that wrapper is what gets serialized below.
                object result = methodInfo.Invoke(_object, paramarray);
                // Void methods and methods returning null both yield an empty string, which the
                // client turns into a null result.
                return (result == null) ? "" : ObjectSerializer.Serialize(result);
            }
            catch (Exception ex)
            {
                Log.Write("ServicePluginInvoker.Invoke", ex);
                try
                {
                    // The exception goes back as JSON with its type name; the client deserializes
                    // it and treats it as a failure.
                    return ObjectSerializer.Serialize(ex);
                }
                catch (Exception ex2)
                {
                    Log.Write("ServicePluginInvoker.Invoke. Exception serialization error.", ex2);
                    return null;
                }
            }
        }

        private void LogInvoke(string methodName, string[] serializedParams)
        {

        }

        /// <summary>
        /// Method search by name and parameters
        /// </summary>
        /// <param name="methodName"></param>
        /// <param name="paramArray"></param>
        /// <returns></returns>
        private MethodInfo FindMethod(string methodName, object[] paramArray)
        {
            // An unknown name and an empty overload list both raise MissingMethodException, which
            // Invoke returns to the client as a serialized exception.
            if (!_methods.ContainsKey(methodName) || _methods[methodName].Count == 0)
                throw new MissingMethodException(_object.GetType().Name, methodName);

            foreach (var mi in _methods[methodName])
            {
                // Overloads are tried in table order and the first fit wins. With both f(int) and
                // f(long) present, whichever is listed first takes a whole-number argument.
                if (CompareAndConvertParameters(mi.GetParameters(), paramArray))
                {
                    return mi;
                }
            }
            throw new MissingMethodException(_object.GetType().Name, methodName);
        }

        /// <summary>
        /// Comparing supplied parameters with the method signature. Convert parameters if necessary
        /// </summary>
        /// <param name="piArray"></param>
        /// <param name="paramArray"></param>
        /// <returns>true if the method signature matches the parameters</returns>
        private bool CompareAndConvertParameters(ParameterInfo[] piArray, object[] paramArray)
        {
            // Counts must match exactly; optional parameters and params arrays get no special
            // handling.
            if (piArray.Length != paramArray.Length)
                return false;
            for (int i = 0; i < piArray.Length; i++)
            {
                // A null argument matches any parameter type. An argument whose type already fits
                // is left unchanged.
                if (paramArray[i] != null && piArray[i].ParameterType != paramArray[i].GetType() &&
                    !piArray[i].ParameterType.IsAssignableFrom(paramArray[i].GetType()))
                {
                    if (piArray[i].ParameterType.IsEnum)
                    {
                        if (!paramArray[i].GetType().IsPrimitive)
                            return false;
                        try
                        {
                            // Json.NET reads whole JSON numbers as long, so an enum parameter
                            // receives Enum.ToObject(type, 2L), the member with value 2.
                            paramArray[i] = Enum.ToObject(piArray[i].ParameterType, paramArray[i]);
                        }
                        catch
                        {
                            return false;
                        }
                    }
                    else if (piArray[i].ParameterType.IsPrimitive)
                    {
                        try
                        {
                            // Converts to the parameter's primitive type, for example 5L to int 5.
                            // A value that overflows, such as 3000000000L into int, throws, and
                            // this overload is rejected.
                            var newParameter = Convert.ChangeType(paramArray[i], piArray[i].ParameterType);
                            // Writes back into the shared array, so any overload tried later and
                            // the final call both see the converted value.
                            paramArray[i] = newParameter;
                        }
                        catch
                        {
                            return false;
                        }
                    }
                    else
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Deseriallize string parameters passed in the Invoke method
        /// </summary>
        /// <param name="params"></param>
        /// <returns></returns>
        private object[] GetParamObjectList(string[] @params)
        {
            // A null or empty array gives no arguments, which matches only parameterless
            // overloads.
            if (@params == null || @params.Length == 0)
                return new object[] { };
            object[] result = new object[@params.Length];
            for (int i = 0; i < result.Length; i++)
            {
                // Null or empty strings stay null, mirroring how ClientPluginInvoker sends null
                // arguments.
                if (!string.IsNullOrEmpty(@params[i]))
                    result[i] = ObjectSerializer.Deserialize(@params[i]);
            }
            return result;
        }

        /// <summary>
        /// Pull methods from an object using reflection
        /// </summary>
        private void _initializeMethodTable()
        {
            _methods.Clear();
            if (_object == null)
                return;
            var tp = _object.GetType();
            if (tp == null)
                return;
            foreach (MethodInfo mi in tp.GetMethods(BindingFlags.Public | BindingFlags.Instance
                | BindingFlags.SetProperty | BindingFlags.GetProperty))
            {
                List<MethodInfo> methodInfo = null;
                if (_methods.ContainsKey(mi.Name))
                    methodInfo = _methods[mi.Name];
                else
                {
                    methodInfo = new List<MethodInfo>();
                    _methods[mi.Name] = methodInfo;
                }
                methodInfo.Add(mi);
            }
        }
    }
}
