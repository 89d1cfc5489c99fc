/*
 * Serializable data types for the mapping API, each placed by XmlType in one shared XML namespace.
 * A map is named by mapName and links a source code system to a target code system. A map entry is
 * identified by the triple of map name, source concept code and target concept code. MapEntry adds
 * a quality to that key, and the two list types carry batches of entries or keys.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MinoTia.EVS.CTSMAPI
{
    [Serializable]
    [XmlType(Namespace = "urn://MinoTia.org/CTSMAPI")]
    public class ValueSetDescriptor
    {
        public string valueSet_id;

        public string valueSet_name;
    }

    [Serializable]
    [XmlType(Namespace = "urn://MinoTia.org/CTSMAPI")]
    public class ValueSetCodeReference
    {
        public string codeSystem_id;

        public string concept_code;
    }

    [Serializable]
    [XmlType(Namespace = "urn://MinoTia.org/CTSMAPI")]
    public class ValueSetConstructor
    {
        public string valueSet_id;
    }

    [Serializable]
    [XmlType(Namespace = "urn://MinoTia.org/CTSMAPI")]
    public class MapInfo
    {
        /// <summary>
        /// CTSMapping treats this name as the map's unique key.
        /// </summary>
        public string mapName;

        /// <summary>
        /// InsertMap requires both code system ids to be already stored.
        /// </summary>
        public string sourceCodeSystem_id;

        /// <summary>
        /// The version strings are stored as given; no check in the shown code touches them.
        /// </summary>
        public string sourceCodeSystemVersion;

        public string targetCodeSystem_id;

        public string targetCodeSystemVersion;

        public string description;
    }

    [Serializable]
    [XmlType(Namespace = "urn://MinoTia.org/CTSMAPI")]
    public class MapEntryKey
    {
        public string mapName;

        public string sourceConcept_code;

        public string targetConcept_code;
    }

    [Serializable]
    [XmlType(Namespace = "urn://MinoTia.org/CTSMAPI")]
    public class MapEntry : MapEntryKey
    {
        /// <summary>
        /// Stored on insert and later replaced by UpdateMapEntry.
        /// </summary>
        public string mapQuality;
    }

    /// <summary>
    /// Named list subclasses give the XML serializer a concrete collection type in this namespace.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "urn://MinoTia.org/CTSMAPI")]
    public class ListOfMapEntry : List<MapEntry>
    {
    }

    [Serializable]
    [XmlType(Namespace = "urn://MinoTia.org/CTSMAPI")]
    public class ListOfmapEntryKey : List<MapEntryKey>
    {
    }
}
