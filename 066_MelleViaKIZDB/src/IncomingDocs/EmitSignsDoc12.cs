/*
 * Data entities for a sign emission document and its positions, each row identified by a [Key] Id.
 * The document holds its creation, intended use and intended circulation dates plus EmitOrderId,
 * and owns its positions through Positions. Each position points back through Parent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using MelleVia.KIZ.DB.Abstract;
using MelleVia.KIZ.DB.Documents;
using MelleVia.KIZ.DB.Helpers;
using MelleVia.KIZ.DB.ReferenceBooks;

namespace MelleVia.KIZ.DB.IncomingDocs
{
	public class EmitSignsDoc12 : ILogTrackerEntity
	{
		#region ILogTrackerEntity

		[Key]
		public int Id { get; set; }

		#endregion

		public DateTime CreateDateTime { get; set; }

		public int EmitOrderId { get; set; }

		/// <summary>
		/// Дата намерения использования
		/// </summary>
		public DateTime EmitDate { get; set; }

		/// <summary>
		/// Дата намерения ввода в оборот
		/// </summary>
		public DateTime SendDate { get; set; }

		/// <summary>
		/// Not initialized here, so it stays null until it is assigned or loaded.
		/// </summary>
		public virtual ICollection<EmitSignsDoc12Position> Positions { get; set; }
	}

	public class EmitSignsDoc12Position
	{
		[Key]
		public int Id { get; set; }

		public int TnvedCode { get; set; }

		public int SignType { get; set; }

		public int OriginId { get; set; }

		public int SignInitialType { get; set; }

		public int SignSizeType { get; set; }

		/// <summary>
		/// MaxLength caps the length of each of these strings, and longer values fail validation.
		/// </summary>
		[MaxLength(20)]
		public string SignNum { get; set; }

		[MaxLength(40)]
		public string SignTID { get; set; }

		[MaxLength(20)]
		public string SignGtin { get; set; }

		[MaxLength(96)]
		public string Gs1Sgtin { get; set; }

		public bool IsUnify { get; set; }

		public EmitSignsDoc12 Parent { get; set; }
	}
}
