/*
 * Drives the CryptoPro csptest.exe command-line tool to sign data with a certificate and to store
 * a PIN for a key container. Each operation writes its input to a temporary file and builds a
 * csptest argument string. It runs the tool through StartCSPTest and turns a non-zero exit code
 * into an InvalidOperationException. The temporary files are always deleted afterwards. The tool
 * is found through the CryptoPro provider's registry entry on every run. The class has a single
 * shared instance reached through Instance.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Microsoft.Win32;

namespace Alnotor.Security
{
    public class CryptoProUtils
    {
        /// <summary>
        /// Signs 32 zero bytes in silent, detached mode and discards the signature. It only proves
        /// that signing works and throws the same exceptions as SignByCSPTest when it does not.
        /// </summary>
        public void CheckCSPTestSignInSilentMode(X509Certificate2 certificate, bool localMachineContext)
        {
            byte[] testData = new byte[32];
            SignByCSPTest(testData, certificate, localMachineContext, true, true);
        }

        public byte[] SignByCSPTest(byte[] dataToSign, X509Certificate2 certificate, bool localMachineContext, bool silent, bool detached)
        {
            // Lowercase -my is used by default and uppercase -MY when localMachineContext is set;
            // the certificate is then picked by its thumbprint.
            string ctx = "-my";
            if (localMachineContext)
                ctx = "-MY";
            ctx = ctx + " " + certificate.Thumbprint;

            // Both temp files already exist, empty, once these calls return, so the finally block
            // has to remove them even if writing or signing fails.
            string inputFile = Path.GetTempFileName();
            string outputFile = Path.GetTempFileName();

            try
            {
                File.WriteAllBytes(inputFile, dataToSign);

                string parameters = $"-sfsign -sign -in \"{inputFile}\" -out \"{outputFile}\" {ctx}";
                if (silent)
                    parameters += " -silent";
                if (detached)
                    parameters += " -detached";

                // Runs without elevation so standard output can be redirected; any non-zero exit
                // code becomes an exception carrying that code.
                int ret = StartCSPTest(parameters, false);
                if (ret != 0)
                    throw new InvalidOperationException(LR.Get(string.Format(MultiLang.TR.Translate("AYRopg-141", "Error creating signature ({0})"), ret)));

                // The signature is read back before the finally block deletes the output file.
                return File.ReadAllBytes(outputFile);
            }
            finally
            {
                DeleteFileSafe(inputFile);
                DeleteFileSafe(outputFile);
            }
        }

        /// <summary>
        /// Runs csptest elevated to save the PIN for the container named by keyContainer, using the
        /// certificate's DER bytes from a temp file. Lowercase -reg is used by default and
        /// uppercase -Reg for the machine context.
        /// </summary>
        public void SavePinToCertificateContextThrouhCSPTest(
            X509Certificate2 certificate,
            string keyContainer,
            string pin,
            bool localMachineContext
        )
        {
            // An empty or null PIN means nothing to save, so no process is started and no temp
            // file is created.
            if (string.IsNullOrEmpty(pin))
                return;

            string ctx = "-reg";
            if (localMachineContext)
                ctx = "-Reg";

            string tempfile = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(tempfile, certificate.RawData);

                string parameters = $"-ipsec {ctx} -mycert \"{tempfile}\" -key {QuoteArgument(keyContainer)} -savepin -passw {QuoteArgument(pin)}";
                // The true flag runs the tool through the shell with the runas verb. The user may
                // be asked to confirm elevation before the call returns.
                int ret = StartCSPTest(parameters, true);
                if (ret != 0)
                    throw new InvalidOperationException(LR.Get(string.Format(MultiLang.TR.Translate("AYRoqQ-142", "Error saving PIN code to the certificate context ({0})"), ret)));
            }
            finally
            {
                DeleteFileSafe(tempfile);
            }
        }

        /// <summary>
        /// Wraps a value in double quotes so the receiving program's command-line parser reads it
        /// back unchanged. Null becomes an empty quoted argument.
        /// </summary>
        private static string QuoteArgument(string value)
        {
            if (value == null)
                value = "";

            var sb = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char ch in value)
            {
                if (ch == '\\')
                {
                    backslashes++;
                    continue;
                }
                // Backslashes before a quote are doubled and one more escapes the quote itself.
                // Example: a\"b becomes "a\\\"b", and backslashes before other characters stay as
                // they are.
                if (ch == '"')
                    sb.Append('\\', backslashes * 2 + 1);
                else
                    sb.Append('\\', backslashes);
                backslashes = 0;
                sb.Append(ch);
            }
            // Trailing backslashes are doubled so they do not escape the closing quote. Example:
            // C:\dir\ becomes "C:\dir\\".
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }

        private const string CRYPTOPRO_GOST_2001_PROVIDER_REG_PATH = @"SOFTWARE\Microsoft\Cryptography\Defaults\Provider\Crypto-Pro GOST R 34.10-2001 Cryptographic Service Provider";
        /// <summary>
        /// Returns the folder of the DLL named in the provider key's Image Path value under HKLM.
        /// It returns null when the key, the value or the folder is missing.
        /// </summary>
        public string GetCryptoProInstallPath()
        {
            var key = Registry.LocalMachine.OpenSubKey(CRYPTOPRO_GOST_2001_PROVIDER_REG_PATH);
            if (key == null)
                return null;
            string imgPath = key.GetValue("Image Path") as string;
            if (string.IsNullOrEmpty(imgPath))
                return null;

            string path = Path.GetDirectoryName(imgPath);
            if (!Directory.Exists(path))
                return null;

            return path;
        }

        /// <summary>
        /// Throws, with a message saying which part is missing, when CryptoPro or its csptest.exe
        /// cannot be found.
        /// </summary>
        private string GetCSPTestToolPath()
        {
            string path = GetCryptoProInstallPath();
            if (string.IsNullOrEmpty(path))
                throw new InvalidOperationException(MultiLang.TR.Translate("AYRorg-143", "CryptoPro not installed."));

            string tstPath = Path.Combine(path, "csptest.exe");
            if (!File.Exists(tstPath))
                throw new InvalidOperationException(MultiLang.TR.Translate("AYRosA-144", "Utility csptest.exe not found. Reinstall СryptoPro."));

            return tstPath;
        }

        private void DeleteFileSafe(string fileName)
        {
            try
            {
                if (File.Exists(fileName))
                    File.Delete(fileName);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Starts csptest with the given arguments, blocks until it exits and returns its exit
        /// code. The tool path is looked up first, so a missing installation throws before any
        /// process starts.
        /// </summary>
        private int StartCSPTest(string parameters, bool asAdmin)
        {
            using (Process proc = new Process())
            {
                proc.StartInfo.FileName = GetCSPTestToolPath();
                proc.StartInfo.Arguments = parameters;
                // Elevation through runas needs the shell, and redirection needs the shell off, so
                // the two settings are always opposite.
                proc.StartInfo.UseShellExecute = asAdmin;
                proc.StartInfo.RedirectStandardOutput = !asAdmin;
                proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                proc.StartInfo.CreateNoWindow = true;
                if (asAdmin)
                    proc.StartInfo.Verb = "runas";

                proc.Start();
                proc.WaitForExit();

                return proc.ExitCode;
            }
        }

        /// <summary>
        /// Created on first access; the private constructor below leaves Instance as the only way
        /// to get an object.
        /// </summary>
        private static CryptoProUtils _instance = null;
        public static CryptoProUtils Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new CryptoProUtils();
                return _instance;
            }
        }

        private CryptoProUtils()
        {

        }
    }
}
