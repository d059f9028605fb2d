/*
 * Declares static P/Invoke bindings to the registry API exported by CoreDLL.DLL, along with enums
 * for the predefined root keys, the create disposition and the value types. The class keeps no
 * state. A caller converts an HKEY root to IntPtr, opens or creates a subkey to get a new handle,
 * reads, writes or enumerates through that handle, and releases it with RegCloseKey. Each function
 * returns the native status code as an int, which is zero on success.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace BCD2D.net
{
    class WinRegCE
    {
        #region 常用参数

        // 最常用的HKEY值
        public enum HKEY : uint
        {
            /// <summary>
            /// These predefined root handles lie above int.MaxValue. In a 32-bit process, convert
            /// them with unchecked((IntPtr)(int)value), because going through long makes the IntPtr
            /// constructor throw OverflowException.
            /// </summary>
            HKEY_CLASSES_ROOT = 0x80000000, //十六进制的值=>#define HKEY_CLASSES_ROOT           (( HKEY ) (ULONG_PTR)((LONG)0x80000000) )
            HKEY_CURRENT_USER = 0x80000001, //十六进制的值=>#define HKEY_CURRENT_USER           (( HKEY ) (ULONG_PTR)((LONG)0x80000001) )
            HKEY_LOCAL_MACHINE = 0x80000002, //十六进制的值=>#define HKEY_LOCAL_MACHINE          (( HKEY )(ULONG_PTR)((LONG)0x80000002) )
            HKEY_USERS = 0x80000003,    //十六进制的值=>#define HKEY_USERS                  (( HKEY )(ULONG_PTR)((LONG)0x80000003) )
            HKEY_PERFORMANCE_DATA = 0x80000004, //十六进制的值=>#define HKEY_PERFORMANCE_DATA       (( HKEY ) (ULONG_PTR)((LONG)0x80000004) )
            HKEY_CURRENT_CONFIG = 0x80000005,   //十六进制的值=>#define HKEY_CURRENT_CONFIG         (( HKEY )(ULONG_PTR)((LONG)0x80000005) )
            HKEY_PERFORMANCE_TEXT = 0x80000050, //十六进制的值=>#define HKEY_PERFORMANCE_TEXT     (( HKEY ) (ULONG_PTR)((LONG)0x80000050) )
            HKEY_PERFORMANCE_NLSTEXT = 0x80000060   //十六进制的值=>#define HKEY_PERFORMANCE_NLSTEXT  (( HKEY ) (ULONG_PTR)((LONG)0x80000060) )
        }

        public enum REGDISP : int
        {
            /// <summary>
            /// RegCreateKeyEx fills this in through lpdwDisposition, so the caller can tell whether
            /// the key was newly made or already existed.
            /// </summary>
            REG_CREATED_NEW_KEY = 0x01,     //创建新的Key指针
            REG_OPENED_EXISTING_KEY = 0x02  //打开已存在的Key指针
        }

        public enum REGTYPE : int
        {
            REG_NONE = 0,     // 没有定义任何数据格式   
            REG_SZ = 1,       // 以 NULL 结尾的字符串
            REG_EXPAND_SZ = 2,		// 未展开的环境变量的   
            REG_BINARY = 3, // 任何形式的二进制数据   
            REG_DWORD = 4,		// 32 位的数字   
            /// <summary>
            /// REG_DWORD and REG_DWORD_LITTLE_ENDIAN share the value 4, so ToString on a value of 4
            /// may print either name; compare types by value, not by name.
            /// </summary>
            REG_DWORD_LITTLE_ENDIAN = 4,	// 32 位的数字(和 REG_DWORD一样)   
            REG_DWORD_BIG_ENDIAN = 5,	// 32 位的数字(最高位置于所有位之前)   
            REG_LINK = 6,		// 符号链接
            REG_MULTI_SZ = 7, // 有分隔的字符串数组   
            REG_RESOURCE_LIST = 8	// 资源列表 
        }

        #endregion

        [DllImport("CoreDLL.DLL") ]
        public static extern int RegCloseKey(IntPtr hKey);
              
        [DllImport("CoreDLL.DLL")]
        public static extern int RegOverridePredefKey(IntPtr hKey, IntPtr hNewHKey);

        [DllImport("CoreDLL.DLL")]
        public static extern int RegOpenUserClassesRoot(IntPtr hToken, Int32 dwOptions, Int32 samDesired, IntPtr phkResult);

        [DllImport("CoreDLL.DLL")]
        public static extern int RegOpenCurrentUser(Int32 samDesired, IntPtr phkResult);

        [DllImport("CoreDLL.DLL")]
        public static extern int RegDisablePredefinedCache();

        [DllImport("CoreDLL.DLL")]
        public static extern int RegConnectRegistry(string lpMachineName, IntPtr hKey, IntPtr phkResult);

        /// <summary>
        /// Here, as in RegOpenKey and RegConnectRegistry, phkResult is a raw pointer that must
        /// point at caller-provided storage for the returned handle; RegCreateKeyEx and
        /// RegOpenKeyEx hand the handle back through a ref IntPtr instead.
        /// </summary>
        [DllImport("CoreDLL.DLL")]
        public static extern int RegCreateKey(IntPtr hKey, string lpSubKey, IntPtr phkResult);

        [DllImport("CoreDLL.DLL")]
        public static extern int RegCreateKeyEx(IntPtr hKey, string lpSubKey, int Reserved, string lpClass, int dwOptions, int samDesired, IntPtr lpSecurityAttributes, ref IntPtr phkResult, ref REGDISP lpdwDisposition);
             
        [DllImport("CoreDLL.DLL")]
        public static extern int RegDeleteKey(IntPtr hKey, string lpSubKey);

        [DllImport("CoreDLL.DLL")]
        public static extern int RegDeleteValue(IntPtr hKey, string lpValueName);

        /// <summary>
        /// The name is written into the StringBuilder passed in, which must hold at least cbName
        /// characters.
        /// </summary>
        [DllImport("CoreDLL.DLL")]
        public static extern int RegEnumKey(IntPtr hKey, int dwIndex, StringBuilder lpName, int cbName);

        /// <summary>
        /// lpcbName and lpcbClass are in/out values: set them to the buffer capacity before each
        /// call, because each call overwrites them with the length it wrote.
        /// </summary>
        [DllImport("CoreDll.DLL")]
        public static extern int RegEnumKeyEx(IntPtr hKey, int dwIndex, StringBuilder lpName, ref int lpcbName, int lpReserved, StringBuilder lpClass, ref int lpcbClass, int lpftLastWriteTime);

        /// <summary>
        /// lpData is passed as ref byte, so to receive a whole value, pass the first element of a
        /// byte array and set lpcbData to the array length in bytes.
        /// </summary>
        [DllImport("CoreDLL.DLL")]
        public static extern int RegEnumValue(IntPtr hKey, int dwIndex, StringBuilder lpValueName, ref int lpcbValueName, ref int lpReserved, ref int lpType, ref byte lpData, ref int lpcbData);

        [DllImport("CoreDLL.DLL")]
        public static extern int RegLoadKey(IntPtr hKey, string lpSubKey, string lpFile);

        [DllImport("CoreDLL.DLL")]
        public static extern int RegNotifyChangeKeyValue(IntPtr hKey, int bWatchSubtree, int dwNotifyFilter, IntPtr hEvent, int fAsynchronus);

        [DllImport("CoreDLL.DLL")]
        public static extern int RegOpenKey(IntPtr hKey, string lpSubKey, IntPtr phkResult);

        /// <summary>
        /// The subkey is marshaled explicitly as a wide string, and ulOptions and samDesired go
        /// straight through to the native call.
        /// </summary>
        [DllImport("CoreDll.DLL")]
        public static extern int RegOpenKeyEx(IntPtr hKey, [MarshalAs(UnmanagedType.LPWStr)] string lpSubKey, Int32 ulOptions, Int32 samDesired, ref IntPtr phkResult);
               
        [DllImport("CoreDLL.DLL")]
        public static extern int RegQueryValue(IntPtr hKey, string lpSubKey, StringBuilder lpValue, ref int lpcbValue);

        /// <summary>
        /// The three RegQueryValueEx overloads differ only in where the data lands: an unmanaged
        /// buffer, a StringBuilder for string types, or an int for REG_DWORD. lpType receives the
        /// stored type, and lpcbData holds the buffer size in bytes on input and the size used on
        /// output.
        /// </summary>
        [DllImport("CoreDLL.DLL")]
        public static extern int RegQueryValueEx(IntPtr hKey, string lpValueName, int Res1, ref REGTYPE lpType, IntPtr iptrData, ref int lpcbData);

        [DllImport("CoreDLL.DLL")]
        public static extern int RegQueryValueEx(IntPtr hKey, string lpValueName, int Res1, ref REGTYPE lpType, System.Text.StringBuilder strData, ref int lpcbData);

        [DllImport("CoreDLL.DLL")]
        public static extern int RegQueryValueEx(IntPtr hKey, string lpValueName, int Res1, ref REGTYPE lpType, ref int piData, ref int lpcbData);

        [DllImport("CoreDLL.DLL")]
        public static extern int RegReplaceKey(IntPtr hKey, string lpSubKey, string lpNewFile, string lpOldFile);

        [DllImport("CoreDLL.DLL")]
        public static extern int RegRestoreKey(IntPtr hKey, string lpFile, int dwFlags);

        [DllImport("CoreDLL.DLL")]
        public static extern int RegSaveKey(IntPtr hKey, string lpFile, IntPtr lpSecurityAttributes);

        [DllImport("CoreDLL.DLL")]
        public static extern int RegSetValue(IntPtr hKey, string lpSubKey, Int32 dwType, string lpData, Int32 cbData);

        /// <summary>
        /// As with the query overloads, the data argument selects the overload, and cbData is the
        /// size in bytes that the native side reads, for example 4 for the int overload.
        /// </summary>
        [DllImport("CoreDLL.DLL")]
        public static extern int RegSetValueEx(IntPtr hKey, string lpValueName, Int32 Res1, WinRegCE.REGTYPE dwType, ref IntPtr lpData, Int32 cbData);

        [DllImport("CoreDLL.DLL")]
        public static extern int RegSetValueEx(IntPtr hKey, string lpValueName, int Res1, REGTYPE dwType, ref int piData, int cbData);

        [DllImport("CoreDLL.DLL")]
        public static extern int RegSetValueEx(IntPtr hKey, string lpValueName, int Res1, REGTYPE dwType, string strData, int cbData);

        [DllImport("CoreDLL.DLL")]
        public static extern int RegUnLoadKey(IntPtr hKey, string lpSubKey);

        [DllImport("CoreDLL.DLL")]
        public static extern int RegSaveKeyEx(IntPtr hKey, string lpFile, IntPtr lpSecurityAttributes, int Flags);
    }
}
