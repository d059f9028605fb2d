using System;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    ///     Represents the interface(object) to Service Web Server
    /// </summary>
    public partial class DataStorage : SoapHttpClientProtocol, Alnotor.Security.IDeviceIdSource
    {
        /// <summary>
        /// Sends the identity lookup synchronously and blocks until the reply arrives. With wrapped
        /// literal style the six arguments travel inside one element named after the operation in
        /// the request namespace, and the first attribute value becomes the SOAPAction header. The
        /// two bool flags go out as XML booleans, and the two class-id strings are passed through
        /// exactly as given, with no splitting or checking on the client side.
        /// </summary>
        [SoapDocumentMethod("http://alnotor.ru/EasyWarehouse/GetProductsByIdentity", RequestNamespace = "http://alnotor.ru/EasyWarehouse", ResponseNamespace = "http://alnotor.ru/EasyWarehouse", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetProductsByIdentity(string identity, bool ignoreBaseBarcodes, bool quickSearch, string inclClassIdsStr, string exclClassIdsStr, string deviceInfoXml)
        {
            // The array order must match this method's parameter order, because Invoke serializes
            // the values by position against the declared parameters. Swapping identity and a flag
            // here would put values under the wrong element names or make serialization fail.
            object[] results = this.Invoke("GetProductsByIdentity", new object[] {
                        identity,
                        ignoreBaseBarcodes,
                        quickSearch,
                        inclClassIdsStr,
                        exclClassIdsStr,
                        deviceInfoXml});
            // Invoke returns the reply values with the return value first, so index zero holds the
            // result string. A SOAP fault is raised as an exception from Invoke before this line
            // runs.
            return ((string)(results[0]));
        }

        /// <summary>
        /// Starts the same lookup without blocking. The callback runs when the call completes, and
        /// asyncState is handed back through the IAsyncResult unchanged. The operation name string
        /// must stay identical to the synchronous method's name, because that is where the SOAP
        /// metadata for this request comes from.
        /// </summary>
        public System.IAsyncResult BeginGetProductsByIdentity(string identity, bool ignoreBaseBarcodes, bool quickSearch, string inclClassIdsStr, string exclClassIdsStr, string deviceInfoXml, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("GetProductsByIdentity", new object[] {
                        identity,
                        ignoreBaseBarcodes,
                        quickSearch,
                        inclClassIdsStr,
                        exclClassIdsStr,
                        deviceInfoXml}, callback, asyncState);
        }

        /// <summary>
        /// Completes a lookup started by BeginGetProductsByIdentity and must receive that call's
        /// IAsyncResult. EndInvoke waits if the call is still running and rethrows any fault or
        /// transport failure from the request here.
        /// </summary>
        public string EndGetProductsByIdentity(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            // As on the synchronous path, element zero of the result array is the string return
            // value.
            return ((string)(results[0]));
        }

        /// <summary>
        /// Looks up a product by a code. The onlyBase flag is sent as a boolean element between the
        /// code and the device info, and the whole reply comes back as one string.
        /// </summary>
        [SoapDocumentMethod("http://alnotor.ru/EasyWarehouse/GetProductFindByMarkingAndId", RequestNamespace = "http://alnotor.ru/EasyWarehouse", ResponseNamespace = "http://alnotor.ru/EasyWarehouse", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetProductFindByMarkingAndId(string code, bool onlyBase, string deviceInfoXml)
        {
            // Three values in declared order: code, then onlyBase, then deviceInfoXml.
            object[] results = this.Invoke("GetProductFindByMarkingAndId", new object[] {
                        code,
                        onlyBase,
                        deviceInfoXml});
            return ((string)(results[0]));
        }

        /// <summary>
        /// Asynchronous start of the marking-and-id lookup. Pass the returned IAsyncResult to
        /// EndGetProductFindByMarkingAndId and not to another End method, because each End casts
        /// its result to the type its own operation returns.
        /// </summary>
        public System.IAsyncResult BeginGetProductFindByMarkingAndId(string code, bool onlyBase, string deviceInfoXml, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("GetProductFindByMarkingAndId", new object[] {
                        code,
                        onlyBase,
                        deviceInfoXml}, callback, asyncState);
        }

        /// <summary>
        /// Blocks until the marking lookup finishes if it has not already, then returns its string
        /// reply or rethrows its failure.
        /// </summary>
        public string EndGetProductFindByMarkingAndId(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <summary>
        /// Uploads one string payload and expects no return value. For a void operation, Invoke's
        /// result array carries nothing to read, so success is signalled only by the absence of an
        /// exception.
        /// </summary>
        [SoapDocumentMethod("http://alnotor.ru/EasyWarehouse/SetProductsBook", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void SetProductsBook(string xml)
        {
            // The single payload is wrapped in a one-element array, because Invoke always takes
            // its arguments as an object array.
            this.Invoke("SetProductsBook", new object[] {
                        xml});
        }
        /// <summary>
        /// The asynchronous upload follows the same pattern as the value-returning operations. Its
        /// completion carries no data, but EndSetProductsBook still has to be called to learn
        /// whether the upload failed.
        /// </summary>
        public System.IAsyncResult BeginSetProductsBook(string xml, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("SetProductsBook", new object[] {
                        xml}, callback, asyncState);
        }

        /// <summary>
        /// Calling EndInvoke here surfaces a fault from the upload. Skipping this call leaves any
        /// failure unobserved.
        /// </summary>
        public void EndSetProductsBook(System.IAsyncResult asyncResult)
        {
            this.EndInvoke(asyncResult);
        }

        /// <summary>
        /// Sends one payload under the SetProduct operation. On the client it differs from
        /// SetProducts and SetProductsBook only in the operation name and SOAPAction, so that name
        /// alone selects which server handler receives the string.
        /// </summary>
        [SoapDocumentMethod("http://alnotor.ru/EasyWarehouse/SetProduct", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void SetProduct(string xml)
        {
            this.Invoke("SetProduct", new object[] {
                        xml});
        }
        /// <summary>
        /// Asynchronous form of SetProduct. Collect it with EndSetProduct.
        /// </summary>
        public System.IAsyncResult BeginSetProduct(string xml, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("SetProduct", new object[] {
                        xml}, callback, asyncState);
        }

        public void EndSetProduct(System.IAsyncResult asyncResult)
        {
            this.EndInvoke(asyncResult);
        }

        /// <summary>
        /// Same shape as SetProduct: one string argument and no reply value, sent under its own
        /// operation name.
        /// </summary>
        [SoapDocumentMethod("http://alnotor.ru/EasyWarehouse/SetProducts", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void SetProducts(string xml)
        {
            this.Invoke("SetProducts", new object[] {
                        xml});
        }
        /// <summary>
        /// Asynchronous start of SetProducts. Its completion is observed through EndSetProducts.
        /// </summary>
        public System.IAsyncResult BeginSetProducts(string xml, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("SetProducts", new object[] {
                        xml}, callback, asyncState);
        }

        public void EndSetProducts(System.IAsyncResult asyncResult)
        {
            this.EndInvoke(asyncResult);
        }

        /// <summary>
        /// Sends a product id as a string and gets no confirmation back. A caller learns that the
        /// removal failed only through an exception from Invoke.
        /// </summary>
        [SoapDocumentMethod("http://alnotor.ru/EasyWarehouse/RemoveProduct", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void RemoveProduct(string productId)
        {
            this.Invoke("RemoveProduct", new object[] {
                        productId});
        }
        /// <summary>
        /// Asynchronous removal of one product. Any failure surfaces in EndRemoveProduct.
        /// </summary>
        public System.IAsyncResult BeginRemoveProduct(string productId, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("RemoveProduct", new object[] {
                        productId}, callback, asyncState);
        }

        public void EndRemoveProduct(System.IAsyncResult asyncResult)
        {
            this.EndInvoke(asyncResult);
        }

        /// <summary>
        /// Takes no arguments, so the request body is just the empty wrapper element for the
        /// operation.
        /// </summary>
        [SoapDocumentMethod("http://alnotor.ru/EasyWarehouse/RemoveProducts", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void RemoveProducts()
        {
            // An empty array rather than null is passed, matching the method's zero declared
            // parameters.
            this.Invoke("RemoveProducts", new object[0]);
        }
        /// <summary>
        /// Begin form of the parameterless removal. It still needs an empty argument array
        /// alongside the callback and state.
        /// </summary>
        public System.IAsyncResult BeginRemoveProducts(System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("RemoveProducts", new object[0], callback, asyncState);
        }

        public void EndRemoveProducts(System.IAsyncResult asyncResult)
        {
            this.EndInvoke(asyncResult);
        }

        /// <summary>
        /// Sends a schema payload as one string. Like the other Set operations, it returns nothing
        /// and reports failure only by exception.
        /// </summary>
        [SoapDocumentMethod("http://alnotor.ru/EasyWarehouse/SetProductSchema", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void SetProductSchema(string xml)
        {
            this.Invoke("SetProductSchema", new object[] {
                        xml});
        }
        /// <summary>
        /// Asynchronous schema upload. Pair it with EndSetProductSchema.
        /// </summary>
        public System.IAsyncResult BeginSetProductSchema(string xml, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("SetProductSchema", new object[] {
                        xml}, callback, asyncState);
        }

        public void EndSetProductSchema(System.IAsyncResult asyncResult)
        {
            this.EndInvoke(asyncResult);
        }

        /// <summary>
        /// Returns the product count as an int rather than a string, unlike most reads in this
        /// class.
        /// </summary>
        [SoapDocumentMethod("http://alnotor.ru/EasyWarehouse/GetProductsCount", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public int GetProductsCount()
        {
            object[] results = this.Invoke("GetProductsCount", new object[0]);
            // The serializer hands back the count as a boxed Int32, and this cast unboxes it.
            // Casting to any other numeric type would throw.
            return ((int)(results[0]));
        }

        /// <summary>
        /// Asynchronous count request. Its completion method unboxes the same way.
        /// </summary>
        public System.IAsyncResult BeginGetProductsCount(System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("GetProductsCount", new object[0], callback, asyncState);
        }

        public int EndGetProductsCount(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            // Element zero is the boxed int from the completed call.
            return ((int)(results[0]));
        }

        /// <summary>
        /// Requests a block of products as one string. For example, GetProducts(100, 50) sends 100
        /// as startIndex and then 50 as count. The client checks neither value, so negative or
        /// oversized numbers reach the server unchanged.
        /// </summary>
        [SoapDocumentMethod("http://alnotor.ru/EasyWarehouse/GetProducts", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string GetProducts(Int32 startIndex, Int32 count)
        {
            // Two boxed ints in declared order. Reversing them would swap start and count on the
            // server side without any client error.
            object[] results = this.Invoke("GetProducts", new object[] {
                        startIndex,
                        count});
            return ((string)(results[0]));
        }

        /// <summary>
        /// Asynchronous paging request with the same start-then-count order.
        /// </summary>
        public System.IAsyncResult BeginGetProducts(Int32 startIndex, Int32 count, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("GetProducts", new object[] {
                        startIndex,
                        count}, callback, asyncState);
        }

        public string EndGetProducts(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <summary>
        /// Sends a query string and device info and returns a single string reply. The client does
        /// not inspect or transform either side.
        /// </summary>
        [SoapDocumentMethod("http://alnotor.ru/EasyWarehouse/FindProductsPacked", RequestNamespace = "http://alnotor.ru/EasyWarehouse", ResponseNamespace = "http://alnotor.ru/EasyWarehouse", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string FindProductsPacked(string strQuery, string strDeviceInfoXml)
        {
            // Query first, device info second, matching the declared parameters.
            object[] results = this.Invoke("FindProductsPacked", new object[]
            {
                strQuery,
                strDeviceInfoXml
            });
            return ((string)(results[0]));
        }

        /// <summary>
        /// Asynchronous form of FindProductsPacked. Collect it with EndFindProductsPacked.
        /// </summary>
        public System.IAsyncResult BeginFindProductsPacked(string strQuery, string strDeviceInfoXml, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("FindProductsPacked", new object[]
            {
                strQuery,
                strDeviceInfoXml
            }, callback, asyncState);
        }

        public string EndFindProductsPacked(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <summary>
        /// Despite the Begin prefix, this is a synchronous web method. The remote operation itself
        /// is named BeginGetProductsBookZip, and this call blocks until the server returns a
        /// string. The separate operation EndGetProductsBookZip takes the same device info string
        /// and returns nothing.
        /// </summary>
        [SoapDocumentMethod("http://alnotor.ru/EasyWarehouse/BeginGetProductsBookZip", RequestNamespace = "http://alnotor.ru/EasyWarehouse", ResponseNamespace = "http://alnotor.ru/EasyWarehouse", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string BeginGetProductsBookZip(string strDeviceInfoXml, bool fullBook)
        {
            // Device info first, then the fullBook flag as a boolean element.
            object[] results = this.Invoke("BeginGetProductsBookZip", new object[]
            {
                strDeviceInfoXml,
                fullBook
            });
            return ((string)(results[0]));
        }

        /// <summary>
        /// Asynchronous form of the remote BeginGetProductsBookZip operation. The doubled prefix is
        /// the usual Begin added to an operation name that already starts with Begin. Its collector
        /// is EndBeginGetProductsBookZip, not EndGetProductsBookZip, which would send a different
        /// request instead of completing this one.
        /// </summary>
        public System.IAsyncResult BeginBeginGetProductsBookZip(string strDeviceInfoXml, bool fullBook, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("BeginGetProductsBookZip", new object[]
            {
                strDeviceInfoXml,
                fullBook
            }, callback, asyncState);
        }

        /// <summary>
        /// Completes the call started by BeginBeginGetProductsBookZip and returns that operation's
        /// string reply.
        /// </summary>
        public string EndBeginGetProductsBookZip(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <summary>
        /// A synchronous void operation, not the completion half of an asynchronous call: it sends
        /// strDeviceInfoXml to the server as a new request. Its own asynchronous pair is
        /// BeginEndGetProductsBookZip and EndEndGetProductsBookZip.
        /// </summary>
        [SoapDocumentMethod("http://alnotor.ru/EasyWarehouse/EndGetProductsBookZip", RequestNamespace = "http://alnotor.ru/EasyWarehouse", ResponseNamespace = "http://alnotor.ru/EasyWarehouse", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void EndGetProductsBookZip(string strDeviceInfoXml)
        {
            this.Invoke("EndGetProductsBookZip", new object[]
            {
                strDeviceInfoXml
            });
        }

        /// <summary>
        /// Asynchronous start of the remote EndGetProductsBookZip operation.
        /// </summary>
        public System.IAsyncResult BeginEndGetProductsBookZip(string strDeviceInfoXml, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("EndGetProductsBookZip", new object[]
            {
                strDeviceInfoXml
            }, callback, asyncState);
        }

        /// <summary>
        /// Finishes the call started by BeginEndGetProductsBookZip. It returns nothing but rethrows
        /// any failure from that call.
        /// </summary>
        public void EndEndGetProductsBookZip(System.IAsyncResult asyncResult)
        {
            this.EndInvoke(asyncResult);
        }

        /// <summary>
        /// Sends only the device info string and expects no reply value.
        /// </summary>
        [SoapDocumentMethod("http://alnotor.ru/EasyWarehouse/RefreshProductsFile", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void RefreshProductsFile(string deviceInfoXml)
        {
            this.Invoke("RefreshProductsFile", new object[] {
                        deviceInfoXml});
        }
        /// <summary>
        /// Asynchronous form of RefreshProductsFile. Collect it with EndRefreshProductsFile.
        /// </summary>
        public System.IAsyncResult BeginRefreshProductsFile(string deviceInfoXml, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("RefreshProductsFile", new object[] {
                        deviceInfoXml}, callback, asyncState);
        }

        public void EndRefreshProductsFile(System.IAsyncResult asyncResult)
        {
            this.EndInvoke(asyncResult);
        }

        /// <summary>
        /// Server-hosted document call with two strings, the invocation arguments and then the
        /// device info. The reply is one string.
        /// </summary>
        [SoapDocumentMethod("http://alnotor.ru/EasyWarehouse/SHAcceptInDocument", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string SHAcceptInDocument(string invokeArgsXml, string deviceInfoXml)
        {
            object[] results = this.Invoke("SHAcceptInDocument", new object[] {
                        invokeArgsXml,
                        deviceInfoXml});
            return ((string)(results[0]));
        }

        /// <summary>
        /// Asynchronous start of SHAcceptInDocument with the same argument order.
        /// </summary>
        public System.IAsyncResult BeginSHAcceptInDocument(string invokeArgsXml, string deviceInfoXml, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("SHAcceptInDocument", new object[] {
                        invokeArgsXml,
                        deviceInfoXml}, callback, asyncState);
        }

        public string EndSHAcceptInDocument(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <summary>
        /// Same argument shape as SHAcceptInDocument but under a different operation name, so the
        /// two are told apart only by that name and its SOAPAction.
        /// </summary>
        [SoapDocumentMethod("http://alnotor.ru/EasyWarehouse/SHDeleteFromDocument", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string SHDeleteFromDocument(string invokeArgsXml, string deviceInfoXml)
        {
            object[] results = this.Invoke("SHDeleteFromDocument", new object[] {
                        invokeArgsXml,
                        deviceInfoXml});
            return ((string)(results[0]));
        }

        /// <summary>
        /// Asynchronous start of SHDeleteFromDocument. Collect it with EndSHDeleteFromDocument.
        /// </summary>
        public System.IAsyncResult BeginSHDeleteFromDocument(string invokeArgsXml, string deviceInfoXml, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("SHDeleteFromDocument", new object[] {
                        invokeArgsXml,
                        deviceInfoXml}, callback, asyncState);
        }

        public string EndSHDeleteFromDocument(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <summary>
        /// Unlike the other reads here, the reply is a structured OpenSHDocumentResult rather than
        /// a string. The XML serializer builds that object from the response element, so its
        /// serializable members have to line up with what the server sends.
        /// </summary>
        [SoapDocumentMethod("http://alnotor.ru/EasyWarehouse/SHOpenServerHostedDocument", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public OpenSHDocumentResult SHOpenServerHostedDocument(string documentId, string deviceInfoXml)
        {
            object[] results = this.Invoke("SHOpenServerHostedDocument", new object[] {
                        documentId,
                        deviceInfoXml});
            // The deserialized object is already of the declared return type, so this cast only
            // changes the static type.
            return ((OpenSHDocumentResult)(results[0]));
        }

        /// <summary>
        /// Asynchronous open. EndSHOpenServerHostedDocument applies the same OpenSHDocumentResult
        /// cast.
        /// </summary>
        public System.IAsyncResult BeginSHOpenServerHostedDocument(string documentId, string deviceInfoXml, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("SHOpenServerHostedDocument", new object[] {
                        documentId,
                        deviceInfoXml}, callback, asyncState);
        }

        public OpenSHDocumentResult EndSHOpenServerHostedDocument(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            // Element zero holds the structured result from the completed call.
            return ((OpenSHDocumentResult)(results[0]));
        }

        /// <summary>
        /// Sends documentId, the finished flag as a boolean, and device info. There is no reply
        /// value, so failure appears only as an exception.
        /// </summary>
        [SoapDocumentMethod("http://alnotor.ru/EasyWarehouse/SHCloseServerHostedDocument", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void SHCloseServerHostedDocument(string documentId, bool finished, string deviceInfoXml)
        {
            this.Invoke("SHCloseServerHostedDocument", new object[] {
                        documentId,
                        finished,
                        deviceInfoXml});
        }

        /// <summary>
        /// Asynchronous form of the close call with the same three values in order.
        /// </summary>
        public System.IAsyncResult BeginSHCloseServerHostedDocument(string documentId, bool finished, string deviceInfoXml, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("SHCloseServerHostedDocument", new object[] {
                        documentId,
                        finished,
                        deviceInfoXml}, callback, asyncState);
        }

        public void EndSHCloseServerHostedDocument(System.IAsyncResult asyncResult)
        {
            this.EndInvoke(asyncResult);
        }

        /// <summary>
        /// Reads one field value as a string. The five strings identify the object type, the
        /// document, the object within it and the field name, followed by device info, and must
        /// stay in this order.
        /// </summary>
        [SoapDocumentMethod("http://alnotor.ru/EasyWarehouse/SHGetFieldValue", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string SHGetFieldValue(string objectType, string documentUid, string objUid, string fieldName, string deviceInfoXml)
        {
            // Positional packing again: objectType, documentUid, objUid, fieldName, then
            // deviceInfoXml.
            object[] results = this.Invoke("SHGetFieldValue", new object[] {
                        objectType,
                        documentUid,
                        objUid,
                        fieldName,
                        deviceInfoXml});
            return ((string)(results[0]));
        }

        /// <summary>
        /// Asynchronous field read. Collect the string with EndSHGetFieldValue.
        /// </summary>
        public System.IAsyncResult BeginSHGetFieldValue(string objectType, string documentUid, string objUid, string fieldName, string deviceInfoXml, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("SHGetFieldValue", new object[] {
                        objectType,
                        documentUid,
                        objUid,
                        fieldName,
                        deviceInfoXml}, callback, asyncState);
        }

        public string EndSHGetFieldValue(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <summary>
        /// Writes a field value passed as the fvxml string, with the same identifying strings as
        /// SHGetFieldValue. The field name is not a separate argument here, so the client sends
        /// only what fvxml contains.
        /// </summary>
        [SoapDocumentMethod("http://alnotor.ru/EasyWarehouse/SHSetFieldValue", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void SHSetFieldValue(string objectType, string documentUid, string objUid, string fvxml, string deviceInfoXml)
        {
            this.Invoke("SHSetFieldValue", new object[] {
                        objectType,
                        documentUid,
                        objUid,
                        fvxml,
                        deviceInfoXml});
        }

        /// <summary>
        /// Asynchronous field write. EndSHSetFieldValue returns nothing but reports failure.
        /// </summary>
        public System.IAsyncResult BeginSHSetFieldValue(string objectType, string documentUid, string objUid, string fvxml, string deviceInfoXml, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("SHSetFieldValue", new object[] {
                        objectType,
                        documentUid,
                        objUid,
                        fvxml,
                        deviceInfoXml}, callback, asyncState);
        }

        public void EndSHSetFieldValue(System.IAsyncResult asyncResult)
        {
            this.EndInvoke(asyncResult);
        }

        /// <summary>
        /// Calls a named method on a server-side object: the target is identified as in the field
        /// calls, followed by methodName and its argument string. The method's result comes back as
        /// one string.
        /// </summary>
        [SoapDocumentMethod("http://alnotor.ru/EasyWarehouse/SHInvokeMethod", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string SHInvokeMethod(string objectType, string documentUid, string objUid, string methodName, string argsXml, string deviceInfoXml)
        {
            object[] results = this.Invoke("SHInvokeMethod", new object[] {
                        objectType,
                        documentUid,
                        objUid,
                        methodName,
                        argsXml,
                        deviceInfoXml});
            return ((string)(results[0]));
        }

        /// <summary>
        /// Asynchronous remote method call with the same six values in order.
        /// </summary>
        public System.IAsyncResult BeginSHInvokeMethod(string objectType, string documentUid, string objUid, string methodName, string argsXml, string deviceInfoXml, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("SHInvokeMethod", new object[] {
                        objectType,
                        documentUid,
                        objUid,
                        methodName,
                        argsXml,
                        deviceInfoXml}, callback, asyncState);
        }

        public string EndSHInvokeMethod(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <summary>
        /// Sends a document uid and a query string and returns one string.
        /// </summary>
        [SoapDocumentMethod("http://alnotor.ru/EasyWarehouse/SHSelectLines", RequestNamespace = "http://alnotor.ru/EasyWarehouse", ResponseNamespace = "http://alnotor.ru/EasyWarehouse", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string SHSelectLines(string docUid, string queryXml, string deviceInfoXml)
        {
            object[] results = this.Invoke("SHSelectLines", new object[] {
                        docUid,
                        queryXml,
                        deviceInfoXml});
            return ((string)(results[0]));
        }

        public System.IAsyncResult BeginSHSelectLines(string docUid, string queryXml, string deviceInfoXml, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("SHSelectLines", new object[] {
                        docUid,
                        queryXml,
                        deviceInfoXml}, callback, asyncState);
        }

        public string EndSHSelectLines(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <summary>
        /// Identical argument list to SHSelectLines. Only the operation name differs, so choosing
        /// between them on the client means choosing the name.
        /// </summary>
        [SoapDocumentMethod("http://alnotor.ru/EasyWarehouse/SHSelectLine", RequestNamespace = "http://alnotor.ru/EasyWarehouse", ResponseNamespace = "http://alnotor.ru/EasyWarehouse", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string SHSelectLine(string docUid, string queryXml, string deviceInfoXml)
        {
            object[] results = this.Invoke("SHSelectLine", new object[] {
                        docUid,
                        queryXml,
                        deviceInfoXml});
            return ((string)(results[0]));
        }

        /// <summary>
        /// Asynchronous form of SHSelectLine. Its End must not be mixed with SHSelectLines' End,
        /// since each reads the reply of its own operation.
        /// </summary>
        public System.IAsyncResult BeginSHSelectLine(string docUid, string queryXml, string deviceInfoXml, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("SHSelectLine", new object[] {
                        docUid,
                        queryXml,
                        deviceInfoXml}, callback, asyncState);
        }

        public string EndSHSelectLine(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <summary>
        /// Fetches part of a selection identified by uid. For example, index 0 and count 20 are
        /// sent as two int elements between the uid and the device info. The client does not check
        /// them.
        /// </summary>
        [SoapDocumentMethod("http://alnotor.ru/EasyWarehouse/SHGetLinesFromSelection", RequestNamespace = "http://alnotor.ru/EasyWarehouse", ResponseNamespace = "http://alnotor.ru/EasyWarehouse", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string SHGetLinesFromSelection(string uid, int index, int count, string deviceInfoXml)
        {
            // Four values in declared order, with the two ints boxed between the strings.
            object[] results = this.Invoke("SHGetLinesFromSelection", new object[] {
                        uid,
                        index,
                        count,
                        deviceInfoXml});
            return ((string)(results[0]));
        }

        /// <summary>
        /// Asynchronous form of SHGetLinesFromSelection.
        /// </summary>
        public System.IAsyncResult BeginSHGetLinesFromSelection(string uid, int index, int count, string deviceInfoXml, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("SHGetLinesFromSelection", new object[] {
                        uid,
                        index,
                        count,
                        deviceInfoXml}, callback, asyncState);
        }

        public string EndSHGetLinesFromSelection(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <summary>
        /// Asks for the position of one line within a selection and returns it as an int, unboxed
        /// from element zero as in GetProductsCount.
        /// </summary>
        [SoapDocumentMethod("http://alnotor.ru/EasyWarehouse/SHGetLineIndexFromSelection", RequestNamespace = "http://alnotor.ru/EasyWarehouse", ResponseNamespace = "http://alnotor.ru/EasyWarehouse", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int SHGetLineIndexFromSelection(string uid, string lineuid, string deviceInfoXml)
        {
            object[] results = this.Invoke("SHGetLineIndexFromSelection", new object[] {
                        uid,
                        lineuid,
                        deviceInfoXml});
            return ((int)(results[0]));
        }

        /// <summary>
        /// Asynchronous index lookup. EndSHGetLineIndexFromSelection unboxes the int result.
        /// </summary>
        public System.IAsyncResult BeginSHGetLineIndexFromSelection(string uid, string lineuid, string deviceInfoXml, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("SHGetLineIndexFromSelection", new object[] {
                        uid,
                        lineuid,
                        deviceInfoXml}, callback, asyncState);
        }

        public int EndSHGetLineIndexFromSelection(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }

        /// <summary>
        /// Sends an array of uids as one parameter. The serializer writes its entries in array
        /// order inside a single uids element, followed by the device info.
        /// </summary>
        [SoapDocumentMethod("http://alnotor.ru/EasyWarehouse/SHLock", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void SHLock(string[] uids, string deviceInfoXml)
        {
            // The string array is placed as one element of the argument array, not spread out, so
            // it maps to the single uids parameter.
            this.Invoke("SHLock", new object[] {
                        uids,
                        deviceInfoXml});
        }

        /// <summary>
        /// Asynchronous lock request. EndSHLock returns nothing but surfaces failures.
        /// </summary>
        public System.IAsyncResult BeginSHLock(string[] uids, string deviceInfoXml, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("SHLock", new object[] {
                        uids,
                        deviceInfoXml}, callback, asyncState);
        }

        public void EndSHLock(System.IAsyncResult asyncResult)
        {
            this.EndInvoke(asyncResult);
        }

        /// <summary>
        /// Mirror of SHLock with the same array-plus-device-info shape under the unlock operation
        /// name.
        /// </summary>
        [SoapDocumentMethod("http://alnotor.ru/EasyWarehouse/SHUnlock", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void SHUnlock(string[] uids, string deviceInfoXml)
        {
            this.Invoke("SHUnlock", new object[] {
                        uids,
                        deviceInfoXml});
        }

        /// <summary>
        /// Asynchronous unlock. Collect it with EndSHUnlock.
        /// </summary>
        public System.IAsyncResult BeginSHUnlock(string[] uids, string deviceInfoXml, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("SHUnlock", new object[] {
                        uids,
                        deviceInfoXml}, callback, asyncState);
        }

        public void EndSHUnlock(System.IAsyncResult asyncResult)
        {
            this.EndInvoke(asyncResult);
        }

        /// <summary>
        /// Runs a named operation on a document with an argument string and returns the outcome as
        /// a string. The order is document id, operation name, arguments, then device info.
        /// </summary>
        [SoapDocumentMethod("http://alnotor.ru/EasyWarehouse/SHExecuteOperation", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string SHExecuteOperation(string documentId, string operationName, string argsXml, string deviceInfoXml)
        {
            object[] results = this.Invoke("SHExecuteOperation", new object[] {
                        documentId,
                        operationName,
                        argsXml,
                        deviceInfoXml});
            return ((string)(results[0]));
        }

        /// <summary>
        /// Asynchronous form of SHExecuteOperation with the same four values.
        /// </summary>
        public System.IAsyncResult BeginSHExecuteOperation(string documentId, string operationName, string argsXml, string deviceInfoXml, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("SHExecuteOperation", new object[] {
                        documentId,
                        operationName,
                        argsXml,
                        deviceInfoXml}, callback, asyncState);
        }

        public string EndSHExecuteOperation(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <summary>
        /// Requests information for one table by name. Unlike the document calls, it sends no
        /// device info.
        /// </summary>
        [SoapDocumentMethod("http://alnotor.ru/EasyWarehouse/GetDocumentTableInfo", RequestNamespace = "http://alnotor.ru/EasyWarehouse", ResponseNamespace = "http://alnotor.ru/EasyWarehouse", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetDocumentTableInfo(string tableName)
        {
            object[] results = this.Invoke("GetDocumentTableInfo", new object[] {
                        tableName});
            return ((string)(results[0]));
        }

        /// <summary>
        /// Asynchronous table info request. Collect the string with EndGetDocumentTableInfo.
        /// </summary>
        public System.IAsyncResult BeginGetDocumentTableInfo(string tableName, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("GetDocumentTableInfo", new object[] {
                        tableName}, callback, asyncState);
        }

        public string EndGetDocumentTableInfo(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <summary>
        /// Sends all table information as one string argument and returns nothing.
        /// </summary>
        [SoapDocumentMethod("http://alnotor.ru/EasyWarehouse/SetTablesInfo", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void SetTablesInfo(string infos)
        {
            this.Invoke("SetTablesInfo", new object[] {
                        infos});
        }

        /// <summary>
        /// Asynchronous form of SetTablesInfo.
        /// </summary>
        public System.IAsyncResult BeginSetTablesInfo(string infos, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("SetTablesInfo", new object[] {
                        infos}, callback, asyncState);
        }

        public void EndSetTablesInfo(System.IAsyncResult asyncResult)
        {
            this.EndInvoke(asyncResult);
        }

        /// <summary>
        /// Uploads one table as a string. Like the other Set calls, it reports failure only by
        /// exception.
        /// </summary>
        [SoapDocumentMethod("http://alnotor.ru/EasyWarehouse/SetTable", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void SetTable(string tableXml)
        {
            this.Invoke("SetTable", new object[] {
                        tableXml});
        }

        /// <summary>
        /// Asynchronous table upload. EndSetTable must be called to observe whether it failed.
        /// </summary>
        public System.IAsyncResult BeginSetTable(string tableXml, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("SetTable", new object[] {
                        tableXml}, callback, asyncState);
        }

        public void EndSetTable(System.IAsyncResult asyncResult)
        {
            this.EndInvoke(asyncResult);
        }
    }
}
