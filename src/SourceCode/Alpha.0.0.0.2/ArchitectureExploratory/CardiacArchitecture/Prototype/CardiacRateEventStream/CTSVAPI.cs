using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MinoTia.EVS.CTSVAPI
{
    [Serializable]
    [XmlTypeAttribute(Namespace = "urn://MinoTia.org/CTSVAPI", TypeName = "ConceptId")]
    public class ConceptId
    {
        public string codeSystem_id;

        public string concept_code;
    }

    [Serializable]
    [XmlTypeAttribute(Namespace = "urn://MinoTia.org/CTSVAPI", TypeName = "CodeSystemIdAndVersions")]
    public class CodeSystemIdAndVersions
    {
        public string codeSystem_id;

        public string codeSystem_name;

        public List<string> codeSystem_versions;
    }

    [Serializable]
    [XmlTypeAttribute(Namespace = "urn://MinoTia.org/CTSVAPI", TypeName = "CodeSystemInfo")]
    public class CodeSystemInfo
    {
        public CodeSystemIdAndVersions codeSystem;

        public string fullName;

        public string codeSystemDescription;

        public List<string> supportedLanguages;

        public List<string> supportedMimeTypes;

        public List<string> supportedProperties;

        public List<string> supportedRelationQualifiers;

        public List<string> supportedRelations;
    }

    [Serializable]
    [XmlTypeAttribute(Namespace = "urn://MinoTia.org/CTSVAPI", TypeName = "ConceptProperty")]
    public class ConceptProperty
    {
        public string property_code;

        public string propertyValue;

        public string language_code;

        public string mimeType_code;
    }

    [Serializable]
    [XmlTypeAttribute(Namespace = "urn://MinoTia.org/CTSVAPI", TypeName = "ConceptDesignation")]
    public class ConceptDesignation
    {
        public string designation;

        public string language_code;

        public bool preferredForLanguage;
    }

    [Serializable]
    [XmlTypeAttribute(Namespace = "urn://MinoTia.org/CTSVAPI", TypeName = "ConceptRelationship")]
    public class ConceptRelationship
    {
        public ConceptId sourceConcept_id;

        public string relationship_code;

        public ConceptId targetConcept_id;
    }

    [Serializable]
    [XmlTypeAttribute(Namespace = "urn://MinoTia.org/CTSVAPI", TypeName = "CompleteCodedConceptDescription")]
    public class CompleteCodedConceptDescription
    {
        public ConceptId concept_id;

        public string conceptStatus_code;

        public List<ConceptDesignation> designatedBy;

        public List<ConceptProperty> hasProperties;

        public List<ConceptRelationship> sourceFor;
    }
}
