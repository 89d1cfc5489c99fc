/*
 * Declares the WCF service contract for editing value sets: insert, update and delete operations
 * for value sets, their code references, their value set references and their vocabulary domain
 * bindings, plus ReExpandValueSet. It shares its contract namespace with IEditVocabularyDomain.
 * Most operations take several separate lists, and nothing in the contract ties their lengths
 * together. Most operations declare CustomException and UnexpectedError as typed faults.
 * UpdateValueSet declares UnexpectedNumberOfAttributes in place of CustomException.
 */
using System.ServiceModel;
using MinoTia.EVS.CTSMAPI;
using System.Collections.Generic;

namespace MinoTia.EVS.CTSEdit
{
    [ServiceContract(Namespace = "urn://MinoTia.org/CTSMessageEdit")]
    public interface IEditValueSet
    {
        /// <summary>
        /// C# attribute order has no effect, so putting FaultContract before OperationContract
        /// changes nothing about this operation.
        /// </summary>
        [FaultContract(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [OperationContract]
        [FaultContract(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void DeleteValueSet(List<ValueSetDescriptor> valueSetID);

        [OperationContract]
        [FaultContract(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContract(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void DeleteValueSet_CodeReference(ValueSetDescriptor valueSet, List<string> codes);

        [OperationContract]
        [FaultContract(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContract(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void DeleteValueSet_ValueSetReference(ValueSetDescriptor valueSet, List<ValueSetConstructor> valueSetReference);

        /// <summary>
        /// vocabularyDomain and context are plain string lists passed beside the value set list;
        /// any pairing of them by position is left to the implementation.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContract(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void DeleteVocabularyDomain_ValueSet(List<ValueSetDescriptor> valueSet, List<string> vocabularyDomain, List<string> context);


        /// <summary>
        /// Five separate lists describe the new value sets, and the contract does not check their
        /// counts. If a caller sends two descriptors but one description, the mismatch reaches the
        /// service unchanged.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContract(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void InsertValueSet(List<ValueSetDescriptor> valueSet, List<string> basedOnCodeSystem_ID, List<bool> allCodes, List<string> definingExpression, List<string> description);

        /// <summary>
        /// codes and isHeadCode are separate lists, so a head-code flag belongs to a code only by
        /// whatever matching the implementation applies.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContract(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void InsertValueSet_CodeReferece(ValueSetDescriptor valueSet, List<ValueSetCodeReference> codes, List<bool> isHeadCode);

        [OperationContract]
        [FaultContract(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContract(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void InsertValueSet_ValueSetReferece(ValueSetDescriptor valueSet, List<ValueSetConstructor> valueSetReference);

        [OperationContract]
        [FaultContract(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContract(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void InsertVocabularyDomain_ValueSet(List<ValueSetDescriptor> valueSet, List<string> vocabularyDomain, List<string> context);


        /// <summary>
        /// Only UnexpectedNumberOfAttributes and UnexpectedError can be caught as typed faults by
        /// clients of this operation; unlike its neighbours, it does not declare CustomException.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedNumberOfAttributes), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContract(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void UpdateValueSet(List<ValueSetDescriptor> valueSet, List<string> definingExpression, List<string> description);

        /// <summary>
        /// The arguments have the same shape as InsertValueSet_CodeReferece: one descriptor with a
        /// code list and a parallel head-code flag list.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContract(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void UpdateValueSet_CodeReference(ValueSetDescriptor valueSet, List<ValueSetCodeReference> codes, List<bool> isHeadCode);

        [OperationContract]
        [FaultContract(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContract(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void UpdateValueSet_ValueSetReference(ValueSetDescriptor valueSet, List<ValueSetConstructor> valueSetReference);

        /// <summary>
        /// The old value set and context lists come beside the new ones, so the service receives
        /// both the binding to find and its replacement values in one call.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContract(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void UpdateVocabularyDomain_ValueSet(List<ValueSetDescriptor> valueSet, List<string> vocabularyDomain, List<string> context, List<ValueSetDescriptor> valueSetOld, List<string> contextOld);


        /// <summary>
        /// This operation is named by a plain string id rather than by a ValueSetDescriptor like
        /// the other operations, so callers need only the identifier.
        /// </summary>
        [FaultContract(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContract(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [OperationContract]
        void ReExpandValueSet(string valueSetId);
    }
}
