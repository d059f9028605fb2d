using System.Collections.Generic;
using System.Text;

namespace MelleVia
{
	public class RfidReadBitsField : RfidReadField
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RfidReadBitsField"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="bankId">The bank id.</param>
		/// <param name="from">From.</param>
		/// <param name="length">The length.</param>
		public RfidReadBitsField(string name, RfidTagBankId bankId, uint from, uint length)
			: base(name, bankId, from, length)
		{
		}

		public override string ToString()
		{
			StringBuilder result = new StringBuilder();
			if (FieldName != null) result.Append(FieldName).Append(' ').Append('=').Append(' ');
			// Default and Hex share the value 0, so hex fields print no mode prefix.
			if (ConvertTo != RfidArgsConvertion.Default) result.Append('(').Append(ConvertTo.ToString().ToLower()).Append(')');

			result.Append(base.ToString());
			return result.ToString();
		}
	}

	public class RfidReadKnownField : RfidReadField
	{
		/// <summary>
		/// Shared by all instances; a later field with the same name replaces the earlier entry.
		/// </summary>
		private static Dictionary<string, RfidReadKnownField> lookup = new Dictionary<string, RfidReadKnownField>();

		/// <summary>
		/// Initializes a new instance of the <see cref="RfidReadKnownField"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="bankId">The bank id.</param>
		/// <param name="from">From.</param>
		/// <param name="length">The length.</param>
		public RfidReadKnownField(string name, RfidTagBankId bankId, uint from, uint length)
			: base(name, bankId, from, length)
		{
			// Entries are never removed, so every constructed field stays reachable by name; a
			// null name throws here.
			lookup[name] = this;
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			return FieldName;
		}
		/// <summary>
		/// Gets the field by name.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns></returns>
		public static RfidReadKnownField GetField(string name)
		{
			RfidReadKnownField result;
			if (lookup.TryGetValue(name, out result))
				return result;
			// Unknown names give null rather than throwing.
			return null;
		}
	}
}
