namespace MelleVia.KIZ.IO.TXMarcyroniaService {
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="TXMarcyroniaService.IIncomingService")]
    public interface IIncomingService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIncomingService/CommunicateMessage", ReplyAction="http://tempuri.org/IIncomingService/CommunicateMessageResponse")]
        System.ServiceModel.Channels.Message CommunicateMessage(System.ServiceModel.Channels.Message request);
    }
}
