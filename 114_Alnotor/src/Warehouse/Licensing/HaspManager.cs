/*
 * Reads data from a HASP key through the Aladdin.HASP API. Each public method opens a Hasp session
 * for the default feature, logs in with the vendor code bytes, queries the key, and lets the using
 * block end the session. GetHaspId requests the key info XML and passes it to GetHaspIdFromXml to
 * extract the hasp id, while GetHaspTime reads the key's real-time clock. Any failure, including a
 * status other than OK, surfaces as an InvalidOperationException that wraps the cause.
 */
using System;
using System.Text;
using Aladdin.HASP;
using System.Diagnostics;
using System.Xml;
using System.Reflection;

namespace Alnotor.Warehouse.Licensing
{
  public class HaspManager
  {
    private static string vendorCode = "HASP_VENDOR_CODE_PLACEHOLDER";

    private static string GetHaspIdFromXml(string info)
    {
      try
      {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(info);
        // Expects the path hasp_info/keyspec/hasp/haspid. A missing element makes an indexer
        // return null, and the resulting NullReferenceException is wrapped in the
        // InvalidOperationException below.
        XmlElement keyspec = doc["hasp_info"]["keyspec"]["hasp"]["haspid"];
        return keyspec.InnerText;
      }
      catch (Exception e)
      {
        throw new InvalidOperationException(string.Format("Can not parse key info xml.", info), e);
      }
    }

    private static object Invoke(object target, string memberName, params object[] args)
    {
      return target.GetType().InvokeMember(
          memberName,
          BindingFlags.Instance | BindingFlags.Public |
          BindingFlags.InvokeMethod | BindingFlags.GetProperty,
          null, target, args);
    }

    public static string GetHaspId()
    {
      string place = "1";
      try
      {
        HaspFeature feature = HaspFeature.ProgNumDefault;
        place = "1.5";
        using (Hasp hasp = new Hasp(feature))
        {

          place = "1.7";
          // Encoding.Default is the platform's default code page, so the login bytes depend on how
          // that encoding maps the vendor string.
          byte[] vendorCodeBytes = Encoding.Default.GetBytes(vendorCode);

          place = "2";
          HaspStatus status = hasp.Login(vendorCodeBytes);

          place = "3";
          if (status != HaspStatus.StatusOk)
            throw new InvalidOperationException("HASP login error. " + status);

          string info = null;

          place = "3.5";
          status = hasp.GetSessionInfo(Hasp.KeyInfo, ref info);

          place = "4";
          if (status != HaspStatus.StatusOk)
            throw new InvalidOperationException("HASP GetSessionInfo error. " + status);

          place = info;
          return GetHaspIdFromXml(info);
        }
      }
      catch (Exception e)
      {
        throw new InvalidOperationException("HASP error. " + e.Message + " " + e.StackTrace, e);
      }
    }

    public static DateTime GetHaspTime()
    {
      try
      {
        HaspFeature feature = HaspFeature.ProgNumDefault;
        using (Hasp hasp = new Hasp(feature))
        {
          byte[] vendorCodeBytes = Encoding.Default.GetBytes(vendorCode);

          HaspStatus status = hasp.Login(vendorCodeBytes);
          if (status != HaspStatus.StatusOk)
            throw new InvalidOperationException("HASP login error. " + status);
          
          // A ref argument must be initialized before the call, and the returned time comes from
          // GetRtc.
          DateTime time = DateTime.Now;
          status = hasp.GetRtc(ref time);
          if (status != HaspStatus.StatusOk)
            throw new InvalidOperationException("HASP GetRtc error. " + status);
          return time;
        }
      }
      catch (Exception e)
      {
        throw new InvalidOperationException("HASP error. " + e.Message, e);
      }
    }
  }
}
