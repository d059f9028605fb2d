/*
 * Byte-backed turnover kinds, each carrying a Russian display label in its Description attribute.
 */
namespace MelleVia.KIZ.DB.Moves {

	using System.ComponentModel;

	/// <summary>
	/// Numbering starts at 1, so a zero value matches no member.
	/// </summary>
	public enum TurnoverTypeEnum : byte {

		[Description("Продажа")]
		Sale            = 1,

		[Description("Комиссия")]
		Commission      = 2,

		[Description("Агентский договор")]
		AgencyContract  = 3,

		[Description("Прочее")]
		Other           = 4
	}

}
