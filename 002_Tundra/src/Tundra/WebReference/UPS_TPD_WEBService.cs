namespace Tundra.WebReference {
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class XmlRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string location;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string loop;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string deviceName;
        
        /// <remarks/>
        public long version;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string language;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string country;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string key;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class PlannedPickupRequest : XmlRequest {
        
        /// <remarks/>
        public XmlPlannedPickupStop stop;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(XmlPlannedPickupStop))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(XmlFinalDeliveryStop))]
    [DebuggerStepThrough()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(XmlPlannedDeliveryStop))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(XmlFinalPickupStop))]
    [DesignerCategory("code")]
    public class XmlStop {
        
        /// <remarks/>
        public long stopId;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool stopIdSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string slicOverride;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime planDate;
        
        /// <remarks/>
        public int planSequence;
        
        /// <remarks/>
        public XmlDensity density;
        
        /// <remarks/>
        public XmlAddress address;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string userRefOne;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string userRefTwo;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string userRefThree;
    }
    
    /// <remarks/>
    [DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [DebuggerStepThrough()]
    public class XmlPlannedPickupStop : XmlStop {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("packages")]
        public XmlPackage[] packages;
    }
    
    /// <remarks/>
    [DesignerCategory("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(XmlFinalPackage))]
    [DebuggerStepThrough()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    public class XmlPackage {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string trackingNumber;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string trackNumType;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string shipperAccount;
        
        /// <remarks/>
        public XmlMonetaryValue declaredValue;
        
        /// <remarks/>
        public XmlMonetaryValue paymentDue;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class XmlMonetaryValue {
        
        /// <remarks/>
        public decimal amount;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string currency;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class XmlMapItem {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string key;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string value;
    }
    
    /// <remarks/>
    [DebuggerStepThrough()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [DesignerCategory("code")]
    public class XmlBuildingScan {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string scanCode;
        
        /// <remarks/>
        public System.DateTime scanTime;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime futureDate;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool futureDateSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string trackingNumber;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string trackNumType;
        
        /// <remarks/>
        public XmlAddress oldAddress;
        
        /// <remarks/>
        public XmlAddress newAddress;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string remarks;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string userRefOne;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string userRefTwo;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string userRefThree;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string dlLoop;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string dlCar;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class XmlAddress {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string customerName;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string streetNumber;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string streetNamePrefix;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string streetName;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string streetType;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string streetNameSuffix;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string floorNumber;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string suiteNumber;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string state;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string municipality;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string barrio;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string postalCode;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string country;
    }
    
    /// <remarks/>
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    public class XmlInvItem {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string trackNum;
        
        /// <remarks/>
        public System.DateTime scanTime;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string scanCode;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(XmlStopResponse))]
    [DebuggerStepThrough()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [DesignerCategory("code")]
    public class XmlResponse {
        
        /// <remarks/>
        public bool success;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string msgName;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string msgText;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string txId;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class XmlStopResponse : XmlResponse {
        
        /// <remarks/>
        public long stopId;
        
        /// <remarks/>
        public int pkgsReceived;
        
        /// <remarks/>
        public int pkgsAccepted;
        
        /// <remarks/>
        public int pkgsRejected;
    }
    
    /// <remarks/>
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    public class XmlPayment {
        
        /// <remarks/>
        public XmlMonetaryValue value;
        
        /// <remarks/>
        public XmlPaymentType type;
    }
    
    /// <remarks/>
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    public class XmlFinalDeliveryStop : XmlStop {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string sigConfirm;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string delLocCode;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string infoNotice;
        
        /// <remarks/>
        public System.DateTime stopTime;
        
        /// <remarks/>
        public string signature;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("packages")]
        public XmlFinalPackage[] packages;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class XmlFinalPackage : XmlPackage {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string scanCode;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string delRemark;
        
        /// <remarks/>
        public XmlPayment payment;
        
        /// <remarks/>
        public bool swapIndicator;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool swapIndicatorSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string swapTrackNum;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class XmlPlannedDeliveryStop : XmlStop {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("packages")]
        public XmlPackage[] packages;
    }
    
    /// <remarks/>
    [DebuggerStepThrough()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [DesignerCategory("code")]
    public class XmlFinalPickupStop : XmlStop {
        
        /// <remarks/>
        public System.DateTime stopTime;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string scanCode;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("packages")]
        public XmlFinalPackage[] packages;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class PlannedPickupResponse : XmlStopResponse {
    }
    
    /// <remarks/>
    [DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [DebuggerStepThrough()]
    public class FinalDeliveryRequest : XmlRequest {
        
        /// <remarks/>
        public XmlFinalDeliveryStop stop;
    }
    
    /// <remarks/>
    [DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [DebuggerStepThrough()]
    public class FinalDeliveryResponse : XmlStopResponse {
    }
    
    /// <remarks/>
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    public class RetailInventoryRequest : XmlRequest {
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class RetailInventoryResponse : XmlResponse {
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class BuildingScanRequest : XmlRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("scans")]
        public XmlBuildingScan[] scans;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class BuildingScanResponse : XmlResponse {
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class PlannedStopsByLoopRequest : XmlRequest {
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class PlannedStopsByLoopResponse : XmlResponse {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("deliveries")]
        public XmlPlannedDeliveryStop[] deliveries;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pickups")]
        public XmlPlannedPickupStop[] pickups;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class TimeSyncRequest : XmlRequest {
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class TimeSyncResponse : XmlResponse {
        
        /// <remarks/>
        public System.DateTime localTime;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class PlannedDeliveryRequest : XmlRequest {
        
        /// <remarks/>
        public XmlPlannedDeliveryStop stop;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class PlannedDeliveryResponse : XmlStopResponse {
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class FinalPickupRequest : XmlRequest {
        
        /// <remarks/>
        public XmlFinalPickupStop stop;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class FinalPickupResponse : XmlStopResponse {
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class LocationCfgRequest : XmlRequest {
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class LocationCfgResponse : XmlResponse {
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class InterimDeliveryRequest : XmlRequest {
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class InterimDeliveryResponse : XmlResponse {
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class CustomersByLoopRequest : XmlRequest {
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class CustomersByLoopResponse : XmlResponse {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("customers")]
        public XmlAddress[] customers;
    }
}
