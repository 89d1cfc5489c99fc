/*
 * Declares the WCF service contract for editing maps and their entries: three operations work on
 * whole maps and three on entries within maps. Each operation returns void but is not marked
 * one-way, so it is request-reply and the caller waits for a reply or a fault. Each operation
 * declares UnexpectedError and CustomException as typed faults, both sent on the WS-Addressing
 * fault action.
 */
using System.ServiceModel;
using MinoTia.EVS.CTSVAPI;
using MinoTia.EVS.CTSMAPI;

namespace MinoTia.EVS.CTSEdit
{
    [ServiceContract(Namespace = "urn://MinoTia.org/CTSMappingEdit")]
    public interface ICTSMapping
    {
        [OperationContract]
        [FaultContract(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContract(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void InsertMap(MapInfo map);

        /// <summary>
        /// The map to change is named by oldMapName while mapName carries its new name, so a rename
        /// and the other field changes travel in one call.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContract(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void UpdateMap(string oldMapName, string mapName, string sourceCsVersion, string targetCSVersion, string Description);

        [OperationContract(Action = "urn://MinoTia.org/CTSMappingEdit/DeleteMap")]
        [FaultContract(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContract(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void DeleteMap(string mapName, bool cascade);

        [OperationContract]
        [FaultContract(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContract(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void InsertMapEntry(ListOfMapEntry mapEntryList);

        /// <summary>
        /// Only the quality of an existing entry, located by its key, is changed here.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContract(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void UpdateMapEntry(MapEntryKey entryKey, string newQuality);

        [OperationContract]
        [FaultContract(typeof(UnexpectedError), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        [FaultContract(typeof(CustomException), Action = "http://schemas.xmlsoap.org/ws/2004/08/addressing/fault")]
        void DeleteMapEntry(ListOfmapEntryKey entryKey);
    }
}
