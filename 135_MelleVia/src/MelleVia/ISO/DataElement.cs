/*
 * Pairs a relative OID with a string value, plus error, lock and raw-byte state.
 */
using System;
using System.Text;
using Dicts = MelleVia.ISO.OidDictionaries;

namespace MelleVia.ISO {
  public class DataElement : IBinaryEncodable {

    bool _shouldBeLocked = false;
    public DataElement(RelativeOid relativeOid, string value) {
      RelativeOid = relativeOid;
      Value = value;
    }

    public RelativeOid RelativeOid { get; private set; }
    public string ErrorString { get; set; }

    public bool IsValid {
      // An element counts as valid whenever ErrorString is null or empty.
      get { return String.IsNullOrEmpty(this.ErrorString); }
    }

    public string Value { get; set; }

    public bool Lock {
      // Setting false cannot unlock an element whose RelativeOid is itself locked.
      get { return _shouldBeLocked || RelativeOid.Lock; }
      set { _shouldBeLocked = value; }
    }

    internal byte[] NativeBytes { get; set; }
    internal string NativeHex {
      get {
        // Yields an empty string when no native bytes are set.
        if (NativeBytes != null)
          return HexString.GetString(NativeBytes);
        else
          return string.Empty;
      }
    }

    public override string ToString() {
      // For example "Name = «abc»", or "Name = (null)" when Value is null.
      return RelativeOid.DisplayName + " = " + (Value == null ? "(null)" : "«" + Value + "»");
    }

    public byte[] Encode() {
      throw new NotImplementedException();
    }
  }

}
