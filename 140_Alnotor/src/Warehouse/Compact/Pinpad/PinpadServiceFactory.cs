/*
 * Maps a pinpad provider name to an IPinpadService implementation and keeps the catalogue of
 * provider descriptions offered for selection. A lazily created singleton fills a static
 * dictionary keyed by provider Id in its private constructor, and every instance member reads that
 * dictionary. Create resolves the provider from the action, then builds a driver directly, loads
 * one by reflection, or asks an installed plugin app for a connection. Install downloads and
 * deploys the plugin package for providers whose connection cannot be obtained.
 */
using Android.Content;
using Android.OS;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact.Model;
using Alnotor.Warehouse.Compact.Pinpad.SberPayMob;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using static System.StringComparison;

namespace Alnotor.Warehouse.Compact.Pinpad
{
  public class PinpadServiceFactory
  {
    /// <summary>
    /// These values are the dictionary keys, the names compared in Install and the switch labels in
    /// Create, so each must equal the Id strings that actions return from GetPinpadProvider.
    /// </summary>
    public const string PayMeName = "PayMe";
    public const string TwoCanName = "2Can";
    public const string Emulator = "Emulator";
    public const string IngenicoName = "Ingenico";
    public const string SberbankName = "Sberbank";
    public const string AtolName = "Atol";
    public const string AzurPosName = "AzurPOS";
    public const string PayMobSberName = "PayMobSber";

    /// <summary>
    /// Deploys a package only for IngenicoName, PayMobSberName, SberbankName and AtolName, and only
    /// when the matching connection call returns null; any other name, including PayMeName and
    /// Emulator, does nothing. The == comparison is ordinal and case-sensitive.
    /// </summary>
    public static void Install(string pinpadServiceProviderName)
    {
      if (pinpadServiceProviderName == IngenicoName && GetPinpadConnectionIngenico() == null)
      {
        
        // The URL is PATH_SERVER_ROOT with a fixed plugin path appended, and the file name passed
        // with it is the last segment of that path.
        var link = $"{Alnotor.Infrastructure.CheckUpdate.PATH_SERVER_ROOT}{"/downloads/plugins/com.alnotor.android.ZalvaVik.v3.PinpadIngenico.apk"}" ;
        var filename = "com.alnotor.android.ZalvaVik.v3.PinpadIngenico.apk";
        AndroidOps.DeployPluginFromUrl(FormStack.OwnerForm, link,filename,null,null,true);

      }
      // GetPinpadConnectionPayMob returns null when the bank's payment service is not installed;
      // when it is, constructing the client also starts a service bind as a side effect.
      if (pinpadServiceProviderName == PayMobSberName && GetPinpadConnectionPayMob(null) == null)
      {

        var link = $"{Alnotor.Infrastructure.CheckUpdate.PATH_SERVER_ROOT}{"/downloads/plugins/com.alnotor.android.ZalvaVik.v3.SberbankServicePinpad.apk"}";
        var filename = "com.alnotor.android.ZalvaVik.v3.SberbankServicePinpad.apk";
        AndroidOps.DeployPluginFromUrl(FormStack.OwnerForm, link, filename, null, null, true);

      }

      if (pinpadServiceProviderName == SberbankName && GetPinpadConnectionSber() == null)
      {
        var link = $"{Alnotor.Infrastructure.CheckUpdate.PATH_SERVER_ROOT}{"/downloads/plugins/com.alnotor.android.ZalvaVik.v3.SberbankSDKPinpad.apk"}";
        var filename = "com.alnotor.android.ZalvaVik.v3.SberbankSDKPinpad.apk";
        AndroidOps.DeployPluginFromUrl(FormStack.OwnerForm, link, filename, null, null, true);
      }
      if (pinpadServiceProviderName == AtolName && GetPinpadConnectionAtol() == null)
      {
        var link = $"{Alnotor.Infrastructure.CheckUpdate.PATH_SERVER_ROOT}{"/downloads/plugins/com.alnotor.android.ZalvaVik.v3.AtolPinpad.apk"}";
        var filename = "com.alnotor.android.ZalvaVik.v3.AtolPinpad.apk";
        AndroidOps.DeployPluginFromUrl(FormStack.OwnerForm, link, filename, null, null, true);
      }
    }

    /// <summary>
    /// Builds a new description from the same arguments as the PayMobSberName entry in the
    /// constructor, but as a separate instance, not the one stored in the dictionary.
    /// </summary>
    public static PinpadProviderDescription CreatePayMobPinpadDescription()
    {
      return new PinpadProviderDescription(PayMobSberName, LR.Get("The PayMob device"), "PayMob", new string[] { "paymob" });
    }

    /// <summary>
    /// The constructor also uses this for the AzurPosName entry, so both the Id and the single
    /// model name are AzurPosName.
    /// </summary>
    public static PinpadProviderDescription CreateAzurPosPinpadDescription()
    {
      return new PinpadProviderDescription(AzurPosName, LR.Get("The AzurPos device"), "Azur", new string[] { AzurPosName });
    }

