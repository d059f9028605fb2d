/*
 * Describes a READ command: the fields to read plus WHERE conditions. Validate checks those
 * conditions together with the conditions implied by the fields read, and DecodeResult fills a tag
 * from bank data.
 */
using System.Collections.Generic;
using System.Text;

namespace MelleVia
{
  /// <summary>
  /// Reading tags that match given conditions
  /// </summary>
  public class RfidReadCommand
    : RfidCommand
  {
    RfidCommandParamCollection<RfidCommandReadParam> readParams = new RfidCommandParamCollection<RfidCommandReadParam>();
    public RfidCommandParamCollection<RfidCommandReadParam> ReadParams { get { return this.readParams; } }

    /// <summary>The inventory session the readers read with (the handheld readers' Session; in no part, written from them).</summary>
    public InventorySession Session { get; set; }

    public override void Validate()
    {
      // One dictionary is shared by every check, so conditions recorded earlier are visible to
      // later ones; e.g. reading both Epc and Uii brings in pc.toggle false and true.
      Dictionary<RfidField, KeyValuePair<RfidCommandParam, RfidCommandWhereParam>> ParamValues
          = new Dictionary<RfidField, KeyValuePair<RfidCommandParam, RfidCommandWhereParam>>();
      foreach (RfidCommandWhereParam where in this.WhereParams)
      {
        Validate_CheckContradictingWhereConditions(ParamValues, where, where);
      }
      foreach (RfidCommandReadParam readParam in this.ReadParams)
      {
        KnownRfidField kf = readParam.Field as KnownRfidField;
        if (kf==null)
        {
          continue;
        }
        foreach (RfidCommandWhereParam where in kf.Where)
        {
          Validate_CheckContradictingWhereConditions(ParamValues, readParam, where);
        }
      }
    }

    public void DecodeResult(RfidBankData data, RfidTag intoTag)
    {
      foreach(RfidCommandReadParam readParam in this.ReadParams)
      {
        // Each field decodes in list order first; the tag's own Decode runs last on the same data.
        readParam.Field.DecodeInto(data, intoTag);
      }
      intoTag.Decode(data);
    }

    public override string ToString()
    {
      StringBuilder sb = new StringBuilder("READ");
      if (this.ReadParams.Count > 0)
      {
        // Example output: READ a, b WHERE c, with each part taken from its parameter's ToString.
        sb.Append(" ").Append(string.Join(", ", this.ReadParams));
      }
      if (this.WhereParams.Count > 0)
      {
        sb.Append(" WHERE ").Append(string.Join(", ", this.WhereParams));
      }
      return sb.ToString();
    }
  }
}
