/*
 * Finds a certificate in the current user's personal store by thumbprint and falls back to a
 * single-selection dialog over that store when nothing matches. GetCerteficate writes the chosen
 * certificate's thumbprint back through its ref parameter so the caller can keep it.
 * ThrowIfCertificateIsNull then raises CertificateSelected with the outcome, and throws
 * CertificateNotFoundedException when no certificate was found. Subscribers are therefore told
 * about failures as well as successes.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace MelleVia.KIZ.IO.Helpers
{
	public static class CertificateHelper
	{
		public static event EventHandler<CertificateEventArgs> CertificateSelected;

		public static X509Certificate2 SelectCertificate(StoreName store, StoreLocation location, string windowTitle, string windowMsg)
		{
			X509Certificate2 certificate = null;
			X509Store store2 = new X509Store(store, location);
			store2.Open(OpenFlags.ReadOnly);
			// When the user picks nothing, the returned collection is empty and the method returns
			// null.
			X509Certificate2Collection collection = X509Certificate2UI.SelectFromCollection(store2.Certificates, windowTitle, windowMsg, X509SelectionFlag.SingleSelection);
			if (collection.Count > 0)
			{
				X509Certificate2Enumerator enumerator = collection.GetEnumerator();
				enumerator.MoveNext();
				certificate = enumerator.Current;
			}
			store2.Close();
			return certificate;
		}

		public static X509Certificate2 GetCerteficate(ref string thumbprint)
		{
			if (thumbprint == null)
			{
				thumbprint = string.Empty;
			}
			X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
			store.Open(OpenFlags.ReadOnly);
			// validOnly is false, so expired or untrusted certificates still match.
			X509Certificate2 x509Certificate2 = store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false).OfType<X509Certificate2>().FirstOrDefault();
			store.Close();
			if (x509Certificate2 == null)
			{
				x509Certificate2 = SelectCertificate(StoreName.My, StoreLocation.CurrentUser, "CERTIFICATE_SELECT_DIALOG_TITLE", "CERTIFICATE_SELECT_DIALOG_MSG");
				if (x509Certificate2 != null)
				{
					thumbprint = x509Certificate2.Thumbprint;
				}
			}
			ThrowIfCertificateIsNull(x509Certificate2);
			return x509Certificate2;
		}

		private static void ThrowIfCertificateIsNull(object certificate)
		{
			CertificateEventArgs certificateEventArgs;
			if (certificate != null)
			{
				certificateEventArgs = new CertificateEventArgs(true, ((X509Certificate2)certificate).Thumbprint);
			}
			else
			{
				certificateEventArgs = new CertificateEventArgs(false, "");
			}
			// The handler is copied to a local so that an unsubscribe between the check and the
			// call cannot leave it null. The sender is null because the class is static.
			EventHandler<CertificateEventArgs> certificateSelected = CertificateSelected;
			if (certificateSelected != null)
			{
				certificateSelected(null, certificateEventArgs);
			}
			if (!certificateEventArgs.Ok)
			{
				throw new CertificateNotFoundedException("CERTIFICATE_NOT_FOUND_ERROR");
			}
		}
	}
}
