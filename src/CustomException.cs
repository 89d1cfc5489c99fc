/*
 * Holds the error details that service calls send back as typed SOAP fault detail: a kind from
 * ExceptionType, an optional detail message and a readable text. It is a data contract, not an
 * Exception subclass, so it is carried inside a fault and is not thrown on its own. Text is
 * derived from the kind the first time it is read and then cached. Because Text is a DataMember,
 * serializing an instance reads it and so puts the derived message on the wire even if no caller
 * set it.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace MinoTia.EVS.CTSEdit
{    /// <summary>
    /// Code system exceptions
    /// </summary>

    [DataContract]
    public class CustomException
    {
        /// <summary>
        /// Stays null until Text is first read or assigned; null means the message has not yet been
        /// derived.
        /// </summary>
        string _text;
        /// <summary>
        /// Filled only by the two-argument constructor or the Detail setter; otherwise null.
        /// </summary>
        string _detail;
        ExceptionType _exeptionType;

        /// <summary>
        /// Leaves Detail null, so only the fixed message for the kind describes the error.
        /// </summary>
        public CustomException(ExceptionType exceptionType)
        {
            _exeptionType = exceptionType;
        }

        /// <summary>
        /// The message goes into Detail, not Text, so Text still reports the fixed message for the
        /// kind; for example, ConceptCannotBeInserted with "x" reads Text as "Concept cannot be
        /// inserted!" and Detail as "x".
        /// </summary>
        public CustomException(ExceptionType exceptionType, string message)
        {
            _exeptionType = exceptionType;
            _detail = message;
        }
        
        /// <summary>
        /// Changing Type after Text has been read does not change Text, because the cached string
        /// is kept.
        /// </summary>
        [DataMember]
        public ExceptionType Type
        {
            get { return _exeptionType; }
            set { _exeptionType = value; }
        }
        
        [DataMember]
        public string Detail
        {
            get { return _detail; }
            set { _detail = value; }
        }
        
        [DataMember]
        public string Text
        {
            get
            {
                // Derives the text once; later reads return the same string until null is assigned
                // through the setter, which makes the next read derive again from the current
                // Type.
                if (_text == null)
                {
                    switch (_exeptionType)
                    {
                        case ExceptionType.CodingSchemeIDNotInACorrectFormat: _text = "Coding Scheme ID is not in a correct format";
                            break;
                        case ExceptionType.CodingSchemeCannotBeInserted: _text = "Coding Scheme cannot be added";
                            break;
                        case ExceptionType.RelationForCodingSchemeCannotBeInserted: _text = "Correspondent Relation for Coding Scheme cannot be added!";
                            break;
                        case ExceptionType.CodingSchemeCannotBeDeleted: _text = "Coding Schem cannot be deleted";
                            break;
                        case ExceptionType.CodingSchemeRelationCannotBeDeleted: _text = "Coding Scheme Relation cannot be deleted!";
                            break;
                        case ExceptionType.CodingSchemeAttributeCannotBeDeleted: _text = "Coding Scheme Attribute Cannot Be Deleted (is used by concepts)!";
                            break;
                        case ExceptionType.UpdateCodingSchemeAttributesFailed: _text = "Update Coding Scheme Attrbutes Failed!";
                            break;
                        case ExceptionType.InsertCodingSchemeAttributesFailed: _text = "Insert Coding Scheme Attrbutes Failed!";
                            break;
                        case ExceptionType.DuplicateCodingSchemeAttribute: _text = "Duplicate Coding Scheme Attribute!";
                            break;
                        case ExceptionType.ConceptCannotBeInserted: _text = "Concept cannot be inserted!";
                            break;
                        case ExceptionType.CannotDeleteConcept: _text = "Cannot delete concept!";
                            break;
                        case ExceptionType.CannotDeleteConceptProperties: _text = "Cannot delete concept property!";
                            break;
                        case ExceptionType.PropertyNoMatchInCodingScheme: _text = "PROPERTY NO MATCH IN CODING SCHEME!";
                            break;
                        case ExceptionType.RepresentationalFormNoMatchInCodingScheme: _text = "RepresentationalForm NO MATCH IN CODING SCHEME!";
                            break;
                        case ExceptionType.LanguageNoMatchInCodingScheme: _text = "LANGUAGE NO MATCH IN CODING SCHEME!";
                            break;
                        case ExceptionType.CannotInsertConceptProperty: _text = "CANNOT INSERT CONCEPT PROPERTY!";
                            break;
                        case ExceptionType.CannotUpdateConceptProperty: _text = "CANNOT UPDATE CONCEPT PROPERTY!";
                            break;
                        case ExceptionType.CannotDeleteRelationOfAConcept: _text = "Cannot delete relation of a concept!";
                            break;
                        case ExceptionType.CannotInsertConceptAssociationsToCMultiAttrib: _text = "ConceptAssociationsToCMultiAttrib cannot be inserted!";
                            break;
                        case ExceptionType.NoConceptRelationDefinitionForCS: _text = "No Concept Relation Definition For corresponding Coding Scheme";
                            break;
                        case ExceptionType.CannotUpdateConcept: _text = "Cannot update concept!";
                            break;
                        case ExceptionType.CannotBeTwoDesinationWithIsPreferedSetToTrue: _text = "Cannot Be TwoDesinations With isPrefered Set To True!";
                            break;
                        case ExceptionType.CannotBeIdentifiedAUniquePropertyOrDesignation: _text = "Cannot be identified a unique property/designation";
                            break;
                        case ExceptionType.NoRelationForCodingSchemeHasBeenDefined: _text = "NO RELATION FOR CODING SCHEME HAS BEEN DEFINED!";
                            break;
                        case ExceptionType.AssociationCannotBeInserted: _text = "ASSOCIATION CANNOT BE INSERTED!";
                            break;
                        case ExceptionType.AssociationCannotBeUpdated: _text = "ASSOCIATION CANNOT BE UPDATED!";
                            break;
                        case ExceptionType.AssociationCannotBeDeleted: _text = "ASSOCIATION CANNOT BE DELETED!";
                            break;
                        case ExceptionType.CodingSchemeAlreadyExists: _text = "There is already a coding scheme with the same parameters in DB!";
                            break;
                        case ExceptionType.PropertyValueThatYouWantToUpdateIsNull: _text = "Property value that you want to update is null. Update cannot be perform";
                            break;
                        // Any kind without a case above gets this generic message, so a new
                        // ExceptionType member needs its own case to report a specific text.
                        default: _text = "Unexpected error!";
                            break;
                    }
                }
                return _text;
            }
            // An explicit value, even one set before the first read, overrides the derived text,
            // as does a value set during deserialization.
            set { _text = value; }
        }
    }
}
