namespace MelleVia.KIZ.IO.RXMarcyroniaService {
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    /// <summary>
    /// The WCF client of IOutgoingService; its endpoint comes from the "RXMarcyroniaService.IOutgoingService" client endpoint of the host's configuration.
    /// </summary>
    public partial class OutgoingServiceClient : ClientBase<IOutgoingService>, IOutgoingService {

        public OutgoingServiceClient() {
        }

        public Message CommunicateMessage(Message request) {
            return base.Channel.CommunicateMessage(request);
        }
    }
}
