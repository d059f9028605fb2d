/*
 * Network reader model URA8, driven through the shared DorvatorReaderAPIWrapper instance. Its
 * serial number is fetched lazily from the reader's HTTP info endpoint on port 8080 and cached as
 * Id. Connecting enables GPIO and caches the capabilities, meaning antennas and GPO outputs.
 * GetCapabilities then returns that cached set while the reader is busy reading or writing.
 */
using MelleVia.Dorvator.API;
using MelleVia.Dorvator.Classes;
using MelleVia.Dorvator.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ReaderAPI.UHF.Entity;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using static MelleVia.RfidReader;

namespace MelleVia.Dorvator.Devices
{
	internal class DorvatorURA8 : DorvatorRfidReader, IDorvatorDevice
	{
		private readonly string _readerInfoUrl;

		private string _dorvatorURA8Id = String.Empty;

		private RfidReaderCapabilities rfidReaderCapabilities = null;

		public DorvatorURA8(ReaderUrl url) : base(url.ToString(), DorvatorReaderAPIWrapper.Instance)
		{
			if (url.EndPoint == null || url.EndPoint.Address == null)
				throw new ArgumentNullException(nameof(url));

			// Only the endpoint's address is used; the info port is fixed at 8080 whatever the
			// reader URL says.
			_readerInfoUrl = string.Format(
				"http://{0}:8080/ReaderInfoController/queryReaderInfoRequest",
				url.EndPoint.Address.ToString());
		}

		public override string Model
		{
			get { return "URA8"; }
		}		

		public override string Id
		{
			get
			{
				// An empty result is not cached, so the next read of Id asks the reader again.
				if (string.IsNullOrEmpty(_dorvatorURA8Id))
					_dorvatorURA8Id = GetId();

				return _dorvatorURA8Id;
			}
		}

		protected override void ConnectWithPasswordImpl(string userName, string password)
		{
			// A second connect on a live link does nothing, leaving GPIO and the cached
			// capabilities unchanged.
			if (IsConnected)
				return;

			base.ConnectWithPasswordImpl(userName, password);

			// GPIO setup runs before capabilities are read, and GetCapabilities enumerates
			// _reader.GpioController.
			_reader.SetGPIOAvailable();
			rfidReaderCapabilities = GetCapabilities();
		}

		protected override void DisconnectImpl()
		{
			_reader.TcpDisconnect();
		}

		public override RfidReaderCapabilities GetCapabilities()
		{
			// While the reader is busy, the last cached set is returned, which is null if no
			// earlier build succeeded.
			if (_reader.ReaderState == ReaderState.Reading || _reader.ReaderState == ReaderState.ReadReady || _reader.ReaderState == ReaderState.Writing)
				return rfidReaderCapabilities;

            RfidReaderCapabilities capab = new RfidReaderCapabilities();
            try
            {
                decimal _allPower = _reader.GetPower();
                foreach (AntennaController.Antenna antenna in _reader.Antenna)
                {
                    // Every antenna gets the same power value from a single GetPower call.
                    capab.Antennas.Add(new RfidAntennaInfo(antenna.Id, antenna.Enabled, antenna.Enabled, 0m, _allPower));
                }
                int idCount = 1;
                foreach (GPOEntity xantenna in _reader.GpioController)
                {
                    // GPO ids are positions in enumeration order starting at 1; they are not taken
                    // from the entity names.
                    DorvatorRfidGPOInfo gpo = new DorvatorRfidGPOInfo(_reader, idCount++, xantenna.GpoState);
                    capab.GPO.Add(gpo);
                }
            }
            catch
            {
                throw new Exception("An error was received when accessing the antenna");
            }
            // Only a complete build replaces the cache; on failure the old value stays.
            rfidReaderCapabilities = capab;
            return capab;
        }       

		public bool CheckDeviceConnection
		{
			get { return CheckConnectToReader(); }
		} 
		

        private string GetId()
        {
            string sn = String.Empty;
            Dictionary<string, string> objectBodyQuery = new Dictionary<string, string>()
            {
                { "type", "Reader-queryReaderInfoRequest" }
            };
            using (HttpClient httpClient = new HttpClient())
            {
                string jsonObject = JsonConvert.SerializeObject(objectBodyQuery);
                StringContent content = new StringContent(jsonObject, Encoding.UTF8, "application/json");
                HttpResponseMessage response = httpClient.PostAsync(_readerInfoUrl, content).Result;
                string responseString = response.Content.ReadAsStringAsync().Result;
                JObject serializedData = JObject.Parse(responseString);
                // Throws if the reply lacks deviceInfo or sn, and nothing here catches it, so the
                // error reaches whoever read Id.
                sn = serializedData["deviceInfo"]["sn"].ToString();
            }
            return sn;
        }
    }
}
