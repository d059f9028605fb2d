using System.ComponentModel.DataAnnotations;
using MelleVia.KIZ.DB.Abstract;

namespace MelleVia.KIZ.DB
{
    /// <summary>
    /// One synchronisation record links a KIZ instance and its dress model to the sync session it
    /// came from.
    /// </summary>
    public class GismStokedMarkedKizSyncItem : ILogTrackerEntity
    {
        /// <summary>
        /// Id.
        /// </summary>
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// Кисовский экземпляр.
        /// </summary>
        public KIZEntity Kiz { get; set; }

        /// <summary>
        /// Экземпляр модели.
        /// </summary>
        public DressModel DressModel { get; set; }

        /// <summary>
        /// Сеанс синхронизации.
        /// </summary>
        public GismStokedMarkedKizSyncSession SyncSession { get; set; }
    }
}