    /// <summary>
    /// Null until Instance first runs the private constructor, which replaces it.
    /// </summary>
    public static Dictionary<string, PinpadProviderDescription> _pinpadProviderDescriptions = null;

    /// <summary>
    /// In built-in-only mode with a provider available, the dictionary holds just that entry and
    /// the emulator is left out; if GetBuiltInPinpadProvider returns null, it falls through to the
    /// full list of eight entries. The collection initializer calls Add, which throws on a repeated
    /// key.
    /// </summary>
    private PinpadServiceFactory()
    {
      if (CommonDevice.Current.IsBuiltInPinpadOnly)
      {
        var builtIn = CommonDevice.Current.GetBuiltInPinpadProvider();
        if (builtIn != null)
        {
          _pinpadProviderDescriptions = new Dictionary<string, PinpadProviderDescription> { { builtIn.Id, builtIn } };
          return;
        }
      }

      _pinpadProviderDescriptions = new Dictionary<string, PinpadProviderDescription>
      {
        { PayMeName, new PinpadProviderDescription(PayMeName, LR.Get("PayMe Provider"), PayMeName, new string[]{"AudioCombo", "IcrK2", "RP750x", "Vi218"}) },
        { TwoCanName, new PinpadProviderDescription(TwoCanName, LR.Get("2Can Provider"), TwoCanName, new string[]{"P15", "P16PLUS", "P17", "M17"}) },
        { IngenicoName, new PinpadProviderDescription(IngenicoName, LR.Get ("Ingenico Provider"), "Ingenico ARCUS2", new string[]{"iCMP"}) },
        { SberbankName, new PinpadProviderDescription(SberbankName, LR.Get ("Sberbank Provider"), LR.Get(SberbankName),new string[]{"iCMP","D200"}) },
        { AtolName, new PinpadProviderDescription(AtolName, LR.Get("The Atol device"), AtolName, new string[]{LR.Get("60F")}) },
        { PayMobSberName, new PinpadProviderDescription(PayMobSberName, LR.Get ("The PayMob device"), "PayMob", new string[]{"paymob"}) },
        { AzurPosName, CreateAzurPosPinpadDescription() },
        { Emulator, emulatorProvider }
      };
    }

    /// <summary>
    /// The first read creates the singleton, and that is also what fills
    /// _pinpadProviderDescriptions.
    /// </summary>
    public static PinpadServiceFactory Instance
    {
      get
      {
        if (_instance == null)
        {
          _instance = new PinpadServiceFactory();
        }
        return _instance;
      }
    }

    /// <summary>
    /// Static initializers run before any instance constructor, so this is set when the dictionary
    /// is built. Real removes this same instance from its list.
    /// </summary>
    static PinpadProviderDescription emulatorProvider = new PinpadProviderDescription(Emulator, Emulator, LR.Get("Emulator - successfully performs an operation without a pinpad with fake data"), null);

    /// <summary>
    /// Accepts either a PinpadProviderDescription, whose Id is used, or a raw Id string. Any other
    /// value, including null, gives null rather than an exception. Example: a description with Id
    /// PayMeName and the string PayMeName reach the same case.
    /// </summary>
    public IPinpadService Create(IPinpadAction pinpadAction)
    {
      object obj = pinpadAction.GetPinpadProvider();
      string val = "";
      if (obj is PinpadProviderDescription)
      {
        val = (obj as PinpadProviderDescription).Id;
      }
      else if (obj is string)
      {
        val = obj as string;
      }
      else { return null; }
      return Create(pinpadAction, val);
    }

    /// <summary>
    /// There are three kinds of result. PayMe, TwoCan and Emulator get a new driver object.
    /// Ingenico, Sberbank and Atol get a plugin connection that may be null. AzurPos and PayMobSber
    /// throw ArgumentOutOfRangeException when unavailable. Unknown names also throw.
    /// </summary>
    private IPinpadService Create(IPinpadAction pinpadAction, string pinpadServiceProviderName)
    {
      switch (pinpadServiceProviderName)
      {
        case PayMeName:
          return GetPayMe(pinpadAction);
        case TwoCanName:
          return new IBoxPinpad(pinpadAction);
        case IngenicoName:
          // The action is attached only when a connection was obtained; a null connection is
          // returned as is.
          var igen = GetPinpadConnectionIngenico();
          if (igen != null)
            igen.PinpadAction = pinpadAction;
          return igen;
        case SberbankName:
          var sber = GetPinpadConnectionSber();
          if (sber != null)
            sber.pinpadAction = pinpadAction;
          return sber;
        case AtolName:
          var atol = GetPinpadConnectionAtol();
          if (atol != null)
            atol.pinpadAction = pinpadAction;
          return atol;
        case AzurPosName:
          var azurPinpad = CreateAzurPinpad(pinpadAction);
          if (azurPinpad == null)
            throw new ArgumentOutOfRangeException("pinpadServiceProvider");
          return azurPinpad;
        case PayMobSberName:
          var sberpm = GetPinpadConnectionPayMob(pinpadAction);
          if (sberpm == null)
            throw new ArgumentOutOfRangeException("pinpadServiceProvider");
          return sberpm;
        case Emulator:
          return new EmulatorPinpad(pinpadAction);
        default:
          throw new ArgumentOutOfRangeException("pinpadServiceProvider");
      }

    }

