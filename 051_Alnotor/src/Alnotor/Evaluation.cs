/*
 * Resolves a dotted path against an object by passing each segment to a member parser and feeding
 * each result to the next segment, and returns null as soon as a step yields null. The default
 * parser reads properties and calls methods that take no arguments or only string and number
 * literals. It treats a "global::" segment as the start of a type name: GlobalObject_Seek collects
 * segments until the name resolves, and GlobalObject then carries that type so the next segment
 * reaches its static members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alnotor;

namespace Alnotor {
    /// <summary>
    /// Stands for a type, not an instance. DefaultParseMember searches the members of Type and
    /// passes this wrapper as the reflection target, which static members ignore.
    /// </summary>
    public class GlobalObject {
        Type type;

        public GlobalObject(Type type) {
            this.type = type;
        }

        public Type Type {
            get { return type; }
        }
    }

    /// <summary>
    /// Holds a "global::" name that has not yet resolved to a type. Each later segment is appended
    /// to path in place, and the same instance is returned until the lookup finds a type.
    /// </summary>
    class GlobalObject_Seek {
        public System.Text.StringBuilder path;
        public Type type;
    }

    public static class Evaluation {
        static readonly Func<EvaluationFrame, object, string, object> defaultParseMember = DefaultParseMember;

        public static object Evaluate(object source, string path) {
            return Evaluate(source, path, defaultParseMember, new EvaluationFrame(source));
        }

        public static object Evaluate<TFrame>(object source, string path,
                Func<EvaluationFrame, object, string, object> membersParser, TFrame frame) {
            EvaluationFrame<TFrame> fr = new EvaluationFrame<TFrame>(source, frame); ;
            return EvaluateInternal(source, path, membersParser, fr);
        }

        static object EvaluateInternal(object source, string path,
                 Func<EvaluationFrame, object, string, object> membersParser, EvaluationFrame frame) {
            object curObj = source;

            // A path without a dot goes to the parser whole and untrimmed; only the split segments
            // are trimmed.
            if (path.IndexOf('.') == -1)
                return membersParser(frame, curObj, path);

            // Example: "Order.Customer.Name" reads Order from source, Customer from that result
            // and Name from Customer. If Customer is null, the walk returns null without calling
            // the parser again.
            var pathParts = path.Split('.');
            foreach (string item in pathParts) {
                curObj = membersParser(frame, curObj, item.Trim());
                if (curObj == null)
                    return null;
            }
            return curObj;
        }

        public static object DefaultParseMember(EvaluationFrame frame, object obj, string memberStr) {
            return DefaultParseMember(obj, memberStr);
        }

        /// <summary>
        /// Picks the type to search: the wrapped type for a GlobalObject, typeof(object) for null,
        /// and the runtime type otherwise. A pending seek instead extends its name. The segment's
        /// shape then decides the action: a "global::" prefix, a "()" suffix for a parameterless
        /// call, a ")" suffix for a call with literals, and anything else is read as a property.
        /// </summary>
        public static object DefaultParseMember(object obj, string memberStr) {
            Type type;

            if (obj is GlobalObject)
                type = (obj as GlobalObject).Type;
            else if (obj is GlobalObject_Seek) {
                GlobalObject_Seek seek = obj as GlobalObject_Seek;
                // Example: after "global::System" fails to resolve, the segment "Collections"
                // makes the name "System.Collections", and a further miss returns the same seek
                // for the next segment.
                seek.path.Append('.').Append(memberStr);
                seek.type = AppDomain.CurrentDomain.GetType(seek.path.ToString());
                if (seek.type != null)
                    return new GlobalObject(seek.type);
                return seek;
            } else
                type = (obj == null ? typeof(object) : obj.GetType());

            if (memberStr.StartsWith("global::")) {
                GlobalObject_Seek seek = new GlobalObject_Seek();
                seek.path = new System.Text.StringBuilder(memberStr.Substring("global::".Length));
                seek.type = AppDomain.CurrentDomain.GetType(seek.path.ToString());
                if (seek.type != null)
                    return new GlobalObject(seek.type);
                return seek;
            } else if (memberStr.EndsWith("()"))
                return ParseVoidMethodCall(obj, memberStr.Substring(0, memberStr.Length - 2), type);
            else if (memberStr.EndsWith(")"))
                return ParseMethodCall(obj, memberStr);
            else
                return ParseGetPropertyValue(obj, memberStr, type);
        }

        /// <summary>
        /// Returns the first hit among a property descriptor of obj, a public property of type, a
        /// DataRow column, and a property of any interface that type implements. With no hit it
        /// returns null, the same result as a property whose value is null.
        /// </summary>
        static object ParseGetPropertyValue(object obj, string memberStr, Type type) {
            System.ComponentModel.PropertyDescriptor propDesc = obj.GetPropertyDescriptor(memberStr);
            if (propDesc != null)
                return propDesc.GetValue(obj);

            System.Reflection.PropertyInfo prop = type.GetProperty(memberStr);
            if (prop != null) {
                return prop.GetValue(obj, null);
            } else {
                if (typeof(System.Data.DataRow).IsAssignableFrom(type)) {
                    System.Data.DataRow dr = obj as System.Data.DataRow;
                    if (dr.Table.Columns.Contains(memberStr))
                        return dr[memberStr];
                }
                foreach (Type item in type.GetInterfaces()) {
                    prop = item.GetProperty(memberStr);
                    if (prop != null)
                        return prop.GetValue(obj, null);
                }
                return null;
            }
        }

        /// <summary>
        /// Searches type, then its interfaces, then extension methods; an extension match is
        /// invoked statically with obj as its only argument. No match yields null, as a void method
        /// does.
        /// </summary>
        static object ParseVoidMethodCall(object obj, string methodName, Type type) {
            System.Reflection.MethodInfo mi = type.GetMethod(methodName, new Type[0]);
            if (mi != null)
                return mi.Invoke(obj, null);

            foreach (Type item in type.GetInterfaces()) {
                mi = item.GetMethod(methodName, new Type[0]);
                if (mi != null)
                    return mi.Invoke(obj, null);
            }

            mi = type.GetExtensionMethod(methodName, new Type[0]);
            if (mi != null)
                return mi.Invoke(null, new object[] { obj });

            return null;
        }

        /// <summary>
        /// decimal is not listed, so MatchParameterAny drops an overload taking decimal when the
        /// argument is a digit literal.
        /// </summary>
        static readonly Type[] numericTypes = { typeof(int), typeof(uint), typeof(double), typeof(float), typeof(long), typeof(ulong),
                                            typeof(short), typeof(ushort), typeof(byte), typeof(sbyte) };

        /// <summary>
        /// Each argument must be a double-quoted string or start with a digit; an empty argument,
        /// an unclosed quote or any other form throws ArgumentException.
        /// </summary>
        static object ParseMethodCall(object obj, string memberStr) {
            int indexOfBracket = memberStr.IndexOf('(');
            if (indexOfBracket == -1)
                throw new ArgumentException();

            Type type;

            if (obj is GlobalObject)
                type = (obj as GlobalObject).Type;
            else
                type = obj.GetType();

            string methodName = memberStr.Substring(0, indexOfBracket);
            // Takes the text between the first '(' and the last character: Pad("x", 3) gives "x",
            // 3, which the split below turns into two arguments.
            string argsStr = memberStr.Substring(indexOfBracket + 1, memberStr.Length - indexOfBracket - 2);
            string[] args = argsStr.Split(',');

            object[] argValues = new object[args.Length];
            // mis and misParams are parallel lists: misParams[i] holds the caller-facing
            // parameters of mis[i], so each removal must hit both lists at the same index.
            List<System.Reflection.MethodInfo> mis = new List<System.Reflection.MethodInfo>();
            List<System.Reflection.ParameterInfo[]> misParams = new List<System.Reflection.ParameterInfo[]>();

            var misInstance = type.GetMethods().Cast<System.Reflection.MethodInfo>().Where((mi) => mi.Name == methodName && mi.GetParameters().Length == argValues.Length);
            var misInstanceParams = misInstance.Select((mi) => mi.GetParameters());
            // An extension method takes the receiver as an extra first parameter, so it has one
            // more parameter than the argument count; Skip(1) aligns the rest with the literals.
            var misExtender = type.GetExtensionMethods(methodName).Cast<System.Reflection.MethodInfo>().Where((mi) => mi.GetParameters().Length == argValues.Length + 1);
            var misExtenderParams = misExtender.Select((mi) => mi.GetParameters().Skip(1).ToArray());

            mis.AddRange(misInstance);
            mis.AddRange(misExtender);
            misParams.AddRange(misInstanceParams);
            misParams.AddRange(misExtenderParams);

            for (int i = 0; i < args.Length; i++) {
                string arg = args[i].Trim();
                if (arg.Length == 0)
                    throw new ArgumentException();

                if (arg.StartsWith("\"")) {
                    if (!arg.EndsWith("\""))
                        throw new ArgumentException();

                    // A lone quote character passes both checks; Math.Max turns its length of -1
                    // into 0, which gives an empty string.
                    arg = arg.Substring(1, Math.Max(0, arg.Length - 2));
                    MatchParameter(mis, misParams, i, typeof(string));
                    argValues[i] = arg;
                } else if (Char.IsDigit(arg[0])) {
                    // Parsed as a double using the current culture; conversion to the chosen
                    // parameter type waits until one overload is left.
                    argValues[i] = Double.Parse(arg);
                    MatchParameterAny(mis, misParams, i, numericTypes);
                } else
                    throw new ArgumentException();
            }

            // A digit literal fits every numeric overload; of several, the one taking the first type
            // of numericTypes (int) wins. A quoted literal prefers a string parameter to an object one.
            for (int i = 0; i < args.Length && mis.Count > 1; i++)
                if (argValues[i] is double)
                    PreferParameter(mis, misParams, i, numericTypes);
                else
                    PreferParameter(mis, misParams, i, typeof(string));

            if (mis.Count == 0)
                return null;
            
            if (mis.Count > 1)
                throw new System.Reflection.AmbiguousMatchException(string.Format("Ambiquous MethodInfo matches found for '{0}' method name.", methodName));
            
            var method = mis[0];
            var miParams = misParams[0];

            for (int i = 0; i < argValues.Length; i++)
                argValues[i] = Convertion.Convert(argValues[i], miParams[i].ParameterType);

            // An extension method has one more real parameter than the aligned list, so it runs
            // statically with obj prepended to the arguments.
            if (method.GetParameters().Length > miParams.Length)
                return method.Invoke(null, new object[] { obj }.Concat(argValues).ToArray());
            else
                return method.Invoke(obj, argValues);
        }

        /// <summary>
        /// Drops candidates whose parameter at parameterIndex cannot accept parameterType; i--
        /// revisits the slot that the removal shifted into.
        /// </summary>
        static void MatchParameter(List<System.Reflection.MethodInfo> mis, List<System.Reflection.ParameterInfo[]> misParams,
                      int parameterIndex, Type parameterType) {
            for (int i = 0; i < mis.Count; i++)
                if (!misParams[i][parameterIndex].ParameterType.IsAssignableFrom(parameterType)) {
                    mis.RemoveAt(i);
                    misParams.RemoveAt(i);
                    i--;
                }
        }

        /// <summary>
        /// Compares types exactly rather than by assignability, and leaves the list unchanged when
        /// no candidate takes any listed type exactly.
        /// </summary>
        static void PreferParameter(List<System.Reflection.MethodInfo> mis, List<System.Reflection.ParameterInfo[]> misParams,
                      int parameterIndex, params Type[] parameterTypes) {
            // The first type that some candidate takes exactly keeps only the candidates taking it.
            foreach (var type in parameterTypes)
                if (misParams.Any((p) => p[parameterIndex].ParameterType == type)) {
                    for (int i = 0; i < mis.Count; i++)
                        if (misParams[i][parameterIndex].ParameterType != type) {
                            mis.RemoveAt(i);
                            misParams.RemoveAt(i);
                            i--;
                        }
                    return;
                }
        }

        /// <summary>
        /// Keeps a candidate if its parameter accepts any one of the listed types, so int, double
        /// and object parameters all survive a digit literal.
        /// </summary>
        static void MatchParameterAny(List<System.Reflection.MethodInfo> mis, List<System.Reflection.ParameterInfo[]> misParams,
                      int parameterIndex, params Type[] parameterTypes) {
            for (int i = 0; i < mis.Count; i++) {
                bool matched = false;
                foreach (var type in parameterTypes)
                    if (misParams[i][parameterIndex].ParameterType.IsAssignableFrom(type)) {
                        matched = true;
                        break;
                    }
                if (!matched) {
                    mis.RemoveAt(i);
                    misParams.RemoveAt(i);
                    i--;
                }
            }
        }
    }
}
