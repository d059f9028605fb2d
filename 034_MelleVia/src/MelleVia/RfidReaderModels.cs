/*
 * Supplies built-in reader models as shared instances: one builds a virtual reader for a url, the
 * other probes the url to choose a model and then builds that model's reader.
 */
namespace MelleVia
{
    /// <summary>
    /// Контейнер для уже существующих и поддерживаемых SDK реализаций
    /// </summary>
    public static class RfidReaderModels
    {
        #region ReaderModel
        internal class VirtualRfidModel: RfidReaderModel
        {
            public override string Manufacturer { get { return "Alnotor"; } }
            public override string Name { get { return "virtual"; } }

            public override RfidReader CreateReader(string url)
            {
                return new VirtualRfidReader(url);
            }
        }
        #endregion ReaderModel

        #region Auto Determine
        internal class AutoDetermineModel: RfidReaderModel
        {
            public override string Manufacturer { get { return "Unknown"; } }
            public override string Name { get { return "Auto"; } }

            public override RfidReader CreateReader(string url)
            {
                var determinedModel = RfidReader.DetermineReaderModel(url, true);
                
                // If detection hands back an automatic model again, calling its CreateReader would
                // only repeat the same probe, so a proxy reader is built for the url instead.
                if (determinedModel is AutoDetermineModel)
                    return new ProxyRfidReader(url);
                else
                    return determinedModel.CreateReader(url);
            }

        }
        #endregion Auto Determine

        /// <summary>
        /// Created once, when the class is first initialized, and shared by every caller.
        /// </summary>
        internal static readonly RfidReaderModel         VirtualModel = new VirtualRfidModel();
        internal static readonly AutoDetermineModel      Auto         = new AutoDetermineModel();
        
    }
}
