/*
 * Sends JSON requests through HttpWebRequest and turns the responses into typed objects with
 * Newtonsoft.Json, using one shared instance reached through Instance. All Invoke overloads end in
 * the byte[] overload with an explicit timeout. Object bodies are first serialized by
 * SerializeToString, whose settings drop nulls, blank strings and default dates. Every request,
 * header, body and response is also written to RequestDumper and Log. A successful body is parsed
 * by DeserializeFromString, while an HTTP error body becomes a MarcyroniaException.
 * CreateURIParamsFromObject builds query strings from JsonProperty-named properties and formats
 * dates according to each property's date converter.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using System.Collections.Generic;
namespace Alnotor.Marcyronia
{
    using ICSharpCode.SharpZipLib.Zip;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using Newtonsoft.Json.Serialization;

    using System.Reflection;
    using Newtonsoft.Json.Linq;

    using Alnotor.Marcyronia.Json;


    public class RESTInvokeHelper
    {
        /// <summary>
        /// Created on the first read of Instance; the constructor is private, so every caller
        /// shares this object and its Timeout.
        /// </summary>
        private static RESTInvokeHelper _instance;
        public static RESTInvokeHelper Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new RESTInvokeHelper();

                return _instance;
            }
        }

        /// <summary>
        /// Default timeout in milliseconds (30 seconds), used by the overloads that take no timeout
        /// and as the fallback for zero or negative values.
        /// </summary>
        private int _timeout = 30000;

        private RESTInvokeHelper()
        {
        }
        public int Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        /// <summary>
        /// Reads public instance properties only, in the order reflection returns them, so fields
        /// are not included. A property is skipped unless it has exactly one JsonProperty name, and
        /// it is also skipped when its value is null. Example: properties named "limit"=10 and
        /// "pg"="milk" give "?limit=10&amp;pg=milk". If every property is skipped, the result is
        /// the empty string with no "?".
        /// </summary>
        public string CreateURIParamsFromObject(object reqObject)
        {
            if(reqObject==null)
                return "";

            StringBuilder sb = new StringBuilder();
            
            PropertyInfo[] piGetKeysList = reqObject.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
            bool first = true;
            foreach (PropertyInfo pi in piGetKeysList)
            {
                string jsonPropertyName = GetJsonParameterAttributeName(pi);
                if (string.IsNullOrEmpty(jsonPropertyName)) continue;
                
                object value = pi.GetValue(reqObject, null);
                if (value == null) continue;
                // The converter attribute chooses the date format, and any other property is
                // written with ToString(). A date converter on a property that is not a DateTime
                // makes the cast below throw.
                ISMPDateTimeOutputType ISMPDateTimeOutputIsobj = GetDateTimeConverterType(pi);
                if (!first)
                    sb.Append("&");
                first = false;

                // Only the name goes through Uri.EscapeUriString; the value text is appended as
                // formatted.
                sb.Append(Uri.EscapeUriString(jsonPropertyName)).Append("=");
                if (ISMPDateTimeOutputIsobj == ISMPDateTimeOutputType.String)
                    sb.Append(Utils.FormatISMPDateTime((DateTime)value));
                else if (ISMPDateTimeOutputIsobj == ISMPDateTimeOutputType.Unix)
                    sb.Append(((DateTime)value).ToUnixTime());
                else if (ISMPDateTimeOutputIsobj == ISMPDateTimeOutputType.StringShortDate)
                    sb.Append(Utils.FormatShortDate((DateTime)value));
                else
                    sb.Append(value.ToString());
            }
            if (sb.Length == 0) return "";
            return "?" + sb.ToString();
        }


        public T Invoke<T>(Uri uri)
        {
            // Sends a GET with no headers and no body.
            return Invoke<T>(uri, null, "GET", (byte[])null, _timeout);
        }

        public T Invoke<T>(Uri uri, IList<KeyValuePair<string, string>> headers, string method, object postDataObject)
        {
            return Invoke<T>(uri, headers, method, postDataObject, _timeout);
        }

        /// <summary>
        /// A null body object sends no body. A timeout of zero or less becomes the instance Timeout
        /// before the byte[] overload runs.
        /// </summary>
        public T Invoke<T>(Uri uri, IList<KeyValuePair<string, string>> headers, string method, object postDataObject, int timeout)
        {
            byte[] data = null;
            if (postDataObject != null)
            {
                data = Serialize<object>(postDataObject);
            }
            if (timeout <= 0)
            {
                timeout = _timeout;
            }

            return Invoke<T>(uri, headers, method, data, timeout);
        }

        public T Invoke<T>(Uri uri, IList<KeyValuePair<string, string>> headers, string method, byte[] data)
        {
            return Invoke<T>(uri, headers, method, data, _timeout);
        }

        /// <summary>
        /// Core overload that every other overload reaches. It returns default(T) when the URI does
        /// not produce an HttpWebRequest, when the response has no stream, or when the response
        /// text is empty.
        /// </summary>
        public T Invoke<T>(Uri uri, IList<KeyValuePair<string, string>> headers, string method, byte[] data, int timeout)
        {
            Log.Write("Request Marcyronia " + method + " URI:" + uri, Log.LogType.Error);
            RequestDumper.WriteURI(method, uri.ToString());

            var webRequest = WebRequest.Create(uri) as HttpWebRequest;
            if (webRequest == null)
                return default(T);
            // Timeout resolution: 0 takes the Timeout property. If the result is still zero or
            // less, for example because Timeout was set to 0, five minutes (300000 ms) is used.
            if (timeout == 0)
                webRequest.Timeout = Timeout;
            else
                webRequest.Timeout = timeout;
            if (webRequest.Timeout <= 0)
                webRequest.Timeout = 300000;
            if (headers != null)
            {
                RequestDumper.WriteDated("Headers:\r\n");
                foreach (var header in headers)
                {
                    // Headers with an empty key or value are dropped without notice. The log masks
                    // the value as ***, while the dump file gets the value cut to 80 characters.
                    if (!String.IsNullOrEmpty(header.Key) && !String.IsNullOrEmpty(header.Value))
                    {
                        
                        Log.Write("Request Marcyronia header " + header.Key + ":***",
                                  Log.LogType.Error);

                        webRequest.Headers.Add(header.Key, header.Value);
                        RequestDumper.WriteHeader(header.Key, header.Value);
                    }
                }
            }

            // Content type and Accept are set for every method, GET included.
            webRequest.ContentType = "application/json;charset=UTF-8";
            webRequest.Accept = "application/json";
            webRequest.Method = method;

            RequestDumper.WriteBody(data);

            try
            {
                // The request stream is opened only for a non-empty body, so a GET sends none.
                if (data != null && data.Length > 0)
                {
                    Log.Write("Request Marcyronia webRequest.GetRequestStream() WriteStream", Log.LogType.Error);
                    using (Stream WriteStream = webRequest.GetRequestStream())
                    {
                        WriteStream.Write(data, 0, data.Length);
                    }
                }
                Log.Write("Request Marcyronia webRequest.GetResponse()", Log.LogType.Error);
                // GetResponse throws WebException for HTTP error statuses, which sends control to
                // the first catch below instead of this block.
                using (Stream responseStream = webRequest.GetResponse().GetResponseStream())
                {
                    if (responseStream != null && responseStream != Stream.Null)
                    {
                        Log.Write("Request Marcyronia webRequest.GetResponse() Proces", Log.LogType.Error);
                        using (StreamReader readStream = new StreamReader(responseStream))
                        {
                            string foo = readStream.ReadToEnd();
                            if (!string.IsNullOrEmpty(foo))
                            {
                                RequestDumper.WriteResponceOK(foo);
                                // Only successful, non-empty responses are dumped and
                                // deserialized.
                                return DeserializeFromString<T>(foo);
                            }
                            else
                                return default(T);
                        }
                    }
                    else
                    {
                        return default(T);
                    }
                }
            }
            catch (WebException e)
            {
                Log.Write(e, Log.LogType.Error);
                // The inner try stops a failure while reading the error body from replacing the
                // original WebException: the bare catch swallows that failure and the WebException
                // is rethrown instead.
                try
                {
                    //Get response stream
                    HttpWebResponse response = e.Response as HttpWebResponse;
                    if (response != null)
                    {
                        using (var stream = response.GetResponseStream())
                        {
                            // When the error body can be read, it becomes a MarcyroniaException
                            // wrapping the WebException, so the server's JSON error can be parsed.
                            if (stream != Stream.Null)
                            {
                                using (StreamReader errorstreamReader = new StreamReader(stream))
                                {
                                    string es = errorstreamReader.ReadToEnd();
                                    Log.Write("Marcyronia Exeption :" + es, Log.LogType.Error);
                                    RequestDumper.WriteResponceError(response.StatusCode, es);
                                    throw new MarcyroniaException(es, e);
                                }
                            }
                        }
                    }
                }
                catch (MarcyroniaException mex)
                {
                    // An exception thrown inside a catch block is not caught by the catch
                    // (Exception) below, so the MarcyroniaException leaves the method unchanged;
                    // the finally block still logs.
                    throw mex;
                }
                catch { }
                // Reached when there is no HTTP response, when the stream is Stream.Null, or when
                // reading the body failed.
                throw e;
            }
            catch (Exception e)
            {
                // Failures other than WebException, such as a JSON error while deserializing the
                // response, are logged and rethrown unchanged.
                Log.Write(e, Log.LogType.Error);
                throw;
            }
            finally
            {
                Log.Write("Request Marcyronia finally", Log.LogType.Error);
            }
        }

        /// <summary>
        /// An empty or null input gives default(T). For T = string, the raw text is returned
        /// without JSON parsing, so a body of {"a":1} comes back as that exact text. Every other
        /// type goes through JsonConvert with default settings.
        /// </summary>
        public T DeserializeFromString<T>( string data)
        {
            Log.Write("Rest Deserialize:" + data, Log.LogType.Error);
            if (string.IsNullOrEmpty(data))
            {
                return default(T);
            }
            if (typeof(T) == typeof(string))
            {
                return (T)(object)data;
            }
            return JsonConvert.DeserializeObject<T>(data);
        }

        /// <summary>
        /// Returns the UTF-8 bytes of the compact JSON built by SerializeToString; this is the
        /// request body format.
        /// </summary>
        public byte[] Serialize<T>(T data)
        {
            string json = SerializeToString<T>(data);
            Log.Write("Rest serialize:" + json, Log.LogType.Error);

            return Encoding.UTF8.GetBytes(json);
        }

        public string SerializeToString<T>(T data)
        {
            // Enums are written as their names and nulls are omitted. The shared resolver also
            // drops blank strings and default DateTime values.
            string json = JsonConvert.SerializeObject(data, Formatting.None,
                                                       new JsonSerializerSettings
                                                           {
                                                               Converters = new[]
                                                                                {
                                                                                    new StringEnumConverter()
                                                                                },
                                                               ContractResolver = ShouldSerializeContractResolver.Instance,
                                                               NullValueHandling = NullValueHandling.Ignore
                                                           });
            Log.Write("Rest serialize:" + json, Log.LogType.Error);
            return json;
        }

        /// <summary>
        /// Goes through text: jobj.ToString() must produce JSON, as a JObject does, and that text
        /// is then parsed by DeserializeFromString.
        /// </summary>
        public T CreateObjectFromJObject<T>(object jobj) where T : new()
        {
            string json = jobj.ToString();
            return DeserializeFromString<T>(json);
        }

        /// <summary>
        /// Returns "" unless exactly one JsonPropertyAttribute is present. A JsonProperty without a
        /// name yields null, which the caller also skips.
        /// </summary>
        private static string GetJsonParameterAttributeName(PropertyInfo pi)
        {
            object[] jsonAttrs = pi.GetCustomAttributes(typeof(JsonPropertyAttribute), true);
            if (jsonAttrs == null || jsonAttrs.Length != 1)
                return "";
            return (jsonAttrs[0] as JsonPropertyAttribute).PropertyName;
        }

        /// <summary>
        /// Maps the property's single JsonConverterAttribute to an output format. No attribute,
        /// several attributes or an unrecognised converter all give Unknown.
        /// </summary>
        private static ISMPDateTimeOutputType GetDateTimeConverterType(PropertyInfo pi)
        {
            object[] jsonAttrs = pi.GetCustomAttributes(typeof(JsonConverterAttribute), true);
            if (jsonAttrs == null || jsonAttrs.Length != 1)
                return ISMPDateTimeOutputType.Unknown;
            JsonConverterAttribute converter = (jsonAttrs[0] as JsonConverterAttribute);
            if (converter.ConverterType == typeof(ISMPCustomDateTimeStringConverter))
                return ISMPDateTimeOutputType.String;

            if (converter.ConverterType == typeof(ISMPCustomDateTimeUnixTimeConverter))
                return ISMPDateTimeOutputType.Unix;
            
            if (converter.ConverterType == typeof(SUZCustomDateTimeShortConverter))
                return ISMPDateTimeOutputType.StringShortDate;
            return ISMPDateTimeOutputType.Unknown;
        }
        /// <summary>
        /// Contract resolver that adds ShouldSerialize predicates to string and DateTime members.
        /// Its one static instance is reused because Newtonsoft.Json caches contracts per resolver
        /// instance.
        /// </summary>
        internal class ShouldSerializeContractResolver : DefaultContractResolver
        {
            public static readonly ShouldSerializeContractResolver Instance = new ShouldSerializeContractResolver();

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                if (property.PropertyType == typeof(string))
                {
                    // Looks up a property with the member's name on the runtime type. A member
                    // that is a field, as in the request classes of this namespace, finds none, so
                    // it is logged and kept. For real properties, null, empty and whitespace-only
                    // strings are left out.
                    property.ShouldSerialize = instance => 
                        {
                            try
                            {
                                var prop = instance.GetType().GetProperty(member.Name);
                                if (prop == null)
                                {
                                    Log.Write(String.Format(
                                        "ShouldSerializeContractResolver.ShouldSerialize error. Property {0} not found in type {1}",
                                                        member.Name, instance.GetType().Name), Log.LogType.Error);
                                    return true;
                                }

                                return !string.IsNullOrWhiteSpace(prop.GetValue(instance, null) as String);
                            }
                            catch (Exception ex)
                            {
                                 Log.Write(String.Format(
                                        "ShouldSerializeContractResolver.ShouldSerialize error. Member: {0}, Type: {1}",
                                                        member.Name, instance.GetType().Name), ex);
                                return true;
                            }
                        };
                }
                else if (property.PropertyType == typeof(DateTime))
                {
                    // DateTime members are left out when they equal default(DateTime), 0001-01-01
                    // 00:00:00. A failed lookup or an exception keeps the member.
                    property.ShouldSerialize = instance =>
                        {
                            try
                            {
                                var prop = instance.GetType().GetProperty(member.Name);
                                if (prop == null)
                                {
                                    Log.Write(String.Format(
                                        "ShouldSerializeContractResolver.ShouldSerialize error. Property {0} not found in type {1}",
                                                        member.Name, instance.GetType().Name), Log.LogType.Error);
                                    return true;
                                }

                                return Convert.ToDateTime(prop.GetValue(instance, null)) != default(DateTime);
                            }
                            catch (Exception ex)
                            {
                                 Log.Write(String.Format(
                                        "ShouldSerializeContractResolver.ShouldSerialize error. Member: {0}, Type: {1}",
                                                        member.Name, instance.GetType().Name), ex);
                                return true;
                            }
                        };
                }

                return property;
            }
        }
    }
}
