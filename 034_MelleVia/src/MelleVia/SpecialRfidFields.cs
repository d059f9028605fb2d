using System;
using Alnotor.Collections;
using MelleVia.BinaryCoding;
using MelleVia.GS1;
using MelleVia.ISO;
using MelleVia.ANSI;


namespace MelleVia
{
	internal static class SpecialRfidFields
	{
		#region UiiTypeRfidField

		internal class UiiTypeRfidField : KnownRfidField
		{
			public UiiTypeRfidField()
				: base(
					"uii.type",
					RfidBankId.EPC,
					0x20,
					8,
					new RfidCommandWhereParam("pc.toggle", true)
				)
			{ }

			/// <summary>
			/// Для отдельных моделей, например, ISO-Library, нам гарантирован только привязанный AFI - в этом случае ISO-Library лучше прятать под AFI.
			/// Для таких моделей своего toggle-а не достать
			/// </summary>
			public override int Priority
			{
				get { return 100; }
			}


			/// <summary>
			/// Any identity that is not Epc, LibraryUii or AnsiUii, null included, reports
			/// typeof(Uii).
			/// </summary>
			public override object GetValue(RfidTag tag)
			{
				if (tag.Identity is Epc) {
					return typeof(Epc);
				} else if (tag.Identity is LibraryUii) {
					return typeof(LibraryUii);
				} else if (tag.Identity is AnsiUii) {
					return typeof(AnsiUii);
				} else {
					return typeof(Uii);
				}
			}

			/// <summary>
			/// Only LibraryUii and AnsiUii can be set. Each replaces the whole identity with an
			/// empty one. Epc, Uii and anything else throw NotSupportedException.
			/// </summary>
			public override void SetValue(RfidTag tag, object value)
			{
				if (value == typeof(LibraryUii)) {
					tag.Identity = new LibraryUii((String)null);
				} else if (value == typeof(AnsiUii)) {
					tag.Identity = new AnsiUii();
				} else {
					throw new NotSupportedException();
				}
			}

			/// <summary>
			/// Writes a single bit: false for Epc and true for every other value, null included.
			/// </summary>
			public override void Encode(BitStream stream, object value)
			{
				if (value == typeof(Epc)) {
					stream.Write(false);
				} else {
					stream.Write(true);
				}
			}

			public override object Decode(BitStream stream)
			{
				return null;
			}
		}
		#endregion

		#region EpcSchemeRfidField
		internal class EpcSchemeRfidField : KnownRfidField
		{
			public EpcSchemeRfidField()
				: base(
					"epc.scheme",
					RfidBankId.EPC,
					0x0F0,			// 240
					2,
					new RfidCommandWhereParam("epc.toggle", true)
				)
			{ }

			/// <summary>
			/// Для отдельных моделей, например, ISO-Library, нам гарантирован только привязанный AFI - в этом случае ISO-Library лучше прятать под AFI.
			/// Для таких моделей своего toggle-а не достать
			/// </summary>
			public override int Priority
			{
				get { return 100; }
			}


			/// <summary>
			/// Epc schemes not listed here, and identities that are not Epc, report typeof(Epc).
			/// </summary>
			public override object GetValue(RfidTag tag)
			{
				if (tag.Identity is Epc.Sgtin) {
					return typeof(Epc.Sgtin);
				} else if (tag.Identity is Epc.Sscc) {
					return typeof(Epc.Sscc);
				} else if (tag.Identity is Epc.Giai) {
					return typeof(Epc.Giai);
				} else if (tag.Identity is Epc.Gdti) {
					return typeof(Epc.Gdti);
				} else {
					return typeof(Epc);
				}
			}

			/// <summary>
			/// Only the four listed schemes can be set, each as an empty identity. Anything else,
			/// typeof(Epc) included, throws NotSupportedException.
			/// </summary>
			public override void SetValue(RfidTag tag, object value)
			{
				if (value == typeof(Epc.Sgtin)) {
					tag.Identity = new Epc.Sgtin();

				} else if (value == typeof(Epc.Sscc)) {
					tag.Identity = new Epc.Sscc();

				} else if (value == typeof(Epc.Giai)) {
					tag.Identity = new Epc.Giai();

				} else if (value == typeof(Epc.Gdti)) {
					tag.Identity = new Epc.Gdti();

				} else {
					throw new NotSupportedException();
				}
			}

			public override void Encode(BitStream stream, object value)
			{
				// Nothing to do: UiiTypeRfidField will do it
			}

			public override object Decode(BitStream stream)
			{
				return null;
			}
		}
		#endregion
	}
}
