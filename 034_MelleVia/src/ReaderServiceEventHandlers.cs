using System.CodeDom.Compiler;
using System.ComponentModel;

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void AddReaderCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void DeleteReaderCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void GetObjectEventsCompletedEventHandler(object sender, GetObjectEventsCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void GetReaderCompletedEventHandler(object sender, GetReaderCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void GetReaderModesCompletedEventHandler(object sender, GetReaderModesCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void GetReadersCompletedEventHandler(object sender, GetReadersCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void PingCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void ReaderConnectCompletedEventHandler(object sender, ReaderConnectCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void ReaderDisableAntennaCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void ReaderDisconnectCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void ReaderDisplayNameCompletedEventHandler(object sender, ReaderDisplayNameCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void ReaderEnableAntennaCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void ReaderEventGetTimeoutCompletedEventHandler(object sender, ReaderEventGetTimeoutCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void ReaderGetCapabilitiesCompletedEventHandler(object sender, ReaderGetCapabilitiesCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void ReaderGetEventsCompletedEventHandler(object sender, ReaderGetEventsCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void ReaderGetTagsCompletedEventHandler(object sender, ReaderGetTagsCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void ReaderIdCompletedEventHandler(object sender, ReaderIdCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void ReaderIsConnectedCompletedEventHandler(object sender, ReaderIsConnectedCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void ReaderLookupTagsBeginCompletedEventHandler(object sender, ReaderLookupTagsBeginCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void ReaderLookupTagsCompletedEventHandler(object sender, ReaderLookupTagsCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void ReaderLookupTagsEndCompletedEventHandler(object sender, ReaderLookupTagsEndCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void ReaderLookupTagsInProgressCompletedEventHandler(object sender, ReaderLookupTagsInProgressCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void ReaderLookupTagsTimeCompletedEventHandler(object sender, ReaderLookupTagsTimeCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void ReaderReadEPCUIICompletedEventHandler(object sender, ReaderReadEPCUIICompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void ReaderReadRESERVEDCompletedEventHandler(object sender, ReaderReadRESERVEDCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void ReaderReadTIDCompletedEventHandler(object sender, ReaderReadTIDCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void ReaderReadTIDsCompletedEventHandler(object sender, ReaderReadTIDsCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void ReaderReadUSERCompletedEventHandler(object sender, ReaderReadUSERCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void ReaderReadUSERsCompletedEventHandler(object sender, ReaderReadUSERsCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void ReaderSetGPIOStatusCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void ReaderSetTransmitPowerCompletedEventHandler(object sender, ReaderSetTransmitPowerCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void ReaderWriteEPCUIICompletedEventHandler(object sender, AsyncCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void ReaderWriteEPCUIIforTIDCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void ReaderWriteEpcUiiWithBankCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void RegisterKnownObjectCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void RegisterKnownObjectsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void RegisterKnownObjectsWithInfoCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void RestartCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void ReturnCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void SellCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void StartCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void StopCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
