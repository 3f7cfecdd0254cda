/*
 * Request and response types for a web service, serialized by XmlSerializer into one schema
 * namespace. They cover three exchanges: commission, decommission and update. Each response has a
 * success flag; the commission and decommission responses also carry an ErrorDetails, and the
 * update response carries a cab byte array. The key field appears in the commission request and
 * response and in the decommission and update requests.
 */
namespace Tundra.WebTODReference {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.Xml.Schema;
    using System.Web.Services;
    using System.ComponentModel;
    
    
    /// <summary>
    /// DebuggerStepThrough makes the debugger skip these members. AnonymousType=true marks the type
    /// as declared inline in the schema rather than by name.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://upsapps.dalsalor.com/tod/tod.xsd")]
    public class CommissionRequest {
        
        /// <summary>
        /// DataType token makes the serializer treat the string as xs:token. A null field is left
        /// out of the XML.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string key;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string locCode;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string appAbbr;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string model;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string os;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string serialNum;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://upsapps.dalsalor.com/tod/tod.xsd")]
    public class CommissionResponse {
        
        /// <summary>
        /// A bool cannot be null, so it is always written, and a missing element reads back as
        /// false.
        /// </summary>
        public bool success;
        
        /// <summary>
        /// Null when the response has no error element.
        /// </summary>
        public ErrorDetails error;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string key;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://upsapps.dalsalor.com/tod/tod.xsd")]
    public class DecommissionRequest {
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string key;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://upsapps.dalsalor.com/tod/tod.xsd")]
    public class DecommissionResponse {
        
        public bool success;
        
        public ErrorDetails error;
    }
    
    /// <summary>
    /// A named schema type, not anonymous, so both responses share it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://upsapps.dalsalor.com/tod/tod.xsd")]
    public class ErrorDetails {
        
        public string reason;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://upsapps.dalsalor.com/tod/tod.xsd")]
    public class UpdateRequest {
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string key;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string appAbbr;
        
        /// <summary>
        /// A value type, so it is always serialized; it defaults to 0.
        /// </summary>
        public long version;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string serialNum;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://upsapps.dalsalor.com/tod/tod.xsd")]
    public class UpdateResponse {
        
        public bool success;
        
        /// <summary>
        /// The bytes travel as base64 text. The field is null when the element is absent.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] cab;
    }
}
