/*
 * Decides whether a reader id is licensed by searching license files in several folders. The
 * answer is cached per instance and refreshed on a time-based schedule. The class also builds demo
 * tags whose identity carries a masked tag id in place of the real one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Alnotor.Licensing;
using MelleVia.GS1;
using MelleVia.ISO;
using System.IO;

namespace MelleVia
{
  [ComVisible(false)]
  public class RfidLicense
  {
    /// <summary>
    /// Searched before the default folders; null adds none.
    /// </summary>
    public static string[] AdditionalLicensePathes = null;
    public static String ProdName = "JallazaLink";

    private void intCheckLicense(string readerId)
    {
      try
      {
        List<string> pathes = new List<string>();

        if (AdditionalLicensePathes != null)
        {
          pathes.AddRange(AdditionalLicensePathes);
        }
        // The default search folders follow the extra ones: a licenses folder under the
        // machine-wide application data folder, then the folder holding the assembly that declares
        // RfidReader, with its code base URI turned into a local path.
        pathes.Add(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Alnotor\\Licenses"));
        // Для десктопа еще добавляется папка самой библиотеки.
        string codeBase = typeof(RfidReader).Assembly.CodeBase;
        var uri = new Uri(codeBase);
        codeBase = uri.LocalPath;
        codeBase = System.IO.Path.GetDirectoryName(codeBase);
        pathes.Add(codeBase);
        LicensingInfo li = LicenseManager.SimpleCheckLicense(pathes.ToArray(), readerId, ProdName, true);
        if (li == null)
        {
          _licenseIsOK = false;
        }
        else
        {
          _licenseIsOK = true;
          {
            string str = li.GetOption("library");
            // The library flag is only ever set true here; without the option it keeps its
            // previous value.
            if (str != null && str.ToLower() == "true")
            {
              _library_licenseIsOK = true;
            }
          }
        }
      }
      catch (Exception ex)
      {
        _licenseIsOK = false;
        _library_licenseIsOK = false;
        Log.Write(ex);
      }
    }

    // если выдана лицензия на библиотеку, то CheckLocalLibraryLicense всегда возвращает true, если основная проверка понимает, что лицензия есть
    bool? _licenseIsOK = null;
    bool? _library_licenseIsOK = null;

    public bool CheckLocalLicense(string readerId, bool sometimesIsLicensed = false)
    {
      // Rechecks when nothing is cached or the current millisecond is a multiple of 5, e.g. at 340
      // ms but not at 341 ms; a recheck that finds a license answers true at once.
      if ((!_licenseIsOK.HasValue) || DateTime.Now.Millisecond % 5 == 0)
      {
        intCheckLicense(readerId);
        if (_licenseIsOK == true)
        {
          return _licenseIsOK.Value;
        }
      }
      if (!sometimesIsLicensed)
      {
        return _licenseIsOK == true;
      }
      else
      {
        // если лицензии нет, то поллучим её с вероятностью 50% - так мы будем давать неправильные значения дистанции
        if(_licenseIsOK == false)
        {
          // Unlicensed, the answer follows the clock: true at an odd millisecond such as 341,
          // false at an even one.
          return DateTime.Now.Millisecond % 2 == 0 ? false : true;
        }
        else
        {
          return true;
        }
      }
    }

    public bool CheckLocalLibraryLicense(string readerId)
    {
      if ((!_licenseIsOK.HasValue) || DateTime.Now.Millisecond % 5 == 0)
      {
        intCheckLicense(readerId);
        if (_licenseIsOK == true && _library_licenseIsOK == true)
        {
          return _library_licenseIsOK.Value;
        }
      }
      return _library_licenseIsOK == true;
    }

    public RfidTag CreateDemoTag(RfidReader reader, RfidTag tag)
    {

      // The characters 0, 1, 4 and C of the tag id are replaced with X before it goes into the
      // description, while Hash keeps the hash of the unmasked id.
      string str = tag.TagId.Replace('0', 'X').Replace('1', 'X').Replace('4', 'X').Replace('C', 'X');
      string description = String.Format(SR.DEMO, reader.Id, str, "");
      ObjectIdentity ei = null;
      if (tag.PC.EPCGlobalCompliant)
      {
        ei = Epc.FromError(description);
      }
      else
      {
        ei = Uii.FromError(description);
      }
      RfidTag tagRez = new RfidTag(reader, tag.AntennaId, tag.PeakRSSI, description, ei);
      tagRez.Hash = tag.TagId.GetHashCode();
      tagRez.FirstTimeSeen = tag.FirstTimeSeen;
      tagRez.LastTimeSeen = tag.LastTimeSeen;
      return tagRez;
    }

    public RfidTag CreateDemoTag(string tagid, bool isepc, RfidReader reader, int antennaId, int rssi, DateTime dtLastTimeSeen)
    {
      string str = tagid.Replace('0', 'X').Replace('1', 'X').Replace('4', 'X').Replace('C', 'X');
      string description = string.Format(SR.DEMO, reader.Id, str, "");
      ObjectIdentity ei = null;
      if (isepc)
      {
        ei = Epc.FromError(description);
      }
      else
      {
        ei = Uii.FromError(description);
      }
      RfidTag tagRez = new RfidTag(reader, antennaId, rssi, description, ei);
      tagRez.Hash = tagid.GetHashCode();
      // Unlike the other overload, FirstTimeSeen is left unset.
      tagRez.LastTimeSeen = dtLastTimeSeen;
      return tagRez;
    }

  }

}
