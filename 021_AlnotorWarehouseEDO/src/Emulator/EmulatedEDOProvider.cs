/*
 * Emulated cryptography returns fixed placeholder bytes instead of doing any work. Decrypting and
 * signing both return the bytes of the text "EMULATOR". GetCertificates yields two emulated
 * certificates, built with 0 and 1, each tagged with device serial "EMULATED". IsPrefferedFor
 * recognises certificates by that same serial, so certificates from this provider match back to
 * it. The stop, pre-stop and update calls hold no state.
 */
using System.Collections.Generic;
using System.Text;
using Alnotor.Warehouse.EDO;

namespace Alnotor.Warehouse.EDO.Emulator
{
    /// <summary>
    /// Эмуляция взаимодействия с оператором ЭДО
    /// </summary>
    class EmulatedEDOProvider
    {
        public EmulatedEDOProvider()
        {

        }
    }

    public class EmulatedSecurityProvider : ISecurityProvider
    {
        #region Implementation of ISecurityProvider
        public byte[] DecryptCmsEnvelopedData(byte[] cmsEnvelopedData, CertificateInfo certificate, byte[] pin)
        {
            // All arguments are ignored, so any input, including null, gives the same result.
            return Encoding.Default.GetBytes("EMULATOR");
        }

        public byte[] CreatePKCS7Sign(byte[] data, CertificateInfo certificate, byte[] pin)
        {
            return Encoding.Default.GetBytes("EMULATOR");
        }

        public IList<CertificateInfo> GetCertificates()
        {
            var ret = new List<CertificateInfo>();
            CertificateInfo cert = new EmulatedCertificate(0);
            cert.DeviceSerial = "EMULATED";
            cert.Certificate = Encoding.Default.GetBytes("EMULATOR");
            ret.Add(cert);
            cert = new EmulatedCertificate(1);
            cert.DeviceSerial = "EMULATED";
            cert.Certificate = Encoding.Default.GetBytes("EMULATOR");
            ret.Add(cert);
            return ret;
        }

        /// <summary>
        /// Название провайдера
        /// </summary>
        public string Name { get { return "Emulator"; } }

        public bool IsPrefferedFor(CertificateInfo certificate)
        {
            // Must stay equal to the serial set in GetCertificates; a null certificate throws on
            // member access.
            return certificate.DeviceSerial == "EMULATED";
        }

        public void StopAll()
        {

        }

        public bool GetUpdated()
        {
            // False reports that no profile update took place.
            return false;
        }

        public void PreStopAll()
        {
            
        }
        #endregion
    }
}
