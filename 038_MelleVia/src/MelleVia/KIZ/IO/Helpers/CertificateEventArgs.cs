/*
 * Carries the outcome of a certificate lookup: whether one was found, and its thumbprint, which is
 * empty when none was.
 */
using System;

namespace MelleVia.KIZ.IO.Helpers
{
	public class CertificateEventArgs : EventArgs
	{
		public bool Ok
		{
			get;
			private set;
		}

		public string Thumbprint
		{
			get;
			private set;
		}

		public CertificateEventArgs(bool ok, string thumbprint)
		{
			Ok = ok;
			Thumbprint = thumbprint;
		}
	}
}
