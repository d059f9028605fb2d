/*
 * Single-method contract that sends a CydaLixStat, with an ILog passed in for logging.
 */
namespace MelleVia.KIZ.IO
{
    using Alnotor.Core;

    public interface IAlnotorInteractionService
    {
        void SendStat(CydaLixStat stat, ILog log);
    }
}
