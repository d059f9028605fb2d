using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using Alnotor.Licensing;
using Xunit;

namespace Enterprise.Tests
{
    public class LicensingTests
    {
        internal static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// "Alnotor.Update.exe /forceupdate &lt;address&gt;" asks the given address for the updates list while its
        /// window starts. The address is a loopback listener; the registry (MONO_REGISTRY_PATH) holds the
        /// ActiveSync key, so the window does not stop at the "ActiveSync is not installed" question first.
        /// </summary>
        [Fact]
        public async Task UpdaterForceUpdateRequestsTheGivenUpdatesList()
        {
            string dir = Path.Combine(Path.GetTempPath(), "update-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "registry", "LocalMachine", "software", "microsoft", "windows",
                "currentversion", "app paths", "ceappmgr.exe"));
            int port = FreePort();
            string url = "http://127.0.0.1:" + port + "/updates/list.xml";
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/updates/");
            listener.Start();
            Process p = null;
            try
            {
                var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(ProgramRunner.OutDir, "Alnotor.Update.exe") + "\" /forceupdate " + url)
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                };
                psi.EnvironmentVariables["MONO_IOMAP"] = "all";
                psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(dir, "registry");
                foreach (var name in new[] { "http_proxy", "HTTP_PROXY", "all_proxy", "ALL_PROXY" })
                    psi.EnvironmentVariables.Remove(name);
                p = Process.Start(psi);
                p.OutputDataReceived += (s, e) => { };
                p.ErrorDataReceived += (s, e) => { };
                p.BeginOutputReadLine();
                p.BeginErrorReadLine();

