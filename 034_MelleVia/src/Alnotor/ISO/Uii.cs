using System;
using System.Text;
using MelleVia;

namespace Alnotor.ISO
{
	/// <summary>RFID-tag object identification. Depends on AFI attribute.</summary>
	public abstract class Uii : ObjectIdentity
	{
		private Afi afi;

		/// <summary>
		/// Represents a failed decode: Value returns the bracketed message, IsValid is false, and
		/// Encode returns no bytes.
		/// </summary>
		private class ErrorneousUii : Uii
		{
			public ErrorneousUii(string error)
				: base(Afi.Unknown)
			{
				this.errorString = "[" + error + "]";
				this.IsValid = false;
			}

			public override string Value
			{
				get { return this.errorString; }
			}

			public override byte[] Encode(bool alignToWords)
			{
				return new byte[0];
			}
		}

		/// <summary>Creates the object from string representing error. It will be considered invalid.</summary>
		/// <param name="error">Error message</param>
		public static Uii FromError(string error)
		{
			return new ErrorneousUii(error);
		}

		protected Uii(Afi afi)
		{
			this.AFI = afi;
		}

		/// <summary>Возвращает наименование типа данных, которое можно отобразить человеку.</summary>
		public override string GetTypeName()
		{
			return "UII";
		}

		/// <summary>Application family identifier of the input barcode\RFID</summary>
		public Afi AFI
		{
			get { return this.afi; }
			internal set { this.afi = value; }
		}


		/// <summary>Decodes UII from representation in HEX format.</summary>
		/// <param name="bytes">Byte representation of UII identifier.</param>
		public static Uii Decode(byte[] bytes)
		{
			return Decode(bytes, Afi.Unknown, false);
		}

		/// <summary>Decodes UII from representation in HEX format.</summary>
		/// <param name="hexUII">UII hex string.</param>
		public static Uii Decode(string hexUII)
		{
			return Decode(hexUII, false);
		}

		/// <summary>Decodes UII from representation in HEX format.</summary>
		/// <param name="hexUII">UII hex string.</param>
		/// <param name="throwException">Flag that allows this method to throw exception on error.</param>
		public static Uii Decode(string hexUII, bool throwException)
		{
			return Decode(hexUII, Afi.Unknown, throwException);
		}

		/// <summary>Decodes UII from representation in HEX format.</summary>
		/// <param name="hexUII">UII hex string.</param>
		/// <param name="afi">Application family identifier.</param>
		/// <param name="throwException">Flag that allows this method to throw exception on error.</param>
		public static Uii Decode(string hexUII, Afi afi, bool throwException)
		{
			byte[] bytes = HexString.GetBytes(hexUII);
			return Decode(bytes, afi, throwException);
		}

		/// <summary>Decodes UII from representation in HEX format.</summary>
		/// <param name="bytes">Byte representation of UII identifier.</param>
		/// <param name="afi">Application family identifier.</param>
		/// <param name="throwException">Flag that allows this method to throw exception on error.</param>
		public static Uii Decode(byte[] bytes, Afi afi, bool throwException)
		{
			// With throwException false, every failure, including an unsupported data format,
			// comes back as an invalid Uii instead of an exception.
			try
			{
				MemoryBank memoryBank = MemoryBank.Decode(bytes);

				if (!memoryBank.IsValid)
					return FromError(memoryBank.ErrorString);

				// Only the ISO 28560 data format is decoded; any other format throws
				// NotSupportedException, which the catch below then handles.
				if (memoryBank.DSFID.DataFormat == MemoryBank.BinaryCoding.DSFID.dataFormat.iso28560)
					return LibraryUii.Decode(memoryBank, afi);
				
				throw new NotSupportedException();
			}
			catch (Exception exc)
			{
				if (throwException)
					throw;
				else
					return FromError(exc.Message);
			}
		}

		/// <summary>Определяет, равен ли заданный объект данному объекту.</summary>
		public override bool Equals(object obj)
		{
			Uii uii = obj as Uii;
			if (uii == null)
				return base.Equals(obj);
			return string.Equals(uii.Value, this.Value, StringComparison.InvariantCultureIgnoreCase);
		}

		/// <summary>Возвращает значение идентификационной строки.</summary>
		public abstract string Value { get; }
	}

