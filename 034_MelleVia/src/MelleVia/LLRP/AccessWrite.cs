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
    // 055's server reader's names of the offset and the data, and the id of the tag the write is for (the builder sets
    // none: its prefilters choose the tags).
    public int WordStart { get { return OffsetInWords; } }
    public byte[] OriginalData { get { return Data; } }
    public string TagId;
  }
}
