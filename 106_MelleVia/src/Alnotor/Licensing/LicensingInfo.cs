using System;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

namespace Alnotor.Licensing
{
    /// <summary>
    /// Èíôîðìàöèÿ î ëèöåíçèè
    /// </summary>
    internal class LicensingInfo
    {
        private XmlDocument licDoc;

        /// <summary>
        /// Ñîçäàåò îáúåêò.
        /// </summary>
        /// <param name="licenseData">Èíôîðìàöèÿ î ëèöåíçèè.</param>
        /// <param name="application">Ïðèëîæåíèå, äëÿ êîòîðîãî àêòèâèðóåò ñÿ ëèöåíçèÿ.</param>
        /// <param name="haspCode">Êîä HASP-ëèöåíçèè.</param>
        public LicensingInfo(string licenseData, string application, string haspCode)
        {
            this.licenseData = licenseData;
            this.application = application;
            this.haspCode = haspCode;
        }

        private string licenseData;

        /// <summary>
        /// Èíôîðìàöèÿ î ëèöåíçèè.
        /// </summary>
        public string LicenseData
        {
            get { return this.licenseData; }
        }

        /// <summary>
        /// Ïîëó÷àåò çíà÷åíèå ïàðàìåòðà èíôîðìàöèè î ëèöåíçèè.
        /// </summary>
        /// <param name="keyName">Èìÿ ïàðàìåòðà.</param>
        /// <returns>Çíà÷åíèå ïàðàìåòðà.</returns>
        /// <exception cref="LicensingException">Íåâåðíûé ôîðìàò ëèöåíçèè</exception>
        public string GetLicenseDataValue(string keyName)
        {
            // With no licence data every lookup yields null, so EndDate and MaxExchanges read as
            // unset and their Use flags are false.
            if (string.IsNullOrEmpty(LicenseData))
                return null;

            // The document is parsed once on first lookup and reused by every later call.
            if (licDoc == null)
            {
                licDoc = new XmlDocument();
                // Stops external entities and DTDs named in the licence text from being fetched
                // while loading.
                licDoc.XmlResolver = null;
                try
                {
                    licDoc.LoadXml(LicenseData);
                }
                catch(Exception exc)
                {
                    // Clearing the half-built document makes the next call parse again and throw
                    // again, instead of querying an empty document.
                    licDoc = null;
                    throw new LicensingException("Íåâåðíûé ôàéë ëèöåíçèè.", exc);
                }
            }

            // keyName is spliced into an XPath expression, so it must be a valid element name. The
            // first matching element at any depth under the root wins, not only direct children.
            XmlNode node = licDoc.DocumentElement.SelectSingleNode("descendant::" + keyName);
            if (node != null)
                return node.InnerText;
            else
                return null;
        }

        private string application;

        /// <summary>
        /// Ïðèëîæåíèå, äëÿ êîòîðîãî àêòèâèðóåò ñÿ ëèöåíçèÿ.
        /// </summary>
        public string Application
        {
            get { return this.application; }
        }

        /// <summary>
        /// The constructor always overwrites this, so a null haspCode argument stays null; UseHasp
        /// treats null and empty alike.
        /// </summary>
        private string haspCode = "";

        /// <summary>
        /// Êîä HASP-ëèöåíçèè.
        /// </summary>
        public string HaspCode
        {
            get { return this.haspCode; }
        }

        private DateTime? endDate;

        /// <summary>
        /// Äàòà îêîí÷àíèÿ äåéñòâèÿ ëèöåíçèè.
        /// </summary>
        public DateTime? EndDate
        {
            get
            {
                // Only a successful parse is cached. A missing value is looked up again on each
                // read, and a bad one throws on each read.
                if (endDate != null)
                    return endDate;

                string value = GetLicenseDataValue("EndDate");
                if (string.IsNullOrEmpty(value))
                    return null;

                DateTime parsed;
                // Only day.month.year with two-digit day and month is accepted, for example
                // 05.03.2030, whatever the machine culture. 5.3.2030 or any time part throws.
                if (!DateTime.TryParseExact(value, "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed))
                    throw new LicensingException("Íåâåðíûé ôàéë ëèöåíçèè.");

                endDate = parsed;
                return endDate;
            }
        }

        private int? maxExchanges;

        /// <summary>
        /// Ìàêñèìàëüíîå ÷èñëî ðàáîò ñî ñêëàäîì.
        /// </summary>
        public int? MaxExchanges
        {
            get
            {
                if (maxExchanges != null)
                    return maxExchanges;

                string value = GetLicenseDataValue("MaxExchanges");
                if (string.IsNullOrEmpty(value))
                    return null;

                int parsed;
                // Uses the current culture and allows signs and surrounding spaces, so a negative
                // value is accepted as it stands.
                if (!int.TryParse(value, out parsed))
                    throw new LicensingException("Íåâåðíûé ôàéë ëèöåíçèè.");

                maxExchanges = parsed;
                return maxExchanges;
            }
        }

        /// <summary>
        /// Ñëåäóåò ëè îãðàíè÷èòü äåéñòâèå ëèöåíçèè äàòîé.
        /// </summary>
        public bool UseEndDate
        {
            get { return EndDate != null; }
        }

        /// <summary>
        /// Ñëåäóåò ëè îãðàíè÷èòü êîëè÷åñòâî ðàáîò ñî ñêëàäîì.
        /// </summary>
        public bool UseMaxExchanges
        {
            get { return MaxExchanges != null; }
        }

        /// <summary>
        /// Ñëåäóåò ëè îãðàíè÷èòü ëèöåíçèþ èìåíåì ïðèëîæåíèÿ.
        /// </summary>
        public bool UseApplicationName
        {
            get { return application != null && application != string.Empty; }
        }

        /// <summary>
        /// Ñëåäóåò ëè îãðàíè÷èòü ëèöåíçèþ HASP-ñåðòèôèêàòîì.
        /// </summary>
        public bool UseHasp
        {
            get { return haspCode != null && haspCode != string.Empty; }
        }

        private Dictionary<string, string> terminalOptions = new Dictionary<string, string>();

        /// <summary>
        /// Filled by the caller. Keys should be lowercase, because GetOption lowercases the name
        /// before lookup.
        /// </summary>
        internal Dictionary<string, string> TerminalOptions
        {
            get { return terminalOptions; }
        }

        /// <summary>
        /// Ïîëó÷èòü îïöèþ òåðìèíàëà.
        /// </summary>
        /// <param name="name">Íàçâàíèå îïöèè.</param>
        /// <returns>Çíà÷åíèå îïöèè.</returns>
        public string GetOption(string name)
        {
            // Lowercasing uses the current culture, so keys must be stored the same way to match.
            name = name.ToLower();

            if (terminalOptions.ContainsKey(name))
                return terminalOptions[name];

            // An unknown option gives an empty string, never null, so callers cannot tell an
            // absent option from one set to empty.
            return "";
        }

        /// <summary>
        /// Âîçâðàùàåò ñòðîêîâîå ïðåäñòàâëåíèå îáúåêòà.
        /// </summary>
        /// <returns>Ñòðîêîâîå ïðåäñòàâëåíèå îáúåêòà.</returns>
        public override string ToString()
        {
            // Always prints the raw licence text, even when it is null or empty.
            string result = "License code: " + LicenseData + "\r\n";
            if (this.UseApplicationName)
                result += "Application: " + this.application + "\r\n";
            if (this.UseHasp)
                result += "Hasp code: " + this.haspCode + "\r\n";
            return result;
        }
    }
}
