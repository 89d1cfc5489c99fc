/*
 * Declares the WCF service contract for batch edits of associations, each operation taking a list.
 * Delete needs only Association identifiers, a relationship code plus a code system ID, while
 * Insert and Update take AssociationFullDescription entries that also carry the attribute set. The
 * FaultContract attributes name the detail types each operation may return as typed SOAP faults,
 * all under the same WS-Addressing fault action. They are published in the service metadata, so
 * changing them changes what generated clients expect.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ServiceModel;

namespace MinoTia.EVS.CTSEdit
{
    [System.ServiceModel.ServiceContract(Namespace = "urn://MinoTia.org/CTSVocabularyEdit")]
    public interface ICTSEditAssociation
    {
        [System.ServiceModel.FaultContract(typeof(MinoTia.EVS.CTSEdit.UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [System.ServiceModel.FaultContract(typeof(MinoTia.EVS.CTSEdit.NullMethodeParameterOrNoValueStored), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [System.ServiceModel.FaultContract(typeof(MinoTia.EVS.CTSEdit.CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [System.ServiceModel.OperationContract()]
        void DeleteAssociation(System.Collections.Generic.List<Association> associationsList);

        /// <summary>
        /// Attribute order has no meaning here: OperationContract placed among the fault
        /// declarations works the same as listing it first.
        /// </summary>
        [System.ServiceModel.FaultContract(typeof(MinoTia.EVS.CTSEdit.UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [System.ServiceModel.OperationContract()]
        [System.ServiceModel.FaultContract(typeof(MinoTia.EVS.CTSEdit.NullMethodeParameterOrNoValueStored), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [System.ServiceModel.FaultContract(typeof(MinoTia.EVS.CTSEdit.CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void InsertAssociation(System.Collections.Generic.List<MinoTia.EVS.CTSEdit.AssociationFullDescription> associationDescriptionList);
        
        /// <summary>
        /// Of the three operations only Update lists UnexpectedNumberOfAttributes, so generated
        /// clients expect that fault here alone.
        /// </summary>
        [System.ServiceModel.OperationContract()]
        [System.ServiceModel.FaultContract(typeof(MinoTia.EVS.CTSEdit.UnexpectedNumberOfAttributes), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [System.ServiceModel.FaultContract(typeof(MinoTia.EVS.CTSEdit.UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [System.ServiceModel.FaultContract(typeof(MinoTia.EVS.CTSEdit.NullMethodeParameterOrNoValueStored), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [System.ServiceModel.FaultContract(typeof(MinoTia.EVS.CTSEdit.CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void UpdateAssociation(System.Collections.Generic.List<MinoTia.EVS.CTSEdit.AssociationFullDescription> associationList);
    }
}
