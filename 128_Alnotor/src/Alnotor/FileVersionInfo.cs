/*
 * Reads the Win32 version resource of a file into a plain object. GetVersionInfo copies the whole
 * resource into an unmanaged buffer and takes the numeric file version from the fixed-info root
 * block. It then uses the first language and code-page pair of the translation table to build the
 * path each GetValue call queries. A failing step returns the object filled so far, leaving the
 * rest null, and the finally block frees the buffer on every path.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

namespace Alnotor
{
    public class FileVersionInfo
    {
        public Version Version;
        public string Comments;
        public string InternalName;
        public string ProductName;
        public string CompanyName;
        public string LegalCopyright;
        public string ProductVersion;
        public string FileDescription;
        public string LegalTrademarks;
        public string PrivateBuild;
        public string FileVersion;
        public string OriginalFilename;
        public string SpecialBuild;

        public static FileVersionInfo GetVersionInfo(string strFileName)
        {
            FileVersionInfo info = new FileVersionInfo();
            // A missing file gives an object whose fields are all null.
            if (!File.Exists(strFileName))
            {
                return info;
            }

            // Get buffer, containing data
            IntPtr ptBuffer = IntPtr.Zero;
            try
            {
                // Get buffer size
                uint dwLen;
                // Only the returned size is used, to size the buffer; the value written to dwLen
                // is ignored.
                int nInfoSize = NativeMethods.GetFileVersionInfoSize(strFileName, out dwLen);

                // Allocate buffer
                ptBuffer = Marshal.AllocHGlobal(nInfoSize);

                // Get version information
                if (!NativeMethods.GetFileVersionInfo(strFileName, 0, nInfoSize, ptBuffer))
                {
                    return info;
                }

                // Get pointer to fixed information
                IntPtr pFixInfo;
                int nFixInfoLen;
                if (!NativeMethods.VerQueryValue(ptBuffer, "\\", out pFixInfo, out nFixInfoLen))
                {
                    return info;
                }

                // Get file version in .NET format
                NativeMethods.VS_FIXEDFILEINFO fixFile =
                    (NativeMethods.VS_FIXEDFILEINFO)Marshal.PtrToStructure(
                    pFixInfo,
                    typeof(NativeMethods.VS_FIXEDFILEINFO));
                // Each 32-bit half holds two 16-bit parts, high word first. For example,
                // dwFileVersionMS 0x00020001 and dwFileVersionLS 0x00030004 give Version 2.1.3.4.
                info.Version = new Version(
                    (int)fixFile.dwFileVersionMS >> 16,
                    (int)fixFile.dwFileVersionMS & 0xffff,
                    (int)fixFile.dwFileVersionLS >> 16,
                    (int)fixFile.dwFileVersionLS & 0xffff);

                // Get language and codepage
                IntPtr pTransInfo;
                int nTransInfoLen;
                if (!NativeMethods.VerQueryValue(
                    ptBuffer, "\\VarFileInfo\\Translation", out pTransInfo, out nTransInfoLen))
                {
                    return info;
                }
                // Only the first entry of the translation table is read, so string values in any
                // further language are not looked up.
                LANGANDCODEPAGE langAndCodePage =
                    (LANGANDCODEPAGE)Marshal.PtrToStructure(pTransInfo, typeof(LANGANDCODEPAGE));

                // Get string values
                info.Comments = GetValue(ptBuffer, langAndCodePage, "Comments");
                info.InternalName = GetValue(ptBuffer, langAndCodePage, "InternalName");
                info.ProductName = GetValue(ptBuffer, langAndCodePage, "ProductName");
                info.CompanyName = GetValue(ptBuffer, langAndCodePage, "CompanyName");
                info.LegalCopyright = GetValue(ptBuffer, langAndCodePage, "LegalCopyright");
                info.ProductVersion = GetValue(ptBuffer, langAndCodePage, "ProductVersion");
                info.FileDescription = GetValue(ptBuffer, langAndCodePage, "FileDescription");
                info.LegalTrademarks = GetValue(ptBuffer, langAndCodePage, "LegalTrademarks");
                info.PrivateBuild = GetValue(ptBuffer, langAndCodePage, "PrivateBuild");
                info.FileVersion = GetValue(ptBuffer, langAndCodePage, "FileVersion");
                info.OriginalFilename = GetValue(ptBuffer, langAndCodePage, "OriginalFilename");
                info.SpecialBuild = GetValue(ptBuffer, langAndCodePage, "SpecialBuild");

                return info;
            }
            finally
            {
                // Free buffer
                if (ptBuffer != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ptBuffer);
                }
            }
        }

        private static string GetValue(IntPtr pInfo, LANGANDCODEPAGE langAndCodePage, string strName)
        {
            // X4 writes each word as four upper-case hex digits. For example, wLanguage 0x0409 and
            // wCodePage 0x04B0 with "ProductName" give "\StringFileInfo\040904B0\ProductName".
            string strBlock = string.Format(
                "\\StringFileInfo\\{0:X4}{1:X4}\\{2}",
                langAndCodePage.wLanguage,
                langAndCodePage.wCodePage,
                strName);
            IntPtr pValue;
            int nValueLen;
            if (!NativeMethods.VerQueryValue(pInfo, strBlock, out pValue, out nValueLen))
            {
                return null;
            }

            // The value is read up to its terminating null character, and nValueLen is not used; a
            // value the resource lacks gives null.
            return Marshal.PtrToStringUni(pValue);
        }

        /// <summary>
        /// Two ushorts in this order match one entry of the Translation table as
        /// Marshal.PtrToStructure reads it.
        /// </summary>
        private struct LANGANDCODEPAGE
        {
            public ushort wLanguage;
            public ushort wCodePage;
        }
    }
}
