/*
 * Declares the WCF service contract for batch edits of concepts: inserts, status updates, updates
 * of properties and designations given old and new lists, and deletes of concepts, properties,
 * designations and relationships. The insert operations take lists of
 * CompleteCodedConceptDescription, and every other operation takes a list of ConceptId values,
 * with any further per-concept data in a list or a list of lists, so one call can touch many
 * concepts. Each operation lists through FaultContract attributes the detail types it may send as
 * typed SOAP faults, all under the same WS-Addressing fault action. These declarations are
 * published in the service metadata, so adding or removing one changes what generated clients
 * expect, while attribute order on a method has no effect.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using MinoTia.EVS.CTSVAPI;

namespace MinoTia.EVS.CTSEdit
{
    [ServiceContract(Namespace = "urn://MinoTia.org/CTSVocabularyEdit")]
    public interface ICTSEditConcept
    {
        /// <summary>
        /// Takes descriptions with a list of bool flags named isNew; this operation, its expand
        /// variant and the property and designation updates declare all six fault detail types used
        /// in this contract.
        /// </summary>
        [OperationContract]
        [FaultContractAttribute(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(NullMethodeParameterOrNoValueStored), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(UnexpectedCorrespondenceBetweenValue), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(UnexpectedNumberOfParametersSupplied), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(UnexpectedNumberOfAttributes), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void InsertConceptOrAttribute(System.Collections.Generic.List<CompleteCodedConceptDescription> concept, System.Collections.Generic.List<bool> isNew);
        
        /// <summary>
        /// List&lt;Boolean&gt; is the same type as List&lt;bool&gt;, so this shares the parameter
        /// types and fault set of InsertConceptOrAttribute; WCF rejects two operations with the
        /// same name, so giving both one name breaks the contract.
        /// </summary>
        [OperationContract]
        [FaultContractAttribute(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(NullMethodeParameterOrNoValueStored), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(UnexpectedCorrespondenceBetweenValue), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(UnexpectedNumberOfAttributes), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(UnexpectedNumberOfParametersSupplied), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void InsertConceptWithExpand(System.Collections.Generic.List<CompleteCodedConceptDescription> concept, List<Boolean> isNew);
        
        /// <summary>
        /// Pairs concept IDs with plain status code strings and declares four fault types, leaving
        /// out the correspondence and parameter-count ones that the property and designation
        /// updates carry.
        /// </summary>
        [OperationContract]
        [FaultContractAttribute(typeof(UnexpectedNumberOfAttributes), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(NullMethodeParameterOrNoValueStored), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void UpdateConcept(System.Collections.Generic.List<ConceptId> concept_id, System.Collections.Generic.List<string> conceptStatus_code);
        /// <summary>
        /// propertiesOld and propertiesNew share one list-of-lists shape beside the flat list of
        /// IDs; the designation update below follows the same pattern with ConceptDesignation.
        /// </summary>
        [OperationContract]
        [FaultContractAttribute(typeof(UnexpectedNumberOfAttributes), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(NullMethodeParameterOrNoValueStored), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(UnexpectedCorrespondenceBetweenValue), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(UnexpectedNumberOfParametersSupplied), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void UpdateConceptProperty(System.Collections.Generic.List<ConceptId> concept_id, System.Collections.Generic.List<System.Collections.Generic.List<ConceptProperty>> propertiesOld, System.Collections.Generic.List<System.Collections.Generic.List<ConceptProperty>> propertiesNew);
        
        /// <summary>
        /// Has the same shape and the same six fault types as UpdateConceptProperty, with
        /// designations in place of properties.
        /// </summary>
        [OperationContract]
        [FaultContractAttribute(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(NullMethodeParameterOrNoValueStored), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(UnexpectedCorrespondenceBetweenValue), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(UnexpectedNumberOfAttributes), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(UnexpectedNumberOfParametersSupplied), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void UpdateConceptDesignation(System.Collections.Generic.List<ConceptId> concept_id, System.Collections.Generic.List<System.Collections.Generic.List<ConceptDesignation>> designationsOld, System.Collections.Generic.List<System.Collections.Generic.List<ConceptDesignation>> designationsNew);
        
        /// <summary>
        /// Needs only IDs; it and the other deletes of concepts, properties and designations
        /// declare the same four fault types, including UnexpectedNumberOfAttributes.
        /// </summary>
        [OperationContract]
        [FaultContractAttribute(typeof(UnexpectedNumberOfAttributes), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(NullMethodeParameterOrNoValueStored), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void DeleteConcept(System.Collections.Generic.List<ConceptId> concept_id);
        
        /// <summary>
        /// Has the same parameter and fault set as DeleteConcept and differs from it only by
        /// operation name.
        /// </summary>
        [OperationContract]
        [FaultContractAttribute(typeof(UnexpectedNumberOfAttributes), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(NullMethodeParameterOrNoValueStored), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void DeleteConceptWithExpand(System.Collections.Generic.List<ConceptId> concept_id);
        
        /// <summary>
        /// Takes a single nested list of ConceptProperty beside the IDs, not the old and new pair
        /// that the update takes.
        /// </summary>
        [OperationContract]
        [FaultContractAttribute(typeof(UnexpectedNumberOfAttributes), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(NullMethodeParameterOrNoValueStored), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void DeleteConceptProperty(System.Collections.Generic.List<ConceptId> concept_id, System.Collections.Generic.List<System.Collections.Generic.List<ConceptProperty>> properties);
        
        /// <summary>
        /// Mirrors DeleteConceptProperty for designations, with the same four fault types listed in
        /// another order.
        /// </summary>
        [OperationContract]
        [FaultContractAttribute(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(NullMethodeParameterOrNoValueStored), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(UnexpectedNumberOfAttributes), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void DeleteConceptDesignation(System.Collections.Generic.List<ConceptId> concept_id, System.Collections.Generic.List<System.Collections.Generic.List<ConceptDesignation>> designations);
        
        /// <summary>
        /// Declares three fault types, the fewest here: of the ten operations it alone omits
        /// UnexpectedNumberOfAttributes, so generated clients do not expect that fault from this
        /// call.
        /// </summary>
        [OperationContract]
        [FaultContractAttribute(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(NullMethodeParameterOrNoValueStored), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void DeleteConceptAssociation(System.Collections.Generic.List<ConceptId> concept_id, System.Collections.Generic.List<System.Collections.Generic.List<ConceptRelationship>> relationships);
    }
}
