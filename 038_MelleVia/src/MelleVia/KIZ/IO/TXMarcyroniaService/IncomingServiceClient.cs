namespace MelleVia.KIZ.IO.TXMarcyroniaService {
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    /// <summary>
    /// The WCF client of IIncomingService; its endpoint comes from the "TXMarcyroniaService.IIncomingService" client endpoint of the host's configuration.
    /// </summary>
    public partial class IncomingServiceClient : ClientBase<IIncomingService>, IIncomingService {

        public IncomingServiceClient() {
        }

        public Message CommunicateMessage(Message request) {
            return base.Channel.CommunicateMessage(request);
        }
    }
}
