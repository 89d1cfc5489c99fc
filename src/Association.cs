/*
 * Plain serializable data holders for associations. Association names a relationship by code
 * within a code system, and AssociationAttribute carries symmetric and transitive flags plus a
 * reverse relationship code. AssociationFullDescription pairs one of each for the insert and
 * update calls. The XmlType attributes fix the XML type names and namespace, so renaming a class
 * leaves its XML type name unchanged, but renaming a property or public field changes the element
 * name.
 */
using System;
using System.Xml.Serialization;

namespace MinoTia.EVS.CTSEdit
{
    [Serializable]
    [XmlTypeAttribute(Namespace = "urn://MinoTia.org/CTSEdit", TypeName = "AssociationAttribute")]
    public class AssociationAttribute
    {

        private bool isSymetric;

        private bool isTransitive;

        private string reverseRelationShipCode;
        
        public bool IsTransitive
        {
            get { return isTransitive; }
            set { isTransitive = value; }
        }
        
        public bool IsSymetric
        {
            get { return isSymetric; }
            set { isSymetric = value; }
        }
        
        public string ReverseRelationShipCode
        {
            get { return reverseRelationShipCode; }
            set { reverseRelationShipCode = value; }
        }
    }


    [Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn://MinoTia.org/CTSEdit", TypeName = "Association")]
    public class Association
    {

        private string relationShipCode;

        private string codeSystemID;

        public string RelationShipCode
        {
            get { return relationShipCode; }
            set { relationShipCode = value; }
        }
        
        public string CodeSystemID
        {
            get { return codeSystemID; }
            set { codeSystemID = value; }
        }

    }

    [Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn://MinoTia.org/CTSEdit", TypeName = "AssociationFullDescription")]
    public class AssociationFullDescription 
    {
        
        /// <summary>
        /// Neither field is created by default, so a new instance holds two nulls until the caller
        /// assigns both.
        /// </summary>
        public Association association;
        
        public AssociationAttribute attributes;


    }
}
