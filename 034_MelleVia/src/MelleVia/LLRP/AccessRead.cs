/*
 * Names a memory bank and word range for one read.
 */
namespace MelleVia.LLRP
{
  public class AccessRead
  {
    public RfidBankId BankId { get; set; }
    public int OffsetInWords;
    public int LengthInWords;
  }
}
