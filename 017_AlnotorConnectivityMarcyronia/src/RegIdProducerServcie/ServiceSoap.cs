namespace Alnotor.Connectivity.Marcyronia.RegIdProducerServcie {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="RegIdProducerServcie.ServiceSoap")]
    public interface ServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/Authorize", ReplyAction="*")]
        Alnotor.Connectivity.Marcyronia.RegIdProducerServcie.AuthorizeResponse Authorize(Alnotor.Connectivity.Marcyronia.RegIdProducerServcie.AuthorizeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/Authorize", ReplyAction="*")]
        System.Threading.Tasks.Task<Alnotor.Connectivity.Marcyronia.RegIdProducerServcie.AuthorizeResponse> AuthorizeAsync(Alnotor.Connectivity.Marcyronia.RegIdProducerServcie.AuthorizeRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetRegistrationId", ReplyAction="*")]
        Alnotor.Connectivity.Marcyronia.RegIdProducerServcie.GetRegistrationIdResponse GetRegistrationId(Alnotor.Connectivity.Marcyronia.RegIdProducerServcie.GetRegistrationIdRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetRegistrationId", ReplyAction="*")]
        System.Threading.Tasks.Task<Alnotor.Connectivity.Marcyronia.RegIdProducerServcie.GetRegistrationIdResponse> GetRegistrationIdAsync(Alnotor.Connectivity.Marcyronia.RegIdProducerServcie.GetRegistrationIdRequest request);
    }
}
