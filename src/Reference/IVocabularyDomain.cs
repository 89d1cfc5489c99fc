/*
 * Declares the WCF service contract for inserting, updating and deleting vocabulary domains, each
 * operation taking a list of domain names with optional parallel lists. It uses the same contract
 * namespace as IEditValueSet. The three operations declare different fault sets.
 */
using System.ServiceModel;
using MinoTia.EVS.CTSMAPI;
using System.Collections.Generic;

namespace MinoTia.EVS.CTSEdit
{
    [ServiceContract(Namespace = "urn://MinoTia.org/CTSMessageEdit")]
    public interface IEditVocabularyDomain
    {
        /// <summary>
        /// This is the only operation here that declares all three typed faults.
        /// </summary>
        [FaultContract(typeof(UnexpectedNumberOfAttributes), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContract(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContract(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [OperationContract]
        void Insert(List<string> vocabularyDomain, List<string> description, List<string> restrictsDomain);

        /// <summary>
        /// CustomException is not declared for this operation, so clients can catch only the two
        /// listed fault types as typed faults.
        /// </summary>
        [FaultContract(typeof(UnexpectedNumberOfAttributes), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContract(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [OperationContract]
        void Udate(List<string> vocabularyDomain, List<string> descriptionNew, List<string> restrictsDomainNew);

        /// <summary>
        /// Only UnexpectedError is declared as a typed fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void Delete(List<string> vocabularyDomain);
    }
}
