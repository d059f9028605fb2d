/*
 * Holds license text together with the application name and HASP code it is bound to, and reads
 * values from the license text as XML on demand. The XML is parsed on the first
 * GetLicenseDataValue call and kept, while EndDate and MaxExchanges parse their element once and
 * cache the result. The Use* flags report which of these limits are present, and GetOption reads
 * terminal options from the dictionary that the internal TerminalOptions property exposes.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

namespace Alnotor.Licensing
{
    class LicensingInfo
    {

        string licenseData;
		XmlDocument licDoc = null;

        string application;
        string haspCode = "";

		/// <summary>
		/// Инициализация класса лицензии с заданной информацией
		/// </summary>
		/// <param name="licenseData">Строка, в которой содержится информация лицензии</param>
		/// <param name="application">Имя приложения, для которого используется лицензия</param>
		/// <param name="haspCode">Код привязки лицензии к ключу HASP</param>
		public LicensingInfo(string licenseData, string application, string haspCode)
        {
            this.licenseData = licenseData;
            this.application = application;
            this.haspCode = haspCode;
        }

		private Dictionary<string, string> terminalOptions = new Dictionary<string, string>();

		public string LicenseData
        {
            get { return licenseData; }
        }

        /// <summary>
        /// Returns the inner text of the first element named keyName at any depth under the root,
        /// or null when there is none or the license text is empty; keyName goes straight into the
        /// XPath expression. Malformed XML raises LicensingException.
        /// </summary>
        public string GetLicenseDataValue(string keyName)
        {
			if (string.IsNullOrEmpty(LicenseData)) return null;

			if (licDoc == null)
             {
                 licDoc = new XmlDocument();

                 try
                 {
                     licDoc.LoadXml(LicenseData);
                 }
                 catch (Exception e)
                 {
                     throw new LicensingException("Неверный файл лицензии.", e);
                 }
             }

			XmlNode node = licDoc.DocumentElement.SelectSingleNode("descendant::" + keyName);
			if (node != null)
			{
				return node.InnerText;
			}

			return null;
        }

        public string Application
        {
            get { return application; }
        }

        public string HaspCode
        {
            get { return haspCode; }
        }

		DateTime? endDate = null;
		int? maxExchanges = null;

		/// <summary>
		/// Expects day.month.four-digit-year with dots. Only a successful parse is cached; a
		/// missing or bad value leaves null, so each call parses again.
		/// </summary>
		public DateTime? EndDate
        {
            get
            {
                if (endDate != null) {
					return endDate;
				}

                try
                {
					endDate = DateTime.ParseExact(GetLicenseDataValue("EndDate"), "dd.MM.yyyy", CultureInfo.InvariantCulture);
                }
                catch
                {
                    endDate = null;
                }

                return endDate;
            }
        }

		public int? MaxExchanges
        {
            get
            {
                if (maxExchanges != null) {
                    return maxExchanges;
                }

                try
                {
                    // A missing element gives null to int.Parse, which throws; the catch leaves
                    // MaxExchanges null, which UseMaxExchanges then reports as false.
                    maxExchanges = int.Parse(GetLicenseDataValue("MaxExchanges"));
                } catch {}

                return maxExchanges;
            }
        }

		public bool UseEndDate
        {
            get { return EndDate != null; }
        }

        public bool UseMaxExchanges
        {
            get { return MaxExchanges != null; }
        }

        public bool UseApplicationName
        {
            get { return application != null && application != string.Empty; }
        }

        public bool UseHasp
        {
            get { return haspCode != null && haspCode != string.Empty; }
        }
		
		internal Dictionary<string, string> TerminalOptions
		{
			get { return terminalOptions; }
		}

		public string GetOption(string name)
		{
			// Lower-cases the name, so lookups match only keys stored in lower case; a missing
			// option gives an empty string, not null.
			name = name.ToLower();
			if (terminalOptions.ContainsKey(name))
				return terminalOptions[name];
			else
				return "";
		}

		public override string ToString()
        {
            string result = "License code: " + licenseData + "\r\n";
            if (UseApplicationName)
            {
                result += "Application: " + application + "\r\n";
            }
            if (UseHasp)
            {
                result += "Hasp code: " + haspCode + "\r\n";
            }

            return result;
        }
    }
}
