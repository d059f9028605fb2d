/*
 * Reports the installed .NET Framework versions from the local registry and the version of the
 * running CLR. GetVersionFromRegistry walks the NDP setup key and writes lines built from each "v"
 * subkey's Version, SP and Install values. When such a key has no Version of its own, it writes
 * lines for that key's child keys instead. CheckFor45DotVersion maps a v4 Release value to a
 * version label using descending thresholds.
 */
using System;
using System.Text;
using Microsoft.Win32;

namespace Alnotor.Infrastructure
{
public static class VersionNetFWFromRegistry
{
    /// <summary>
    /// This method will show the version of .NET framework by reading the Windows registry.
    /// </summary>
    public static string GetVersionFromRegistry()
    {
        StringBuilder sb = new StringBuilder();

        // OpenRemoteBaseKey with an empty machine name opens the local machine's hive.
        using (RegistryKey ndpKey = RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, "")
          .OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\"))
        {
            foreach (string versionKeyName in ndpKey.GetSubKeyNames())
            {
                if (versionKeyName.StartsWith("v"))
                {
                    RegistryKey versionKey = ndpKey.OpenSubKey(versionKeyName);
                    string name = (string)versionKey.GetValue("Version", "");
                    string sp = versionKey.GetValue("SP", "").ToString();
                    string install = versionKey.GetValue("Install", "").ToString();

                    // With no Install value, the line shows the key name and version. With Install
                    // "1" and a service pack, the SP is added. With Install "1" and no SP, nothing
                    // is written at this level.
                    if (install == "") //no install info, must be later.
                    {
                        sb.AppendLine(" " + versionKeyName + "  " + name);
                    }
                    else if (sp != "" && install == "1")
                    {
                        sb.AppendLine(" " + versionKeyName + "  " + name + "  SP" + sp);
                    }

                    // A key that has its own Version is complete, and only keys without one are
                    // searched one level deeper.
                    if (name != "")
                    {
                        continue;
                    }

                    foreach (string subKeyName in versionKey.GetSubKeyNames())
                    {
                        RegistryKey subKey = versionKey.OpenSubKey(subKeyName);
                        name = (string)subKey.GetValue("Version", "");
                        if (name != "")
                            sp = subKey.GetValue("SP", "").ToString();
                        install = subKey.GetValue("Install", "").ToString();

                        // A child line without Install uses the parent key's name. The other child
                        // lines are indented further and use the child key's name.
                        if (install == "")
                        {
                            sb.AppendLine(" " + versionKeyName + "  " + name);
                        }
                        else if (sp != "" && install == "1")
                        {
                            sb.AppendLine("   " + subKeyName + "  " + name + "  SP" + sp);
                        }
                        else if (install == "1")
                        {
                            sb.AppendLine("   " + subKeyName + "  " + name);
                        }   
                    }
                }
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// Thresholds are tested from highest to lowest, so the first match is the newest release that
    /// releaseKey reaches. Both 394802 and 395000 give "4.6.2", and 394300 gives "4.6.1".
    /// </summary>
    public static string CheckFor45DotVersion(int releaseKey)
    {
        if (releaseKey >= 461308)
        {
            return "4.7.1 or later";
        }
        if (releaseKey >= 460798)
        {
            return "4.7";
        }
        if (releaseKey >= 394802)
        {
            return "4.6.2";
        }
        if (releaseKey >= 394254)
        {
            return "4.6.1";
        }
        if (releaseKey >= 393295)
        {
            return "4.6";
        }
        if (releaseKey >= 379893)
        {
            return "4.5.2";
        }
        if (releaseKey >= 378675)
        {
            return "4.5.1";
        }
        if (releaseKey >= 378389)
        {
            return "4.5";
        }
        // This line should never execute. A non-null release key should mean
        // that 4.5 or later is installed.
        return "No 4.5 or later version detected";
    }
    /// <summary>
    /// A short and simple way to check the Environment class to get the CLR version.
    /// </summary>
    public static void GetVersionFromEnvironment()
    {
        Console.WriteLine("Version: " + Environment.Version.ToString());
    }
}
}
