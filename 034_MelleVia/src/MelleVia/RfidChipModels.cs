using System;
using System.Collections.Generic;

namespace MelleVia
{
  /// <summary>
  /// Contains all RFID-tags known to system.
  /// </summary>
  public static class RfidChipModels
  {
    /// <summary>
    /// Keyed by MDID OR-ed with TMN, not by display name. Keep this field above the chip fields:
    /// static initializers run in textual order, so the dictionary must exist before any later
    /// initializer runs.
    /// </summary>
    static System.Collections.Generic.Dictionary<uint, RfidChipModel> lookup = new Dictionary<uint, RfidChipModel>();

    /// <summary>
    /// Every chip passed to OptionalAdd, including those whose key was already taken. Must also
    /// stay above the chip fields.
    /// </summary>
    static List<RfidChipModel> all = new List<RfidChipModel>();

    /// <summary>
    /// Gets the chip model by display name.
    /// </summary>
    /// <param name="displayName">Name of the RFID-tag to be searched.</param>
    public static RfidChipModel Get(string displayName)
    {
      // Linear scan over every registered chip, because the registry is keyed by identifiers
      // rather than names.
      foreach (var chip in all)
      {
        // Matching ignores case and uses the invariant culture, so "monza 4d" finds "Monza 4D" on
        // any machine locale.
        if (String.Compare(chip.DisplayName, displayName, StringComparison.InvariantCultureIgnoreCase) == 0)
          return chip;
      }

      // No registered chip carries this name, so callers must handle null.
      return null;
    }

    /// <summary>
    /// Finds a chip by maker and model identifiers. The key is built the same way as in
    /// OptionalAdd, so both must change together.
    /// </summary>
    public static RfidChipModel Get(uint mdid, uint tmn)
    {
      RfidChipModel model;
      // The key is a bitwise OR, not a shift. For example, mdid 0x300 with tmn 0x05 gives 0x305.
      // Different pairs whose set bits overlap can produce the same key.
      if (lookup.TryGetValue(mdid | tmn, out model))
        return model;

      // Unknown identifier pair, so this returns null rather than throwing.
      return null;
    }

    /// <summary>
    /// Registers a chip for identifier lookup unless its key is already taken. The first chip
    /// registered under a key stays there, and later ones with the same key are still found by name.
    /// </summary>
    internal static void OptionalAdd(RfidChipModel chip)
    {
      // Must match the key built in Get(mdid, tmn), or chips added here will never be found there.
      var key = (uint)((uint)chip.MDID | chip.TMN);
      lock (typeof(RfidChipModel))
      {
        // Dictionary.Add throws on a duplicate key, so this check turns a repeat registration into
        // a no-op.
        if (!lookup.ContainsKey(key))
        {
          lookup.Add(key, chip);
        }
        if (!all.Exists(c => ReferenceEquals(c, chip)))
          all.Add(chip);
      }
    }
    #region Common Tags
    static RfidChipModel default96bit = new RfidChipModel("Default 96 bit EPC/UII", 0x20, 128, 64, 0);
    /// <summary>
    /// Gets the default chip with standard 96bit EPC/UII length.
    /// </summary>
    public static RfidChipModel Default96bit
    {
      get
      {
        return RfidChipModels.default96bit;
      }
    }

    static RfidChipModel default224bit = new RfidChipModel("Default 224 bit EPC/UII", 0x20, 256, 64, 0);
    /// <summary>
    /// Gets the default chip with standard 224bit EPC/UII length.
    /// </summary>
    public static RfidChipModel Default224bit
    {
      get
      {
        return RfidChipModels.default224bit;
      }
    }
    #endregion

    #region Impinj Tags

    static RfidChipModel monza3 = new RfidChipModel(RfidChipManufacturers.Impinj, 147, true, "Monza 3", 0x20, 128, 32, 0);

    /// <summary>
    /// Gets the Impinj Monza 3 RFID-tag.
    /// </summary>
    /// <value>
    /// The Impinj Monza 3.
    /// </value>
    public static RfidChipModel Monza3
    {
      get
      {
        return RfidChipModels.monza3;
      }
    }

    static RfidChipModel _monza4d = new Monza4Chip(0x100, "Monza 4D", 0x40, 160, 96, 32);
    /// <summary>
    /// Gets the Impinj Monza 4D RFID-tag.
    /// </summary>
    /// <value>
    /// The Impinj Monza 4D.
    /// </value>
    public static RfidChipModel Monza4D
    {
      get
      {
        return RfidChipModels._monza4d;
      }
    }

    static RfidChipModel monza4e = new Monza4Chip(0x10C, "Monza 4E", 0x40, 528, 96, 128);
    /// <summary>
    /// Gets the Impinj Monza 4E RFID-tag.
    /// </summary>
    /// <value>
    /// The Impinj Monza 4E.
    /// </value>
    public static RfidChipModel Monza4E
    {
      get
      {
        return RfidChipModels.monza4e;
      }
    }

    static RfidChipModel monza4qt = new Monza4Chip(0x105, "Monza 4QT", 0x40, 160, 96, 512);
    /// <summary>
    /// Gets the Impinj Monza 4QT RFID-tag.
    /// </summary>
    /// <value>
    /// The Impinj Monza 4QT.
    /// </value>
    public static RfidChipModel Monza4QT
    {
      get
      {
        return RfidChipModels.monza4qt;
      }
    }

