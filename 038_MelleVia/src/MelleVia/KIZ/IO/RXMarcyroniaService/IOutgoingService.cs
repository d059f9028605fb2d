namespace MelleVia.KIZ.IO.RXMarcyroniaService {
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="RXMarcyroniaService.IOutgoingService")]
    public interface IOutgoingService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOutgoingService/CommunicateMessage", ReplyAction="http://tempuri.org/IOutgoingService/CommunicateMessageResponse")]
        System.ServiceModel.Channels.Message CommunicateMessage(System.ServiceModel.Channels.Message request);
    }
}
