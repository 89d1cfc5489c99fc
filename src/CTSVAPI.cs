/*
 * Data classes exchanged with the edit services, XML-serialized under one namespace. They hold
 * public fields only and no logic.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MinoTia.EVS.CTSVAPI
{
    [Serializable]
    [XmlType(Namespace = "urn://MinoTia.org/CTSVAPI")]
    public class ConceptId
    {
        public string codeSystem_id;

        public string concept_code;
    }

    [Serializable]
    [XmlType(Namespace = "urn://MinoTia.org/CTSVAPI")]
    public class CodeSystemIdAndVersions
    {
        public string codeSystem_id;

        public string codeSystem_name;

        /// <summary>
        /// Null means no versions. An update replaces the stored versions with this list.
        /// </summary>
        public List<string> codeSystem_versions;
    }

    [Serializable]
    [XmlType(Namespace = "urn://MinoTia.org/CTSVAPI")]
    public class CodeSystemInfo
    {
        public CodeSystemIdAndVersions codeSystem;

        public string fullName;

        public string codeSystemDescription;

        /// <summary>
        /// These five lists become code-system attributes, in this order. A null list adds nothing.
        /// </summary>
        public List<string> supportedLanguages;

        public List<string> supportedMimeTypes;

        public List<string> supportedProperties;

        public List<string> supportedRelationQualifiers;

        public List<string> supportedRelations;
    }

    [Serializable]
    [XmlType(Namespace = "urn://MinoTia.org/CTSVAPI")]
    public class ConceptProperty
    {
        public string property_code;

        /// <summary>
        /// Must be non-null when it is the new value in a property update.
        /// </summary>
        public string propertyValue;

        /// <summary>
        /// Optional. When present it must be a declared language, and likewise mimeType_code must
        /// be a declared MIME type.
        /// </summary>
        public string language_code;

        public string mimeType_code;
    }

    [Serializable]
    [XmlType(Namespace = "urn://MinoTia.org/CTSVAPI")]
    public class ConceptDesignation
    {
        public string designation;

        public string language_code;

        /// <summary>
        /// A concept accepts at most one preferred designation per language.
        /// </summary>
        public bool preferredForLanguage;
    }

    [Serializable]
    [XmlType(Namespace = "urn://MinoTia.org/CTSVAPI")]
    public class ConceptRelationship
    {
        /// <summary>
        /// Not read on insert: the source is the concept that carries this relationship.
        /// </summary>
        public ConceptId sourceConcept_id;

        public string relationship_code;

        public ConceptId targetConcept_id;
    }

    [Serializable]
    [XmlType(Namespace = "urn://MinoTia.org/CTSVAPI")]
    public class CompleteCodedConceptDescription
    {
        public ConceptId concept_id;

        public string conceptStatus_code;

        public List<ConceptDesignation> designatedBy;

        public List<ConceptProperty> hasProperties;

        /// <summary>
        /// Each target must already be stored. Each relation code must have an association in the
        /// source concept's code system.
        /// </summary>
        public List<ConceptRelationship> sourceFor;
    }
}