    static RfidChipModel monza4i = new Monza4Chip(0x114, "Monza 4i", 0x40, 256, 96, 480);
    /// <summary>
    /// Gets the Impinj Monza 4i RFID-tag.
    /// </summary>
    /// <value>
    /// The Impinj Monza 4i.
    /// </value>
    public static RfidChipModel Monza4i
    {
      get
      {
        return RfidChipModels.monza4i;
      }
    }

    static RfidChipModel monza5 = new Monza5Chip("Monza 5", 0x40, 160, 96, 0);
    /// <summary>
    /// Gets the Impinj's Monza 5 RFID-tag.
    /// </summary>
    /// <value>
    /// The Impinj Monza 5.
    /// </value>
    public static RfidChipModel Monza5
    {
      get
      {
        return RfidChipModels.monza5;
      }
    }

    static RfidChipModel monza6 = new Monza6Chip("Monza 6", 240, 128, 96, 0);
    /// <summary>
    /// Gets the Impinj's Monza 6 RFID-tag.
    /// </summary>
    /// <value>
    /// The Impinj Monza 6.
    /// </value>
    public static RfidChipModel Monza6
    {
      get
      {
        return RfidChipModels.monza6;
      }
    }

    static RfidChipModel monza6R_P = new Monza6ChipCommon(0x170, "Monza 6R_P", 0x40, 128, 96, 32);
    /// <summary>
    /// Gets the Impinj's Monza 6R_P RFID-tag.
    /// </summary>
    /// <value>
    /// The Impinj Monza 6R_P.
    /// </value>
    public static RfidChipModel Monza6R_P
    {
      get
      {
        return RfidChipModels.monza6R_P;
      }
    }
    #endregion

    #region Alien Tags
    static RfidChipModel higgs3 = new HiggsChip(0x412, "Higgs 3");
    /// <summary>
    /// Gets the Alien's Higgs 3 RFID-tag.
    /// </summary>
    /// <value>
    /// The Alien Higgs 3.
    /// </value>
    public static RfidChipModel Higgs3
    {
      get
      {
        return RfidChipModels.higgs3;
      }
    }

    static RfidChipModel higgs4 = new HiggsChip(0x414, "Higgs 4");
    /// <summary>
    /// Gets the Alien's Higgs 4 RFID-tag.
    /// </summary>
    /// <value>
    /// The Alien Higgs 4.
    /// </value>
    public static RfidChipModel Higgs4
    {
      get
      {
        return RfidChipModels.higgs4;
      }
    }

    static RfidChipModel higgsEC = new HiggsEC_Chip();

    /// <summary>
    /// Gets the Higgs EC RFID-tag.
    /// </summary>
    /// <value>
    /// The Alien Higgs-EC.
    /// </value>
    public static RfidChipModel HiggsEC
    {
      get
      {
        return RfidChipModels.higgsEC;
      }
    }
    #endregion

    #region NXP Tags
    static RfidChipModel g2il = new NxpChip(0x806, true, "NXP G2IL", 0x40, 128, 64, 0);
    /// <summary>
    /// Gets the NXP's G2IL RFID-tag.
    /// </summary>
    /// <value>
    /// The NXP G2IL.
    /// </value>
    public static RfidChipModel G2IL
    {
      get
      {
        return RfidChipModels.g2il;
      }
    }

    static RfidChipModel g2ilplus = new NxpChip(0x807, true, "NXP G2IL Plus", 0x40, 128, 64, 0);
    /// <summary>
    /// Gets the NXP's G2IL Plus RFID-tag.
    /// </summary>
    /// <value>
    /// The NXP G2IL Plus.
    /// </value>
    public static RfidChipModel G2IL_Plus
    {
      get
      {
        return RfidChipModels.g2ilplus;
      }
    }

    static RfidChipModel g2xm = new NxpChip(3, false, "NXP G2XM", 0x40, 272, 64, 512);
    /// <summary>
    /// Gets the NXP's G2XM RFID-tag.
    /// </summary>
    /// <value>
    /// The NXP G2XM.
    /// </value>
    public static RfidChipModel G2XM
    {
      get
      {
        return RfidChipModels.g2xm;
      }
    }

    static RfidChipModel g2xl = new NxpChip(4, false, "NXP G2XL", 0x40, 272, 64, 512);
    /// <summary>
    /// Gets the NXP's G2XL RFID-tag.
    /// </summary>
    /// <value>
    /// The NXP G2XL.
    /// </value>
    public static RfidChipModel G2XL
    {
      get
      {
        return RfidChipModels.g2xl;
      }
    }

    static RfidChipModel g2im = new NxpChip(0x80A, false, "NXP G2IM", 0x40, 256, 96, 512);
    /// <summary>
    /// Gets the NXP's G2IM RFID-tag.
    /// </summary>
    /// <value>
    /// The NXP G2IM.
    /// </value>
    public static RfidChipModel G2IM
    {
      get
      {
        return RfidChipModels.g2im;
      }
    }

    static RfidChipModel g2implus = new NxpChip(0x80B, false, "NXP G2IM Plus", 0x40, 448, 96, 640);
    /// <summary>
    /// Gets the NXP's G2IM Plus RFID-tag.
    /// </summary>
    /// <value>
    /// The NXP G2IM Plus.
    /// </value>
    public static RfidChipModel G2IM_Plus
    {
      get
      {
        return RfidChipModels.g2implus;
      }
    }
    #endregion
  }
}
