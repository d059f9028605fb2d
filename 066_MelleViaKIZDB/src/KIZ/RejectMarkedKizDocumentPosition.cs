/*
 * Mirrors RejectKizDocumentPosition, but its required parent is a RejectMarkedKizDocument; each
 * row pairs one KIZEntity with a RejectType.
 */
using System.ComponentModel.DataAnnotations;
using System.Data.SqlTypes;

namespace MelleVia.KIZ.DB.KIZ
{
	public class RejectMarkedKizDocumentPosition
	{
		[Key]
		public int Id { get; set; }

		[Required]
		public RejectMarkedKizDocument RejectMarkedKizDocument { get; set; }

		public KIZEntity Kiz { get; set; }

		public RejectType RejectType { get; set; }
	}
}
