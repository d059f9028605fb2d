using System;
using System.Text;

namespace MelleVia
{
  public class RfidWriteCommand
    : RfidCommand
  {
    RfidCommandParamCollection<RfidCommandWriteParam> writeParams = new RfidCommandParamCollection<RfidCommandWriteParam>();
    public RfidCommandParamCollection<RfidCommandWriteParam> WriteParams { get { return this.writeParams; } }

    /// <summary>
    /// Text form: "WRITE params WHERE conditions", with empty parts left out.
    /// </summary>
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder("WRITE");
      if (this.WriteParams.Count > 0)
      {
        sb.Append(" ").Append(string.Join(", ", this.WriteParams));
      }
      if (this.WhereParams.Count > 0)
      {
        sb.Append(" WHERE ").Append(string.Join(", ", this.WhereParams));
      }
      return sb.ToString();
    }

    /// <summary>
    /// Validation is not available for writes, so callers must not call it.
    /// </summary>
    public override void Validate()
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// The command that prepares the tags for this one before it runs, or null when they need none (in no part; written
    /// from the handheld client's reader, which runs it first): no command of the library asks for a preparation.
    /// </summary>
    public RfidWriteCommand GetPrepareWriteCommand()
    {
      return null;
    }
  }
}