                var request = listener.GetContextAsync();
                Assert.True(await Task.WhenAny(request, Task.Delay(TimeSpan.FromSeconds(60))) == request, "no request to " + url);
                var context = await request;
                Assert.Equal("GET", context.Request.HttpMethod);
                Assert.Equal("/updates/list.xml", context.Request.Url.AbsolutePath);
                byte[] body = Encoding.UTF8.GetBytes("<Updates/>");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
                Assert.False(p.HasExited);
            }
            finally
            {
                if (p != null && !p.HasExited)
                    p.Kill();
                p?.WaitForExit(10000);
                listener.Stop();
                Directory.Delete(dir, true);
            }
        }

        private static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "LicensingTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        private const string DeviceId = "DEV-0001";

        /// <summary>
        /// The licence as LicenseManager.ParseLicenseXml reads it: the Object with Id "License" holding the
        /// license element, whose licenseData lists the licensed terminal (with a feature on it).
        /// </summary>
        private static XmlNodeList LicenceContent(XmlDocument doc)
        {
            var holder = doc.CreateElement("holder");
            holder.InnerXml =
                "<license uid=\"lic-1\"><company Value=\"Test company\" /><maxClients Value=\"5\" />" +
                "<licenseData><Company>Test company</Company><EndDate>31.12.2099</EndDate>" +
                "<Terminals><Terminal printEnabled=\"true\">" + DeviceId + "</Terminal></Terminals></licenseData></license>";
            return holder.ChildNodes;
        }

        /// <summary>
        /// "unsigned": the Signature element with the licence object but no SignedInfo/SignatureValue.
        /// "other key": an enveloping RSA signature over the object made with a throwaway key, which the file
        /// also carries in its KeyInfo; only the public key built into LicenseManager may be trusted.
        /// </summary>
        private static void WriteBadLicence(string path, string variant)
        {
            var doc = new XmlDocument();
            XmlElement signature;
            if (variant == "unsigned")
            {
                signature = doc.CreateElement("Signature", SignedXml.XmlDsigNamespaceUrl);
                XmlElement obj = doc.CreateElement("Object", SignedXml.XmlDsigNamespaceUrl);
                obj.SetAttribute("Id", "License");
                obj.AppendChild(LicenceContent(doc)[0]);
                signature.AppendChild(obj);
            }
            else
            {
                using (var otherKey = new RSACryptoServiceProvider(1024))
                {
                    var data = new DataObject { Id = "License", Data = LicenceContent(doc) };
                    var signedXml = new SignedXml { SigningKey = otherKey };
                    signedXml.AddObject(data);
                    signedXml.AddReference(new Reference("#License"));
                    var keyInfo = new KeyInfo();
                    keyInfo.AddClause(new RSAKeyValue(otherKey));
                    signedXml.KeyInfo = keyInfo;
                    signedXml.ComputeSignature();
                    signature = signedXml.GetXml();
                }
            }
            doc.AppendChild(doc.ImportNode(signature, true));
            doc.Save(path);
        }

        /// <summary>
        /// A licence folder with no licence file (only another xml file): each check refuses the way its code
        /// says — the product-name check (001, 026, 029) with the demo-mode MissingDeviceIdException, the
        /// instance check (114, 115, 097) and the common licence check with a LicensingException.
        /// </summary>
        [Fact]
        public void FolderWithoutLicenceFileIsRefused()
        {
            string dir = TempDir();
            try
            {
                File.WriteAllText(Path.Combine(dir, "settings.xml"), "<settings />");
                var folders = new[] { dir };

                var missing = Assert.Throws<MissingDeviceIdException>(() =>
                    LicenseManager.CheckLicense(folders, DeviceId, "Test product", LicenseManager.DeviceType.Terminal));
                Assert.Equal(DeviceId, missing.TerminalId);
                Assert.Contains("демо-режиме", missing.Message);

                var instance = Assert.Throws<LicensingException>(() =>
                    LicenseManager.CheckLicense(folders, DeviceId, null, "", "", LicenseManager.DeviceType.Terminal, true));
                Assert.Contains("Не найдено ни одного файла лицензий", instance.Message);

                var common = Assert.Throws<LicensingException>(() => LicenseManager.CheckCommonLicense(folders, "Test product"));
                Assert.Contains("Не найдено ни одного файла лицензий", common.Message);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// A licence file shaped like a real one but unsigned or signed with another key: loading it fails
        /// the signature check, and the terminal it lists is granted by none of the checks — no licence for
        /// the product name or the instance (the "no device codes found" refusal, the listed terminal is not
        /// even offered as another licensed one) and no licensed devices for the statistics and print checks.
        /// </summary>
        [Theory]
        [InlineData("unsigned")]
        [InlineData("other key")]
        public void BadlySignedLicenceGrantsNothing(string variant)
        {
            string dir = TempDir();
            try
            {
                string file = Path.Combine(dir, "lic_test.xml");
                WriteBadLicence(file, variant);
                var folders = new[] { dir };

                var load = Assert.Throws<LicensingException>(() => LicenseManager.GetLicensingInfo(file));
                Assert.IsAssignableFrom<CryptographicException>(load.InnerException);

                var byName = Assert.Throws<MissingDeviceIdException>(() =>
                    LicenseManager.CheckLicense(folders, DeviceId, "Test product", LicenseManager.DeviceType.Terminal));
                Assert.Contains("Не обнаружено ни одного кода", byName.Message);

                var byInstance = Assert.Throws<MissingDeviceIdException>(() =>
                    LicenseManager.CheckLicense(folders, DeviceId, null, "", "", LicenseManager.DeviceType.Terminal, true));
                Assert.Contains("Не обнаружено ни одного кода", byInstance.Message);

                Assert.Empty(LicenseManager.GetLicensedDevices(folders, null, LicenseManager.DeviceType.Terminal));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// A licence names a PC by its hardware id, 32 hex digits as 001's ban list shows ("KIZ-" + id + "-" + GLN):
        /// under Mono, where WMI does not answer, the MD5 of the machine id the system keeps (where it keeps one), not of the PC's name,
        /// which a renamed PC could take from another.
        /// </summary>
        [Fact]
        public void KizDeviceIdCarriesTheMachinesHardwareId()
        {
            string deviceId = new CydaLix.LicenseService { Gln = "4600000000008" }.DeviceId;
            Assert.Matches("^KIZ-[0-9A-F]{32}-4600000000008$", deviceId);
            if (File.Exists("/etc/machine-id"))
                using (MD5 md5 = MD5.Create())
                    Assert.Equal(BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(File.ReadAllText("/etc/machine-id").Trim()))).Replace("-", ""), deviceId.Substring(4, 32));
        }
    }
}
