namespace MelleVia.LLRP
{
  public class AccessWrite
  {
    public RfidBankId BankId { get; set; }
    /// <summary>
    /// OffsetInWords and Lock are plain fields, not properties, so code that reflects only over
    /// properties misses them.
    /// </summary>
    public int OffsetInWords;
    public byte[] Data { get; set; }
    public LockPayload Lock;
  }
}
