/*
 * Declares tpdService, a SOAP client for the courier operations: planned, interim and final
 * pickups and deliveries, retail inventory, building scans, stops and customers by loop, location
 * config and time sync. Each operation has a blocking form and a Begin/End asynchronous pair, and
 * all of them post to the address held in Url. myService extends it to write a Basic Authorization
 * header itself when PreAuthenticate is on, taking the user name and password from Credentials. It
 * can also switch the phone radio on when GPRS is enabled in the settings.
 */
namespace Tundra.WebReference {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="tpdSoap11", Namespace="http://wwwapps.carrier.example/tpd/tpd.xsd")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(XmlResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(XmlStop))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(XmlRequest))]
    public class tpdService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Every operation posts to whatever Url holds at the moment it is called, so changing Url
        /// later redirects all calls made after that.
        /// </summary>
        public tpdService() {
            this.Url = "/ws/tpd/";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("PlannedPickupResponse", Namespace="http://wwwapps.carrier.example/tpd/tpd.xsd")]
        public PlannedPickupResponse PlannedPickup([System.Xml.Serialization.XmlElementAttribute(Namespace="http://wwwapps.carrier.example/tpd/tpd.xsd")] PlannedPickupRequest PlannedPickupRequest) {
            // Invoke serializes the request into the SOAP body under the service namespace and
            // blocks until the reply arrives. It returns the reply parts, and a SOAP fault comes
            // back as an exception instead of a result.
            object[] results = this.Invoke("PlannedPickup", new object[] {
                        PlannedPickupRequest});
            // Wrapped parameter style gives a single return value, so index 0 holds the whole
            // response object.
            return ((PlannedPickupResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginPlannedPickup(PlannedPickupRequest PlannedPickupRequest, System.AsyncCallback callback, object asyncState) {
            // Starts the same call without blocking. The callback runs when the call completes,
            // and asyncState is handed back through the returned IAsyncResult.
            return this.BeginInvoke("PlannedPickup", new object[] {
                        PlannedPickupRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public PlannedPickupResponse EndPlannedPickup(System.IAsyncResult asyncResult) {
            // EndInvoke waits if the call has not finished and rethrows any error it raised. It
            // must be given the IAsyncResult that BeginPlannedPickup returned.
            object[] results = this.EndInvoke(asyncResult);
            return ((PlannedPickupResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("FinalDeliveryResponse", Namespace="http://wwwapps.carrier.example/tpd/tpd.xsd")]
        public FinalDeliveryResponse FinalDelivery([System.Xml.Serialization.XmlElementAttribute(Namespace="http://wwwapps.carrier.example/tpd/tpd.xsd")] FinalDeliveryRequest FinalDeliveryRequest) {
            // The string passed to Invoke must match this method's own name, because the base
            // class looks up the method's SOAP attributes by that name. Renaming one without the
            // other breaks the call. The empty action in the attribute sends an empty SOAPAction,
            // so the server tells operations apart by the body element.
            object[] results = this.Invoke("FinalDelivery", new object[] {
                        FinalDeliveryRequest});
            // A reply whose first part is not a FinalDeliveryResponse fails at this cast with an
            // InvalidCastException.
            return ((FinalDeliveryResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginFinalDelivery(FinalDeliveryRequest FinalDeliveryRequest, System.AsyncCallback callback, object asyncState) {
            // Same asynchronous pattern as BeginPlannedPickup; the call runs in the background and
            // control returns at once.
            return this.BeginInvoke("FinalDelivery", new object[] {
                        FinalDeliveryRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public FinalDeliveryResponse EndFinalDelivery(System.IAsyncResult asyncResult) {
            // Blocks until the FinalDelivery call finishes, then rethrows any transport or SOAP
            // error from it here.
            object[] results = this.EndInvoke(asyncResult);
            return ((FinalDeliveryResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("RetailInventoryResponse", Namespace="http://wwwapps.carrier.example/tpd/tpd.xsd")]
        public RetailInventoryResponse RetailInventory([System.Xml.Serialization.XmlElementAttribute(Namespace="http://wwwapps.carrier.example/tpd/tpd.xsd")] RetailInventoryRequest RetailInventoryRequest) {
            // Request and response types are included as XML elements in the service namespace, so
            // their field names must match the server's schema.
            object[] results = this.Invoke("RetailInventory", new object[] {
                        RetailInventoryRequest});
            return ((RetailInventoryResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRetailInventory(RetailInventoryRequest RetailInventoryRequest, System.AsyncCallback callback, object asyncState) {
            // The callback may run on a thread other than the UI thread, so form controls must not
            // be touched from it directly.
            return this.BeginInvoke("RetailInventory", new object[] {
                        RetailInventoryRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public RetailInventoryResponse EndRetailInventory(System.IAsyncResult asyncResult) {
            // Pairs only with the IAsyncResult from BeginRetailInventory; passing one from another
            // operation gives the wrong result type.
            object[] results = this.EndInvoke(asyncResult);
            return ((RetailInventoryResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("BuildingScanResponse", Namespace="http://wwwapps.carrier.example/tpd/tpd.xsd")]
        public BuildingScanResponse BuildingScan([System.Xml.Serialization.XmlElementAttribute(Namespace="http://wwwapps.carrier.example/tpd/tpd.xsd")] BuildingScanRequest BuildingScanRequest) {
            // Sends one building scan request and waits for the reply, blocking the calling thread
            // for the whole round trip.
            object[] results = this.Invoke("BuildingScan", new object[] {
                        BuildingScanRequest});
            return ((BuildingScanResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginBuildingScan(BuildingScanRequest BuildingScanRequest, System.AsyncCallback callback, object asyncState) {
            // Non-blocking form of BuildingScan; the reply is read later through EndBuildingScan.
            return this.BeginInvoke("BuildingScan", new object[] {
                        BuildingScanRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public BuildingScanResponse EndBuildingScan(System.IAsyncResult asyncResult) {
            // Index 0 is the only part of the reply, as with every operation in this class.
            object[] results = this.EndInvoke(asyncResult);
            return ((BuildingScanResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("PlannedStopsByLoopResponse", Namespace="http://wwwapps.carrier.example/tpd/tpd.xsd")]
        public PlannedStopsByLoopResponse PlannedStopsByLoop([System.Xml.Serialization.XmlElementAttribute(Namespace="http://wwwapps.carrier.example/tpd/tpd.xsd")] PlannedStopsByLoopRequest PlannedStopsByLoopRequest) {
            // Fetches planned stops for the loop given in the request. The call blocks, so running
            // it from the UI thread freezes the screen until the reply arrives.
            object[] results = this.Invoke("PlannedStopsByLoop", new object[] {
                        PlannedStopsByLoopRequest});
            return ((PlannedStopsByLoopResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginPlannedStopsByLoop(PlannedStopsByLoopRequest PlannedStopsByLoopRequest, System.AsyncCallback callback, object asyncState) {
            // Begins the stops request in the background; asyncState carries any caller context
            // through to the callback.
            return this.BeginInvoke("PlannedStopsByLoop", new object[] {
                        PlannedStopsByLoopRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public PlannedStopsByLoopResponse EndPlannedStopsByLoop(System.IAsyncResult asyncResult) {
            // Completes the stops request and returns its response, or throws what the call
            // raised.
            object[] results = this.EndInvoke(asyncResult);
            return ((PlannedStopsByLoopResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("TimeSyncResponse", Namespace="http://wwwapps.carrier.example/tpd/tpd.xsd")]
        public TimeSyncResponse TimeSync([System.Xml.Serialization.XmlElementAttribute(Namespace="http://wwwapps.carrier.example/tpd/tpd.xsd")] TimeSyncRequest TimeSyncRequest) {
            // The time sync reply is read after the network round trip, so any time it carries is
            // already older by the length of that trip.
            object[] results = this.Invoke("TimeSync", new object[] {
                        TimeSyncRequest});
            return ((TimeSyncResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginTimeSync(TimeSyncRequest TimeSyncRequest, System.AsyncCallback callback, object asyncState) {
            // Asynchronous form of TimeSync; completion is signalled through the callback or the
            // IAsyncResult.
            return this.BeginInvoke("TimeSync", new object[] {
                        TimeSyncRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public TimeSyncResponse EndTimeSync(System.IAsyncResult asyncResult) {
            // Blocks until TimeSync completes and returns the response cast from the first reply
            // part.
            object[] results = this.EndInvoke(asyncResult);
            return ((TimeSyncResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("PlannedDeliveryResponse", Namespace="http://wwwapps.carrier.example/tpd/tpd.xsd")]
        public PlannedDeliveryResponse PlannedDelivery([System.Xml.Serialization.XmlElementAttribute(Namespace="http://wwwapps.carrier.example/tpd/tpd.xsd")] PlannedDeliveryRequest PlannedDeliveryRequest) {
            // Sends a planned delivery request; a fault from the server surfaces here as an
            // exception, not as a response.
            object[] results = this.Invoke("PlannedDelivery", new object[] {
                        PlannedDeliveryRequest});
            return ((PlannedDeliveryResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginPlannedDelivery(PlannedDeliveryRequest PlannedDeliveryRequest, System.AsyncCallback callback, object asyncState) {
            // Starts the planned delivery call without waiting for the reply.
            return this.BeginInvoke("PlannedDelivery", new object[] {
                        PlannedDeliveryRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public PlannedDeliveryResponse EndPlannedDelivery(System.IAsyncResult asyncResult) {
            // Ends the planned delivery call; it must be called once for each BeginPlannedDelivery
            // so errors are observed.
            object[] results = this.EndInvoke(asyncResult);
            return ((PlannedDeliveryResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("FinalPickupResponse", Namespace="http://wwwapps.carrier.example/tpd/tpd.xsd")]
        public FinalPickupResponse FinalPickup([System.Xml.Serialization.XmlElementAttribute(Namespace="http://wwwapps.carrier.example/tpd/tpd.xsd")] FinalPickupRequest FinalPickupRequest) {
            // Sends a final pickup request and waits for the matching FinalPickupResponse.
            object[] results = this.Invoke("FinalPickup", new object[] {
                        FinalPickupRequest});
            return ((FinalPickupResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginFinalPickup(FinalPickupRequest FinalPickupRequest, System.AsyncCallback callback, object asyncState) {
            // Background form of FinalPickup, following the same Begin/End contract as the other
            // operations.
            return this.BeginInvoke("FinalPickup", new object[] {
                        FinalPickupRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public FinalPickupResponse EndFinalPickup(System.IAsyncResult asyncResult) {
            // Returns the final pickup response or rethrows the failure of the background call.
            object[] results = this.EndInvoke(asyncResult);
            return ((FinalPickupResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("LocationCfgResponse", Namespace="http://wwwapps.carrier.example/tpd/tpd.xsd")]
        public LocationCfgResponse LocationCfg([System.Xml.Serialization.XmlElementAttribute(Namespace="http://wwwapps.carrier.example/tpd/tpd.xsd")] LocationCfgRequest LocationCfgRequest) {
            // Requests the location configuration; the blocking wait covers both sending and
            // reading the reply.
            object[] results = this.Invoke("LocationCfg", new object[] {
                        LocationCfgRequest});
            return ((LocationCfgResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginLocationCfg(LocationCfgRequest LocationCfgRequest, System.AsyncCallback callback, object asyncState) {
            // Starts the location config request asynchronously.
            return this.BeginInvoke("LocationCfg", new object[] {
                        LocationCfgRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public LocationCfgResponse EndLocationCfg(System.IAsyncResult asyncResult) {
            // Completes the location config request and casts its single reply part.
            object[] results = this.EndInvoke(asyncResult);
            return ((LocationCfgResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("InterimDeliveryResponse", Namespace="http://wwwapps.carrier.example/tpd/tpd.xsd")]
        public InterimDeliveryResponse InterimDelivery([System.Xml.Serialization.XmlElementAttribute(Namespace="http://wwwapps.carrier.example/tpd/tpd.xsd")] InterimDeliveryRequest InterimDeliveryRequest) {
            // Sends an interim delivery request through the same wrapped document call as the
            // other operations.
            object[] results = this.Invoke("InterimDelivery", new object[] {
                        InterimDeliveryRequest});
            return ((InterimDeliveryResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginInterimDelivery(InterimDeliveryRequest InterimDeliveryRequest, System.AsyncCallback callback, object asyncState) {
            // Non-blocking interim delivery; the result comes back through EndInterimDelivery.
            return this.BeginInvoke("InterimDelivery", new object[] {
                        InterimDeliveryRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public InterimDeliveryResponse EndInterimDelivery(System.IAsyncResult asyncResult) {
            // Finishes the interim delivery call, rethrowing any error it raised.
            object[] results = this.EndInvoke(asyncResult);
            return ((InterimDeliveryResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CustomersByLoopResponse", Namespace="http://wwwapps.carrier.example/tpd/tpd.xsd")]
        public CustomersByLoopResponse CustomersByLoop([System.Xml.Serialization.XmlElementAttribute(Namespace="http://wwwapps.carrier.example/tpd/tpd.xsd")] CustomersByLoopRequest CustomersByLoopRequest) {
            // Fetches the customers for the loop given in the request and blocks until they
            // arrive.
            object[] results = this.Invoke("CustomersByLoop", new object[] {
                        CustomersByLoopRequest});
            return ((CustomersByLoopResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginCustomersByLoop(CustomersByLoopRequest CustomersByLoopRequest, System.AsyncCallback callback, object asyncState) {
            // Begins the customers request in the background.
            return this.BeginInvoke("CustomersByLoop", new object[] {
                        CustomersByLoopRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public CustomersByLoopResponse EndCustomersByLoop(System.IAsyncResult asyncResult) {
            // Completes the customers request and returns its response object.
            object[] results = this.EndInvoke(asyncResult);
            return ((CustomersByLoopResponse)(results[0]));
        }
    }
}

namespace Tundra {
    using System;
    using System.Net;
    using System.Text;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using Tundra.WebReference;

    /// <summary>
    /// Adds header handling on top of tpdService without changing any operation. Calls made through
    /// this class get the same methods with the custom request construction below.
    /// </summary>
    internal class myService : tpdService
    {
        /// <summary>
        /// The base class calls this for every outgoing request, synchronous or asynchronous. When
        /// PreAuthenticate is on, the Basic header is written here, so it is present on every
        /// request, including the first one.
        /// </summary>
        protected override System.Net.WebRequest GetWebRequest(Uri uri)
        {
            // The cast assumes Url uses http or https; another scheme yields a request of a
            // different type and fails here.
            HttpWebRequest request = (HttpWebRequest)base.GetWebRequest(uri);

            // With PreAuthenticate off, this block is skipped and the request goes out exactly as
            // the base class built it.
            if (base.PreAuthenticate)
            {
                // Asks Credentials for an entry matching this address and the Basic scheme. A
                // plain NetworkCredential returns itself, while a CredentialCache returns only a
                // matching entry. Credentials must therefore be set before any call while
                // PreAuthenticate is on.
                NetworkCredential credential = base.Credentials.GetCredential(uri, "Basic");

                if (credential != null)
                {
                    // The header value is Base64 of user:password in UTF-8. For example, user "ab"
                    // and password "cd" give "ab:cd", bytes 61 62 3A 63 64, encoded as "YWI6Y2Q=".
                    byte[] credentialBuffer = new UTF8Encoding().GetBytes(credential.UserName + ":" + credential.Password);

                    // Setting the header by name replaces any Authorization value already on the
                    // request, so only one credential is sent.
                    request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(credentialBuffer);
                }
                else
                {
                    // Throwing here stops the request from being sent at all. The exception
                    // reaches whoever called the service method or its End method.
                    throw new ApplicationException("No network credentials");
                }
            }

            return request;
        }

        public void RaiseGPRSConnection()
        {

            // When GPRSEnabled is false the radio is left as it is and the method does nothing.
            if (MyAppSettings.Default.GPRSEnabled)
            {
                Global.phoneRadio.SwitchOn();
            }
        }

    }

}
