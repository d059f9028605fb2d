/*
 * Builds, once per process, a registry of named RFID fields, each mapping a dotted path to a
 * memory bank, bit offset, length and optional encoder and decoder. A fixed set of fields is
 * declared as static fields, some with hand-written codec delegates. The static constructor then
 * walks the bank and payload types by reflection, turning every readable property marked with
 * RfidFieldAttribute into a child field. Last, it registers the fields behind this class's public
 * static properties. All exposes the resulting list read-only, and Get finds a field by path
 * regardless of case.
 */
using System;
using System.Reflection;

using MelleVia.ANSI;
using MelleVia.GS1;
using MelleVia.ISO;

namespace MelleVia
{
  public static class KnownRfidFields
  {
    private static KnownRfidField tagid = new KnownRfidField("tagid", RfidBankId.EPC, RfidTag.EPCUII_BANK.EpcUiiOffset);
    public static KnownRfidField TagId
    {
      get {
        return tagid;
      }
    }

    private static KnownRfidField reserved = new KnownRfidField("reserved", RfidBankId.RESERVED, 0);
    public  static KnownRfidField RESERVED
    {
      get {
        return reserved;
      }
    }

    /// <summary>
    /// Covers the EPC bank from offset 0 and is the parent of the fields collected from the EPC
    /// bank type with an empty root, so those get paths with no prefix.
    /// </summary>
    private static KnownRfidField epcbank = new KnownRfidField("MB01", RfidBankId.EPC, 0);
    public  static KnownRfidField EpcBank
    {
      get {
        return epcbank;
      }
    }

    private static KnownRfidField tid = new KnownRfidField(null, "TID", RfidBankId.TID, 0);
    public  static KnownRfidField TID
    {
      get {
        return tid;
      }
    }

    private static KnownRfidField user = new KnownRfidField("USER", RfidBankId.USER, 0);
    public  static KnownRfidField USER
    {
      get {
        return user;
      }
    }

    /// <summary>
    /// Static initializers run in textual order, so this delegate and the decoder below must stay
    /// above epc and uii; declared later, both fields would be built with null handlers.
    /// </summary>
    private static RfidFieldCustomEncodeHandler uiiEncodeDelegate =
        delegate(BitStream stream, object obj)
        {
          stream.Write(new RfidTag.EPCUII_BANK((ObjectIdentity) obj).Encode());
        };

    private static RfidFieldCustomDecodeHandler uiiDecodeDelegate =
        delegate(BitStream stream)
        {
          return Uii.Decode(stream);
        };

    /// <summary>
    /// Epc and Uii read the same memory with the same codec and differ only by their implied
    /// condition on pc.toggle, false here and true for Uii; a length of -1 is passed instead of a
    /// fixed size.
    /// </summary>
    private static KnownRfidField epc = new KnownRfidField(null,
        "epc", RfidBankId.EPC, RfidTag.EPCUII_BANK.EpcUiiOffset, -1,
        uiiEncodeDelegate,
        uiiDecodeDelegate,

        new RfidCommandWhereParam("pc.toggle", false));
    public static KnownRfidField Epc
    {
      get {
        return epc;
      }
    }

    private static KnownRfidField uii = new KnownRfidField(null,
        "uii", RfidBankId.EPC, RfidTag.EPCUII_BANK.EpcUiiOffset, -1,
        uiiEncodeDelegate,
        uiiDecodeDelegate,

        new RfidCommandWhereParam("pc.toggle", true));
    public static KnownRfidField Uii
    {
      get {
        return uii;
      }
    }

    private static RfidFieldCustomEncodeHandler chipEncodeDelegate =
        delegate(BitStream stream, object obj)
        {
          // Always emits 32 bits to match the chip field's length: all zeros for null, otherwise a
          // fixed 8-bit value 226, then the 12-bit MDID and the 12-bit TMN.
          if (obj == null)
          {
            stream.Write(0, 32);
          }
          else
          {
            RfidChipModel chip = (RfidChipModel)obj;
            stream.Write(226, 8);
            stream.Write(chip.MDID, 12);
            stream.Write(chip.TMN, 12);
          }
        };

    private static RfidFieldCustomDecodeHandler chipDecodeDelegate =
        delegate(BitStream stream)
        {
          return RfidTag.TID_BANK.Decode(stream.ReadToEnd()).ChipModel;
        };

    private static KnownRfidField chip = new KnownRfidField(null,
        "chipModel", RfidBankId.TID, 0, 32,
        chipEncodeDelegate,
        chipDecodeDelegate
        );
    public  static KnownRfidField Chip 
    {
      get
      {
        return chip;
      }
    }

    private static KnownRfidField rssi = new KnownRfidField("rssi", RfidBankId.VIRTUAL, 0, 0);
    public  static KnownRfidField RSSI
    {
      get {
        return rssi;
      }
    }

    private static SpecialRfidFields.UiiTypeRfidField uiiType = new SpecialRfidFields.UiiTypeRfidField();
    public  static KnownRfidField UiiType
    {
      get {
        return uiiType;
      }
    }

    private static SpecialRfidFields.EpcSchemeRfidField epcScheme = new SpecialRfidFields.EpcSchemeRfidField();
    public  static KnownRfidField EpcScheme
    {
      get {
        return epcScheme;
      }
    }

    static System.Collections.ObjectModel.ReadOnlyCollection<KnownRfidField> all;
    /// <summary>
    /// Maps lower-cased paths to fields; CollectFields adds every collected path, while
    /// RegisterKnownField adds a path only if it is still free.
    /// </summary>
    static System.Collections.Generic.Dictionary<string, KnownRfidField> all_lookup = new System.Collections.Generic.Dictionary<string, KnownRfidField>();
    /// <summary>
    /// Types already walked by CollectFields, so each type is expanded only once, under the root of
    /// its first visit, and recursive property types do not loop.
    /// </summary>
    static System.Collections.Generic.Dictionary<Type, bool> collectedTypes = new System.Collections.Generic.Dictionary<Type, bool>();
    static System.Collections.Generic.Dictionary<string, bool> collectedNames = new System.Collections.Generic.Dictionary<string, bool>();

