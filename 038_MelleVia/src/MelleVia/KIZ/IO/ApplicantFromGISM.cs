/*
 * Represents one full applicant record read from GISM JSON via Newtonsoft.Json. It is the only
 * record shape whose id, role flags and lock state ApplicantsFactory.Create copies onto the
 * organization.
 */
using Newtonsoft.Json;
using System;

namespace MelleVia.KIZ.IO
{
    public class ApplicantFromGISM : IApplicantFromGISM
    {

        public int id { get; set; }
        public string DocRegNumber { get; set; }
        public string Name { get; set; }
        public string INN { get; set; }
        public string KPP { get; set; }
        public string GLN { get; set; }
        public string Address { get; set; }
        public bool IsEmitent { get; set; }
        public bool IsProducer { get; set; }
        public bool IsImporter { get; set; }
        public bool IsWholesaler { get; set; }
        public bool IsRetail { get; set; }
        public bool IsLocked { get; set; }
        /// <summary>
        /// LockedDate is nullable, so an applicant with no lock date can stay null; parsing goes
        /// through the named converter.
        /// </summary>
        [JsonConverter(typeof(JsonConverters.SimpleDateTimeConvertor))]
        public DateTime? LockedDate { get; set; }
    }
}