	/// <summary>Класс, представляющий объект библиотечного UII28560.</summary>
	public class LibraryUii : Uii
	{
		/// <summary> Library UII as defined in ISO 28560-1:2007
		/// </summary>
		public LibraryUii(string itemIdentifier)
			: this(itemIdentifier, null, null, Afi.Library)
		{
		}

		/// <summary> Library UII as defined in ISO 28560-1:2007
		/// </summary>
		public LibraryUii(string itemIdentifier, string isil)
				: this(itemIdentifier, isil, null, Afi.Library)
		{
		}

		/// <summary> Library UII as defined in ISO 28560-1:2007
		/// </summary>
		public LibraryUii(string itemIdentifier, string isil, Afi afi)
				: this(itemIdentifier, isil, null, afi)
		{
		}

		/// <summary> Library UII as defined in ISO 28560-1:2007
		/// </summary>
		public LibraryUii(string itemIdentifier, string isil, TypeOfUsage tou, Afi afi)
			: base(afi)
		{
			this.PrimaryItemIdentifier = itemIdentifier;
			this.ISIL = isil;
			this.TypeOfUsage = tou;

			// An item without an identifier is marked invalid and Encode then writes nothing. ISIL
			// and type of usage may be absent.
			this.IsValid = !string.IsNullOrEmpty(itemIdentifier);
		}

		/// <summary>Возвращает наименование типа данных, которое можно отобразить человеку.</summary>
		public override string GetTypeName()
		{
			return SR.UII_LibraryItem;
		}

		/// <summary>Item identifier</summary>
		public string PrimaryItemIdentifier { get; set; }

		/// <summary>ISIL</summary>
		public string ISIL { get; set; }

		/// <summary>Type of usage</summary>
		public TypeOfUsage TypeOfUsage { get; set; }

		/// <summary>Текст UII: ISIL, идентификатор и тип применения через '+'.</summary>
		public override string Value
		{
			// Empty parts are left out along with their separator. Example: ISIL "X", no
			// identifier, no type of usage gives "X".
			get
			{
				StringBuilder str = new StringBuilder();

				if (!string.IsNullOrEmpty(this.ISIL))
					str.Append(this.ISIL);

				if (!string.IsNullOrEmpty(this.PrimaryItemIdentifier))
				{
					if (str.Length > 0)
						str.Append('+');
					str.Append(this.PrimaryItemIdentifier);
				}

				if (this.TypeOfUsage != null)
				{
					if (str.Length > 0)
						str.Append('+');
					str.Append(this.TypeOfUsage.UsageDescription);
				}

				return str.ToString();
			}
		}

		/// <summary>
		/// The primary identifier is always written; ISIL and type of usage are written only when
		/// present.
		/// </summary>
		public override byte[] Encode(bool alignToWords)
		{
			if (!this.IsValid)
				return new byte[0];

			MemoryBank memoryBank = new MemoryBank(
				new MemoryBank.BinaryCoding.DSFID
				{
					AccessMethod = MemoryBank.BinaryCoding.DSFID.accessMethod.nonDirectory,
					DataFormat = MemoryBank.BinaryCoding.DSFID.dataFormat.iso28560
				});

			memoryBank.DataElements[RelativeOids.ISO28560.PrimaryItemIdentifier] = this.PrimaryItemIdentifier;
			if (!string.IsNullOrEmpty(this.ISIL))
				memoryBank.DataElements[RelativeOids.ISO28560.ISIL_OwnerInstitution] = this.ISIL;
			if (this.TypeOfUsage != null)
				memoryBank.DataElements[RelativeOids.ISO28560.TypeOfUsage] = this.TypeOfUsage.FullCode.ToString("X2");
			return memoryBank.Encode(alignToWords);
		}

		internal static LibraryUii Decode(MemoryBank memoryBank, Afi afi)
		{
			string itemId = memoryBank.DataElements[RelativeOids.ISO28560.PrimaryItemIdentifier];
			string isil = memoryBank.DataElements[RelativeOids.ISO28560.ISIL_OwnerInstitution];
			// Validity is decided by the constructor from the identifier read here.
			LibraryUii uii = new LibraryUii(itemId, isil, afi);

			string typeOfUsage = memoryBank.DataElements[RelativeOids.ISO28560.TypeOfUsage];
			if (!string.IsNullOrEmpty(typeOfUsage))			
				uii.TypeOfUsage = TypeOfUsage.Get(byte.Parse(typeOfUsage, System.Globalization.NumberStyles.HexNumber));
			return uii;
		}
	}
}
