using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MinoTia.EVS.CTSMAPI
{
    [Serializable]
    [XmlTypeAttribute(Namespace = "urn://MinoTia.org/CTSMAPI", TypeName = "ValueSetDescriptor")]
    public class ValueSetDescriptor
    {
        public string valueSet_id;

        public string valueSet_name;
    }

    [Serializable]
    [XmlTypeAttribute(Namespace = "urn://MinoTia.org/CTSMAPI", TypeName = "ValueSetCodeReference")]
    public class ValueSetCodeReference
    {
        public string codeSystem_id;

        public string concept_code;
    }

    // A value set that another value set includes.
    [Serializable]
    [XmlTypeAttribute(Namespace = "urn://MinoTia.org/CTSMAPI", TypeName = "ValueSetConstructor")]
    public class ValueSetConstructor
    {
        public string valueSet_id;
    }

    [Serializable]
    [XmlTypeAttribute(Namespace = "urn://MinoTia.org/CTSMAPI", TypeName = "MapInfo")]
    public class MapInfo
    {
        public string mapName;

        public string sourceCodeSystem_id;

        public string sourceCodeSystemVersion;

        public string targetCodeSystem_id;

        public string targetCodeSystemVersion;

        public string description;
    }

    [Serializable]
    [XmlTypeAttribute(Namespace = "urn://MinoTia.org/CTSMAPI", TypeName = "MapEntryKey")]
    public class MapEntryKey
    {
        public string mapName;

        public string sourceConcept_code;

        public string targetConcept_code;
    }

    [Serializable]
    [XmlTypeAttribute(Namespace = "urn://MinoTia.org/CTSMAPI", TypeName = "MapEntry")]
    public class MapEntry : MapEntryKey
    {
        public string mapQuality;
    }

    [Serializable]
    [XmlTypeAttribute(Namespace = "urn://MinoTia.org/CTSMAPI", TypeName = "ListOfMapEntry")]
    public class ListOfMapEntry : List<MapEntry>
    {
    }

    [Serializable]
    [XmlTypeAttribute(Namespace = "urn://MinoTia.org/CTSMAPI", TypeName = "ListOfmapEntryKey")]
    public class ListOfmapEntryKey : List<MapEntryKey>
    {
    }
}
