/*
 * Declares the WCF service contract for editing code systems and their attributes in batches.
 * Insert takes a list of CodeSystemInfo with a list of bool flags named isNew. The attribute
 * update and delete take a flat list of code system IDs alongside lists of lists whose nesting
 * matches across the attribute and value parameters. Each operation lists through FaultContract
 * attributes the detail types it can return as typed SOAP faults, all under the same WS-Addressing
 * fault action, and the set differs per operation. Attribute order on a method has no effect.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using MinoTia.EVS.CTSVAPI;


namespace MinoTia.EVS.CTSEdit
{
    [ServiceContract(Namespace = "urn://MinoTia.org/CTSVocabularyEdit")]
    public interface ICTSEditCodeSytem
    {
        /// <summary>
        /// Insert declares UnexpectedCorrespondenceBetweenValue but neither of the count-related
        /// fault types.
        /// </summary>
        [OperationContract]
        [FaultContractAttribute(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(UnexpectedCorrespondenceBetweenValue), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(NullMethodeParameterOrNoValueStored), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void InsertCodeSystemOrAttribute(System.Collections.Generic.List<CodeSystemInfo> codeSystem, System.Collections.Generic.List<bool> isNew);
        
        /// <summary>
        /// Takes three lists, two of them plain strings; it declares six fault types and is the
        /// only operation here listing UnexpectedNumberOfParametersSupplied.
        /// </summary>
        [OperationContract]
        [FaultContractAttribute(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(NullMethodeParameterOrNoValueStored), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(UnexpectedCorrespondenceBetweenValue), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(UnexpectedNumberOfParametersSupplied), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(UnexpectedNumberOfAttributes), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void UpdateCodeSystem(System.Collections.Generic.List<CodeSystemIdAndVersions> codeSystem, System.Collections.Generic.List<string> codeSystemDescription, List<String> fullName);
        
        /// <summary>
        /// attribute, attributeOldValue and attributeNewValue share one list-of-lists shape, and
        /// the kinds come from the CodeSystemAttribute enum rather than free strings.
        /// </summary>
        [OperationContract]
        [FaultContractAttribute(typeof(UnexpectedNumberOfAttributes), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(NullMethodeParameterOrNoValueStored), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void UpdateCodeSystemAttribute(System.Collections.Generic.List<string> codeSystemID, System.Collections.Generic.List<System.Collections.Generic.List<CodeSystemAttribute>> attribute, System.Collections.Generic.List<System.Collections.Generic.List<string>> attributeOldValue, System.Collections.Generic.List<System.Collections.Generic.List<string>> attributeNewValue);

        /// <summary>
        /// Takes only IDs and declares three fault types, the fewest in this contract, leaving out
        /// both count-related ones.
        /// </summary>
        [OperationContract]
        [FaultContractAttribute(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(NullMethodeParameterOrNoValueStored), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void DeleteCodeSystem(System.Collections.Generic.List<string> codeSystemID);

        /// <summary>
        /// Takes one value list beside the attribute lists instead of an old and new pair, and
        /// still declares UnexpectedNumberOfAttributes.
        /// </summary>
        [OperationContract]
        [FaultContractAttribute(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(NullMethodeParameterOrNoValueStored), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(UnexpectedNumberOfAttributes), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContractAttribute(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void DeleteCodeSystemAttribute(System.Collections.Generic.List<string> codeSystemID, System.Collections.Generic.List<System.Collections.Generic.List<CodeSystemAttribute>> attribute, System.Collections.Generic.List<System.Collections.Generic.List<string>> attributeValue);
    }
}
