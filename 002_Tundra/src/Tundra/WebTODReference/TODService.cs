/*
 * Acts as a SOAP-over-HTTP client for a remote service with three operations, each offered as a
 * blocking call and as a Begin/End asynchronous pair. Every method wraps its single request object
 * in an object array and passes it, with the operation name, to the inherited Invoke or
 * BeginInvoke. It then casts the first element of the returned array to the typed response.
 * Requests and responses travel as bare, literal XML elements in one shared namespace, so the
 * request element itself forms the SOAP body.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Tundra.WebTODReference {
    

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="TODSoap11", Namespace="http://upsapps.ups.com/tod/tod.xsd")]
    public class TODService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Sets the default endpoint that every call reads from Url; to reach another host, assign
        /// Url after construction and before the first call.
        /// </summary>
        public TODService() {
            this.Url = "https://tod-service.example:443/tod/";
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateResponse", Namespace = "http://upsapps.ups.com/tod/tod.xsd")]
        public Tundra.WebTODReference.UpdateResponse Update([System.Xml.Serialization.XmlElementAttribute(Namespace="http://upsapps.ups.com/tod/tod.xsd")] UpdateRequest UpdateRequest) {
            // Invoke serializes the request, posts it and deserializes the reply body; the
            // response element arrives as the first array entry.
            object[] results = this.Invoke("Update", new object[] {
                        UpdateRequest});
            // A SOAP fault makes Invoke throw, so this cast is reached only when a reply body was
            // deserialized.
            return ((Tundra.WebTODReference.UpdateResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginUpdate(Tundra.WebTODReference.UpdateRequest UpdateRequest, System.AsyncCallback callback, object asyncState) {
            // Starts the same Update exchange without blocking; the returned IAsyncResult must be
            // handed to EndUpdate to get the response or surface any failure.
            return this.BeginInvoke("Update", new object[] {UpdateRequest}, callback, asyncState);
        }

        /// <remarks/>
        public Tundra.WebTODReference.UpdateResponse EndUpdate(System.IAsyncResult asyncResult) {
            // EndInvoke waits for the exchange started by BeginUpdate and returns the same array
            // layout that Invoke produces.
            object[] results = this.EndInvoke(asyncResult);
            return ((Tundra.WebTODReference.UpdateResponse)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("CommissionResponse", Namespace = "http://upsapps.ups.com/tod/tod.xsd")]
        public Tundra.WebTODReference.CommissionResponse Commission([System.Xml.Serialization.XmlElementAttribute(Namespace="http://upsapps.ups.com/tod/tod.xsd")] Tundra.WebTODReference.CommissionRequest CommissionRequest) {
            // Same exchange shape as Update, with the Commission operation name and element types.
            object[] results = this.Invoke("Commission", new object[] {
                        CommissionRequest});
            return ((Tundra.WebTODReference.CommissionResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginCommission(Tundra.WebTODReference.CommissionRequest CommissionRequest, System.AsyncCallback callback, object asyncState) {
            // Pair with EndCommission, passing it this IAsyncResult.
            return this.BeginInvoke("Commission", new object[] {CommissionRequest}, callback, asyncState);
        }

        /// <remarks/>
        public Tundra.WebTODReference.CommissionResponse EndCommission(System.IAsyncResult asyncResult) {
            // Waits for the BeginCommission exchange and unwraps its first result entry.
            object[] results = this.EndInvoke(asyncResult);
            return ((Tundra.WebTODReference.CommissionResponse)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("DecommissionResponse", Namespace = "http://upsapps.ups.com/tod/tod.xsd")]
        public Tundra.WebTODReference.DecommissionResponse Decommission([System.Xml.Serialization.XmlElementAttribute(Namespace="http://upsapps.ups.com/tod/tod.xsd")] Tundra.WebTODReference.DecommissionRequest DecommissionRequest) {
            // Same exchange shape as Update, with the Decommission operation name and element
            // types.
            object[] results = this.Invoke("Decommission", new object[] {
                        DecommissionRequest});
            return ((Tundra.WebTODReference.DecommissionResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginDecommission(Tundra.WebTODReference.DecommissionRequest DecommissionRequest, System.AsyncCallback callback, object asyncState) {
            // Pair with EndDecommission, passing it this IAsyncResult.
            return this.BeginInvoke("Decommission", new object[] {DecommissionRequest}, callback, asyncState);
        }

        /// <remarks/>
        public Tundra.WebTODReference.DecommissionResponse EndDecommission(System.IAsyncResult asyncResult) {
            // Waits for the BeginDecommission exchange and unwraps its first result entry.
            object[] results = this.EndInvoke(asyncResult);
            return ((Tundra.WebTODReference.DecommissionResponse)(results[0]));
        }
    }
}
