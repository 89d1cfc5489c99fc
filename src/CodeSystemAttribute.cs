/*
 * Enumerates the code system attribute kinds the edit calls accept; with XmlSerializer the member
 * names are the serialized values.
 */
using System;
using System.Xml.Serialization;

namespace MinoTia.EVS.CTSEdit
{
    [Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn://MinoTia.org/CTSEdit", TypeName="CodeSystemAttribute")]
    public enum CodeSystemAttribute {
        
        language,
        
        mimeType,
        
        property,
        
        relationQualifier,
        
        relation,
    }
}
