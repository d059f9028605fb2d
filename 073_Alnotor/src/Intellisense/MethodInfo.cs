/*
 * Describes a method or constructor for IntelliSense. The reflection constructors copy the name,
 * return type and parameters into plain properties, and the rest of the class turns those
 * properties into display text. LoadParamsInfo builds the ParamInfo list, marking ref and out
 * parameters and a trailing params array. The text builders read Params and treat null and empty
 * the same way. GetShortTypeName, with its IEnumerable helper, shortens full type names for the
 * plain and RTF tooltip texts, while GetNameForDocunetation keeps full names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Alnotor.DataCollection.Xml;
using Alnotor.Warehouse.Design;

namespace Alnotor.Intellisense
{
    public class MethodInfo
    {
        /// <summary>
        /// Prefix of the reflection full name of IEnumerable&lt;T&gt;; its length is also the
        /// offset at which the generic argument list starts in GetIEnumerableShortStringName.
        /// </summary>
        private const string IEnumerableTypeName = "System.Collections.Generic.IEnumerable`1";

        public string Name { get; set; }
        public List<ParamInfo> Params { get; set; }
        public string ReturnType { get; set; }

        [XmlSerializable]
        public string Comment { get; set; }

        public bool IsConstructor { get; set; }

        public MethodInfo()
        {
        }

        public MethodInfo(System.Reflection.MethodInfo mi)
        {
            Name = mi.Name;
            if (mi.ReturnType == typeof(void))
                ReturnType = "void";
            else
                ReturnType = mi.ReturnType.FullName;
            Params = LoadParamsInfo(mi);
        }

        public MethodInfo(ConstructorInfo ci)
        {
            // Constructors get an empty Name and their declaring type as ReturnType, so for a
            // StringBuilder constructor the signature texts begin "StringBuilder (".
            Name = "";
            ReturnType = ci.DeclaringType.FullName;
            IsConstructor = true;
            Params = LoadParamsInfo(ci);
        }

        /// <summary>
        /// Gives the modifier with its trailing space so it can go straight before a parameter
        /// name; NotRef and any other value give nothing.
        /// </summary>
        private string ParamTypeToString(ParamType pt)
        {
            switch (pt)
            {
                case ParamType.NotRef:
                    return "";
                case ParamType.Ref:
                    return "ref ";
                case ParamType.Out:
                    return "out ";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Returns null, not an empty list, when the method has no parameters, which is why every
        /// reader of Params tests for both null and empty.
        /// </summary>
        public static List<ParamInfo> LoadParamsInfo(MethodBase method)
        {
            var mparams = method.GetParameters();
            if (mparams == null || mparams.Length == 0)
                return null;
            var res = new List<ParamInfo>();
            // True when the last parameter carries ParamArrayAttribute, that is, it was declared
            // with params; MoveNext on the attribute array's enumerator only tests that the array
            // is not empty.
            var listParams = mparams[mparams.Length - 1].GetCustomAttributes(typeof(ParamArrayAttribute), false).GetEnumerator().MoveNext();
            int i = 0;
            foreach (var p in mparams)
            {
                i++;
                var pType = p.ParameterType;
                // Types with no FullName, such as generic type parameters, fall back to ToString.
                var ptype = pType.FullName ?? pType.ToString();
                var name = p.Name;
                var paramType = ParamType.NotRef;
                if (pType.IsByRef)
                {
                    // By-ref type names end in '&', for example "System.Int32&", so the last
                    // character is dropped to leave the plain type name.
                    ptype = ptype.Remove(ptype.Length - 1);
                    if (p.IsOut)
                        paramType = ParamType.Out;
                    else
                        paramType = ParamType.Ref;
                }
                // Only the last parameter can be a params array, so the flag applies only when i
                // has counted up to the final position.
                bool hasParams = (i == mparams.Length) ? listParams : false;
                res.Add(new ParamInfo(ptype, name, paramType, hasParams));
            }
            return res;
        }

        public string GetMethodNameWithParams()
        {
            var sb = new StringBuilder(Name + "(");
            if (Params != null && Params.Count > 0)
            {
                foreach (var pf in Params)
                {
                    var strParamType = ParamTypeToString(pf.ParamType);
                    var strHasParams = pf.HasParams ? "params " : "";
                    sb.AppendFormat("{0}{1}{2},", strHasParams, strParamType, pf.Name);
                }
                // Drops the comma added after the last parameter; a ref x and a params items give
                // "Add(ref x,params items)". Parameter types are not shown here.
                sb.Length--;
            }
            sb.Append(")");
            return sb.ToString();
        }

        /// <summary>
        /// Builds a key from the full type names without spaces, such as
        /// "Find(System.String,System.Int32)", or just the bare name when there are no parameters.
        /// </summary>
        public string GetNameForDocunetation()
        {
            if (Params == null || Params.Count == 0)
                return Name;
            return Name + "(" + string.Join(",", Params.Select(x => x.TypeName).ToArray()) + ")";
        }

        /// <summary>
        /// For "System.Collections.Generic.IEnumerable`1[[System.String, mscorlib]]", cutting at
        /// the prefix length leaves "[[System.String, mscorlib]]". The trims strip the brackets,
        /// the comma cut leaves "System.String", and the result is "IEnumerable&lt;String&gt;".
        /// </summary>
        private static string GetIEnumerableShortStringName(string typeName)
        {
            var ind = IEnumerableTypeName.Length;
            string str = typeName.Substring(ind);
            str = str.Trim(new[] { '[' }).Trim(new[] { ']' });
            ind = str.IndexOf(',');
            if (ind > -1)
            {
                str = str.Substring(0, ind);
            }
            var name = GetShortTypeName(str);
            return string.Format("IEnumerable<{0}>", name);
        }

        public static string GetShortTypeName(string typeName)
        {
            // Names that are empty or have no namespace are already short.
            if (String.IsNullOrEmpty(typeName) || !typeName.Contains('.'))
                return typeName;
            if (typeName.StartsWith(IEnumerableTypeName))
                return GetIEnumerableShortStringName(typeName);
            // Generic arguments start at "[["; cutting there keeps their dots out of the split, so
            // "System.Collections.Generic.List`1[[System.Int32, ...]]" gives "List`1".
            var gen = typeName.IndexOf("[[");
            var el = (gen > -1 ? typeName.Substring(0, gen) : typeName).Split(new[] { '.' });
            return el[el.Length - 1];
        }

        public string GetCommentRTF()
        {
            var rtfcolor = MemberInfo.RtfTextColorizer;
            StringBuilder sb = new StringBuilder();
            // The signature line is the short return type and the name, then each parameter as a
            // short type plus a name, all passed through the shared colorizer before FinalizeText
            // wraps the whole text.
            sb.AppendFormat("{0} {1}(", rtfcolor.ColorizeType(GetShortTypeName(ReturnType)), rtfcolor.ColorizeFunction(Name, false));
            if (Params == null || Params.Count == 0)
            {
                sb.Append(")").AppendLine();
            }
            else
            {
                sb.Append(string.Join(",", Params.Select(x => rtfcolor.ColorizeType(GetShortTypeName(x.TypeName)) + " " + rtfcolor.ColorizeParam(x.Name)).ToArray())).AppendLine(")");
                // Only parameters that have a comment get their own line, after the signature and
                // before the method's own comment.
                foreach (var pf in Params)
                {
                    if (!String.IsNullOrEmpty(pf.Comment))
                        sb.AppendLine(string.Format("{0}: {1}", rtfcolor.ColorizeParam(pf.Name), pf.Comment));
                }
            }

            if (!String.IsNullOrEmpty(Comment))
                sb.AppendLine(Comment.Trim());
            return rtfcolor.FinalizeText(sb.ToString());
        }

        public string GetComment()
        {
            var sb = new StringBuilder();
            sb.AppendFormat("{0} {1}(", GetShortTypeName(ReturnType), Name);
            if (Params == null || Params.Count == 0)
            {
                // With no parameters the result is just the signature, with no line break.
                sb.Append(")");
                return sb.ToString();
            }
            else
            {
                sb.Append(string.Join(",", Params.Select(x => GetShortTypeName(x.TypeName) + " " + x.Name).ToArray())).AppendLine(")");
                foreach (var pf in Params)
                {
                    if (!String.IsNullOrEmpty(pf.Comment))
                        sb.AppendLine(string.Format("{0}: {1}", pf.Name, pf.Comment));
                }
            }

            if (!String.IsNullOrEmpty(Comment))
                sb.AppendLine(Comment.Trim());
            return sb.ToString();
        }
    }
}