    static KnownRfidFields()
    {
      // root label elements are execluded
      System.Collections.Generic.List<KnownRfidField> all_list = new System.Collections.Generic.List<KnownRfidField>();
      // Example: an attributed property P on the EPC bank type gets the path P, while one on the
      // TID bank type gets tid.P and the lookup key tid.p.
      CollectFields(epcbank, "", typeof(RfidTag.EPCUII_BANK), all_list);
      CollectFields(tid, "tid", typeof(RfidTag.TID_BANK), all_list);
      CollectFields(user, "user", typeof(RfidTag.USER_BANK), all_list);
      CollectFields(reserved, "reserved", typeof(RfidTag.RESERVED_BANK), all_list);
      // payload must be LAST! it crosses memory banks!
      CollectFields(epc, "epc", typeof(Epc), all_list);
      // Any of these types already reached through an earlier walk returns at once, keeping the
      // paths given there.
      CollectFields(epc, "epc", typeof(Epc.Sgtin), all_list);
      CollectFields(epc, "epc", typeof(Epc.Sscc), all_list);
      CollectFields(uii, "uii", typeof(Uii), all_list);
      CollectFields(uii, "uii", typeof(LibraryUii), all_list);
      CollectFields(uii, "uii", typeof(AnsiUii), all_list);

      // register all fields from this class
      PropertyInfo[] properties = typeof(KnownRfidFields).GetProperties(BindingFlags.Public | BindingFlags.Static);
      foreach (var property in properties)
      {
        if (property.Name == "All")
        {
          continue;
        }
        KnownRfidField field = property.GetValue(null, null) as KnownRfidField;
        if (field == null)
        {
          continue;
        }
        field.LateBindWheres();
        RegisterKnownField(all_list, field);
      }

      // make it all available for other code, no one should modify it!
      all = new System.Collections.ObjectModel.ReadOnlyCollection<KnownRfidField>(all_list);
    }

    private static void RegisterKnownField(System.Collections.Generic.List<KnownRfidField> all_list, KnownRfidField field)
    {
      all_list.Add(field);
      // Keys are lower-cased, which makes Get case-insensitive; a duplicate path still goes into
      // the list but leaves the first lookup entry in place.
      string key = field.FieldPath.ToLower();
      if (!all_lookup.ContainsKey(key))
      {
        all_lookup.Add(key, field);
      }
    }

    public  static System.Collections.Generic.ICollection<KnownRfidField> All
    {
      get { return all; }
    }

    static void CollectFields(KnownRfidField parent, string root, Type type, System.Collections.Generic.List<KnownRfidField> list)
    {
      if (collectedTypes.ContainsKey(type))
      {
        return;
      }
      collectedTypes.Add(type, true);
      // add all child fields
      foreach (PropertyInfo pi in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic ))
      {
        // GetGetMethod() without arguments returns only a public getter, so non-public properties
        // pulled in by NonPublic are dropped here as well.
        if (!pi.CanRead || pi.GetGetMethod() == null)
        {
          // it is not intended to be input parameter, we can not decode it
          // ignore this parameter
          continue;
        }
        RfidFieldAttribute attr = Attribute.GetCustomAttribute(pi, typeof(RfidFieldAttribute)) as RfidFieldAttribute;
        if (attr == null)
        {
          // that property is adressed as not an RFID field
          continue;
        }
        // TrimStart removes the leading dot that an empty root would leave, e.g. an empty root
        // plus P gives P.
        string curRoot = (root+'.'+pi.Name).TrimStart('.');
        string key = curRoot.ToLower();
        // Skipping known paths keeps the unguarded Add calls below from throwing on a duplicate
        // key.
        if (collectedNames.ContainsKey(key))
        {
          // already collected
          continue;
        }
        RfidFieldCustomEncodeHandler encoder = null;
        // A static method on the declaring type named after the property with an _Encode suffix,
        // public or not, becomes the encoder, called through reflection; without one the encoder
        // stays null.
        MethodInfo encoder_mi = type.GetMethod(pi.Name+ "_Encode", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        if (encoder_mi != null)
        {
          encoder = delegate(BitStream stream, object value) {
            encoder_mi.Invoke(null, new object[]{stream, value});
          };
        }
        RfidFieldCustomDecodeHandler decoder = null;
        MethodInfo decoder_mi = type.GetMethod(pi.Name+ "_Decode", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        if (decoder_mi != null)
        {
          decoder = delegate(BitStream stream) {
            return decoder_mi.Invoke(null, new object[]{stream});
          };
        }
        KnownRfidField kf = new KnownRfidField(parent, curRoot, attr.BankId, attr.Offset, attr.Length, encoder, decoder);
        list.Add(kf);
        all_lookup.Add(key, kf);
        collectedNames.Add(key, true);
        // Recurses into the property's type with the new field as parent, so nested attributed
        // properties get paths like tid.P.Q.
        CollectFields(kf, curRoot, pi.PropertyType, list);
      }
    }

    /// <summary>
    /// Returns null for a null or unknown path; matching ignores case.
    /// </summary>
    public static KnownRfidField Get(string path)
    {
      if (path == null)
      {
        return null;
      }
      KnownRfidField kf;
      if (all_lookup.TryGetValue(path.ToLower(), out kf))
      {
        return kf;
      }
      return null;
    }
  }
}
