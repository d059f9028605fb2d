// Written from its callers (151's CBScanner; in no part): the scanner's settings in the registry under
// HKEY_LOCAL_MACHINE, read and written through the library's own Windows CE registry calls (WinRegCE); each call opens
// the key (a write creates it) and answers false where the registry refuses.
using System;
using System.Text;

namespace BCD2D.net
{
    internal class BarcodeRegistry
    {
        private static IntPtr Open(string key, bool create)
        {
            IntPtr hKey = IntPtr.Zero;
            WinRegCE.REGDISP disposition = 0;
            IntPtr root = new IntPtr(unchecked((int)WinRegCE.HKEY.HKEY_LOCAL_MACHINE));
            int result = create
                ? WinRegCE.RegCreateKeyEx(root, key.TrimStart('\\'), 0, null, 0, 0, IntPtr.Zero, ref hKey, ref disposition)
                : WinRegCE.RegOpenKeyEx(root, key.TrimStart('\\'), 0, 0, ref hKey);
            return result == 0 ? hKey : IntPtr.Zero;
        }

        public bool GetValue(string key, string name, ref int value)
        {
            IntPtr hKey = Open(key, false);
            if (hKey == IntPtr.Zero)
                return false;
            WinRegCE.REGTYPE type = WinRegCE.REGTYPE.REG_DWORD;
            int size = 4;
            int result = WinRegCE.RegQueryValueEx(hKey, name, 0, ref type, ref value, ref size);
            WinRegCE.RegCloseKey(hKey);
            return result == 0;
        }

        public bool GetValue(string key, string name, ref string value)
        {
            IntPtr hKey = Open(key, false);
            if (hKey == IntPtr.Zero)
                return false;
            WinRegCE.REGTYPE type = WinRegCE.REGTYPE.REG_SZ;
            StringBuilder data = new StringBuilder(1024);
            int size = data.Capacity * 2;
            int result = WinRegCE.RegQueryValueEx(hKey, name, 0, ref type, data, ref size);
            WinRegCE.RegCloseKey(hKey);
            if (result == 0)
                value = data.ToString();
            return result == 0;
        }

        public bool SetValue(string key, string name, int value)
        {
            IntPtr hKey = Open(key, true);
            if (hKey == IntPtr.Zero)
                return false;
            int result = WinRegCE.RegSetValueEx(hKey, name, 0, WinRegCE.REGTYPE.REG_DWORD, ref value, 4);
            WinRegCE.RegCloseKey(hKey);
            return result == 0;
        }

        public bool SetValue(string key, string name, string value)
        {
            IntPtr hKey = Open(key, true);
            if (hKey == IntPtr.Zero)
                return false;
            int result = WinRegCE.RegSetValueEx(hKey, name, 0, WinRegCE.REGTYPE.REG_SZ, value, (value.Length + 1) * 2);
            WinRegCE.RegCloseKey(hKey);
            return result == 0;
        }

        public bool DeleteValue(string key, string name)
        {
            IntPtr hKey = Open(key, true);
            if (hKey == IntPtr.Zero)
                return false;
            int result = WinRegCE.RegDeleteValue(hKey, name);
            WinRegCE.RegCloseKey(hKey);
            return result == 0;
        }
    }
}
