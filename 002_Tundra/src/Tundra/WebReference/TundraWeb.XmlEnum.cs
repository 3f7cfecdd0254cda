namespace Tundra.WebReference {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    public enum XmlPaymentType {
        
        /// <remarks/>
        CASH,
        
        /// <remarks/>
        CHEQUE,
        
        /// <remarks/>
        CREDITCARD,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wwwapps.ups.com/tpd/tpd.xsd")]
    public enum XmlDensity {
        
        /// <remarks/>
        RESIDENTIAL,
        
        /// <remarks/>
        COMMERCIAL,
        
        /// <remarks/>
        UNKNOWN,
    }
}
