/*
 * Holds one company's identity codes, name variants, contact details, address variants and role
 * flags as settable properties, with no logic or validation of its own.
 */
namespace MelleVia.KIZ.IO
{
    public class CompanyInfoFromGISM
    {
        public string Code { get; set; }

        public string Name { get; set; }

        public string ShortName { get; set; }

        public string EntityType { get; set; }

        public string Inn { get; set; }

        public string Kpp { get; set; }

        public string Ogrn { get; set; }

        public string Gcp { get; set; }

        public string Gln { get; set; }

        /// <summary>
        /// Address sits beside FactAddress, UrAddress and PostAddress, and nothing here keeps them
        /// in step or says which one is filled.
        /// </summary>
        public string Address { get; set; }

        public string Tel { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// The five role flags are independent booleans, so any combination, including none, can be
        /// set.
        /// </summary>
        public bool IsEmitent { get; set; }

        public bool IsProduser { get; set; }

        public bool IsImporter { get; set; }

        public bool IsWholesaler { get; set; }

        public bool IsRetail { get; set; }

        public string EmitentClaimMsg { get; set; }

        public string FactAddress { get; set; }

        public string UrAddress { get; set; }

        public string PostAddress { get; set; }

        public bool IsNewRegister { get; set; }
    }
}
