using Newtonsoft.Json;
using System;

namespace Alnotor.Marcyronia.General
{
    /// <summary>
    /// Lazily created singleton. The null check is not locked, so two threads racing on first
    /// access may each build an instance; the class holds no state, so either one serves.
    /// </summary>
    public class ISMPModelConvertor
    {
        private static ISMPModelConvertor _instance = null;

        public static ISMPModelConvertor Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ISMPModelConvertor();
                }
                return _instance;
            }
        }

        private ISMPModelConvertor()
        {

        }

        /// <summary>
        /// Convert model by RESTInvokeHelper.
        /// Conver model form T to TResult
        /// </summary>
        /// <param name="cvtObj"></param>
        /// <returns></returns>
        public TResult Convert<TResult, T>(T cvtObj)
            where TResult : class, new()
            where T : class
        {
            // A null source maps to null rather than to a new empty TResult.
            if (cvtObj == null)
            {
                return null;
            }
            // Conversion goes through a JSON round trip, so fields match by their serialized
            // property names, not by CLR member names; members with no counterpart in TResult are
            // dropped.
            var str = RESTInvokeHelper.Instance.SerializeToString<T>(cvtObj);
            return RESTInvokeHelper.Instance.DeserializeFromString<TResult>(str);
        }


        /// <summary>
        /// Convert enum value by name.
        /// Conver enum form T to TResult
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public TResult ConvertEnum<TResult, T>(T obj)
        {
            // Maps by member name, not numeric value, so both enums need identically named
            // members; a missing name makes Enum.Parse throw, and a null obj throws on ToString.
            var resultEnumValue = Enum.Parse(typeof(TResult), obj.ToString());

            return (TResult)resultEnumValue;
        }
    }

}
