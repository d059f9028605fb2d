/*
 * Holds one partner record, read from and written to XML by MDLPPartnerInfoCollection.
 */
namespace Alnotor.Warehouse.EDO
{
    #region MDLPPartnerInfo
    public class MDLPPartnerInfo
    {
        public string Adress { get; set; }
        public string Id { get; set; }
        public string INN { get; set; }
        public bool IsUser { get; set; }
        public string Name { get; set; }
    }
    #endregion
}