    /// <summary>
    /// Searches only assemblies already loaded in the AppDomain, matched by exact simple name, and
    /// never loads one. The type is built through a constructor taking one IPinpadAction. The
    /// result is null when the assembly isn't loaded, the type is missing, or it doesn't implement
    /// IPinpadService.
    /// </summary>
    private static IPinpadService CreateAzurPinpad(IPinpadAction pinpadAction)
    {
      foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
      {
        if (asm.GetName().Name == "Alnotor.Compact.Core.AzurPOS")
        {
          Type type = asm.GetType("Alnotor.Compact.Core.AzurPOS.Pinpad.AzurPinpad");
          if (type != null)
          {
            return Activator.CreateInstance(type, new object[] { pinpadAction }) as IPinpadService;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Checks for the external service with QueryIntentServices on the explicit component from
    /// SystemConst. An empty result is treated as not installed and gives null. The action may be
    /// null, as Install passes.
    /// </summary>
    public static IPinpadService GetPinpadConnectionPayMob(IPinpadAction action)
    {
      Intent intent = new Intent(SystemConst.ACTION_AIDL).SetComponent(new ComponentName(SystemConst.packageName, SystemConst.patchService));
      if (MainApp.Context.PackageManager.QueryIntentServices(intent, 0).Count == 0)
        return null;
      return new PayMobClient(action);
    }

    /// <summary>
    /// Each of these three helpers builds a fresh plugin object per call, so Create and Install
    /// each get their own connection.
    /// </summary>
    private static PluginPinpadConnection GetPinpadConnectionIngenico()
    {
      return new PluginPinpad().CreateIngenicoService();
    }

    private static SberbankSDKPluginConnection GetPinpadConnectionSber()
    {
      return new SberbankSDKPlugin().GetPluginConnection();
    }

    private static AtolPinpadPluginConnection GetPinpadConnectionAtol()
    {
      return new AtolPinpadPlugin().GetPluginConnection();
    }

    /// <summary>
    /// Tests run in order. A name starting with PayMeName (any case), or classes 0x400/0x404, gives
    /// PayMe. Otherwise classes 0x400/0x424 give 2Can, and then a name starting with "60" gives
    /// Atol. With no match the name stays empty and null is returned. Null is also returned when
    /// the chosen Id isn't in the dictionary, as in built-in-only mode. Example: a device named
    /// "payme 01" with classes 0x400/0x424 maps to PayMeName, because the first test wins.
    /// </summary>
    public PinpadProviderDescription GetDefaultPinPadProvider(WirelessDeviceView device)
    {
      string name = "";
      if (device.Name.StartsWith(PayMeName, StringComparison.InvariantCultureIgnoreCase) || (device.MajorClass == 0x00000400 && device.MinorClass == 0x00000404))
      {
        name = PayMeName;
      }
      else
      if (device.MajorClass == 0x00000400 && device.MinorClass == 0x00000424)
      {
        name = TwoCanName;
      }
      else if (device.Name.StartsWith("60"))
      {
        name = AtolName;
      }
      PinpadProviderDescription val = null;
      _pinpadProviderDescriptions.TryGetValue(name, out val);
      return val;
    }

    /// <summary>
    /// Returns a new PayMeRelease.PayMePinpad for the action in every case.
    /// </summary>
    private IPinpadService GetPayMe(IPinpadAction pinpadAction)
    {
      PinpadServiceBase.GetFromGlobalVars<bool>("PayMeTestMode", true);
      {
        return new PayMeRelease.PayMePinpad(pinpadAction);
      }
    }

    /// <summary>
    /// ToList returns a new list on each read, so callers can change it without touching the
    /// dictionary.
    /// </summary>
    public List<PinpadProviderDescription> All
    {
      get
      {
        return _pinpadProviderDescriptions.Values.ToList<PinpadProviderDescription>();
      }
    }

    /// <summary>
    /// Because All returns a copy, removing the emulator here leaves the stored catalogue intact.
    /// In built-in-only mode the emulator is absent and Remove does nothing.
    /// </summary>
    public List<PinpadProviderDescription> Real
    {
      get
      {
        List<PinpadProviderDescription> pdds = this.All;
        pdds.Remove(emulatorProvider);
        return pdds;
      }
    }

    /// <summary>
    /// Returns null for an unknown id; a null id makes TryGetValue throw ArgumentNullException.
    /// </summary>
    public PinpadProviderDescription FindById(string id)
    {
      PinpadProviderDescription val = null;
      _pinpadProviderDescriptions.TryGetValue(id, out val);
      return val;
    }

    private static PinpadServiceFactory _instance;
  }
}
