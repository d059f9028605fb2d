/*
 * Network reader model U300, built on the UR4 transport logic. During construction it asks the
 * reader's HTTP info endpoint on port 8080 for a serial number. Without one the object is not
 * created, and with one that serial becomes Id. Unlike UR4, Reconnect always disconnects before
 * reconnecting.
 */
using MelleVia.Dorvator.API;
using MelleVia.Dorvator.Classes.U300;
using MelleVia.Dorvator.Interfaces;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Newtonsoft;
using Newtonsoft.Json;
using MelleVia.Dorvator.Classes;
using static MelleVia.RfidReader;

namespace MelleVia.Dorvator.Devices
{
    internal class DorvatorU300 : DorvatorUR4, IDorvatorDevice
    {
        //URL Addresses
        private const string URL_READER_INFO = "http://{0}:{1}/ReaderInfoController/queryReaderInfoRequest";

        private readonly string _readerSerialNumber;        

        public DorvatorU300(string url)
            : base(url)
        {
            ReaderUrl urlSettings = RfidReader.ParseUrl(url);
            IPAddress readerIp = urlSettings.EndPoint.Address;
            int readerPort = 8080;

            DeviceInfoRequestU300 deviceInfo = GetReaderInfo(readerIp, readerPort);

            // GetReaderInfo returns null when the request or the JSON parsing failed, and it has
            // already logged that error.
            if (deviceInfo == null || string.IsNullOrEmpty(deviceInfo.DeviceInfoU300.Sn))
            {
                throw new Exception("Ошибка получения серийного номера");
            }

            _readerSerialNumber = deviceInfo.DeviceInfoU300.Sn;
        }

        private static DeviceInfoRequestU300 GetReaderInfo(IPAddress readerIp, int readerPort)
        {
            try
            {
                string apiUrl = string.Format(URL_READER_INFO, readerIp, readerPort);
                using (var httpClient = new HttpClient())
                {
                    var content = new FormUrlEncodedContent(new KeyValuePair<string, string>[] {});
                    // Blocks on .Result, and the request body is an empty form.
                    var response = httpClient.PostAsync(apiUrl, content).Result;
                    string responseString = response.Content.ReadAsStringAsync().Result;
                    var deserializedData = JsonConvert.DeserializeObject<DeviceInfoRequestU300>(responseString);
                    return deserializedData;
                }
            }
            catch (System.Exception ex)
            {
                Log.Write(ex);
                return null;
            }
        }

        public override string Model
        {
            get { return "U300"; }
        }

        public override string Id { get { return _readerSerialNumber; } }

        public override bool Reconnect()
        {
            // There is no IsConnected shortcut here, so even a live link is dropped and reopened.
            DisconnectImpl();

            bool result = false;
            if (ComPort != 0)
            {
                // result takes the reconnect outcome and _lostConnection takes its opposite. For
                // example, a COM reconnect returning true gives result true and _lostConnection
                // false.
                result = !(_lostConnection = !_reader.ComReconnect(ComPort));
            }
            else
            {
                result = !(_lostConnection = !_reader.TcpReconnect(RfidReader.ParseUrl(Url)));
            }

            if (!result)
                return false;

            // Reached only once the link is back; a failed reconnect returns false without leaving
            // inventory.
            LeaveInventory();

            return true;
        }

    }
}
