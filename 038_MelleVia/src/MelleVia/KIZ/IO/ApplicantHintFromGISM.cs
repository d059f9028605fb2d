/*
 * Holds a short applicant hint in lowercase settable fields and exposes them under the
 * IApplicantFromGISM names, so ApplicantsFactory.Create maps it like a full record.
 */
namespace MelleVia.KIZ.IO
{
    public class ApplicantHintFromGISM : IApplicantFromGISM
    {
        public string title { get; set; }
        public string name { get; set; }
        public string key { get; set; }
        public string inn { get; set; }
        public string kpp { get; set; }
        public string gln { get; set; }
        public string gcp { get; set; }
        public string address { get; set; }
        /// <summary>
        /// The registration number comes from key.
        /// </summary>
        public string DocRegNumber => key;
        public string Name =>  name;
        public string INN => inn;
        public string KPP => kpp;
        public string GLN => gln;
        public string Address => address;
    }
}
