/*
 * Validates and stores code-system associations: each one holds a relation code of a code system,
 * with transitive and symmetric flags and a reverse code. Each method checks its list with Need.
 * It then handles the entries one by one inside Run's single transaction, so one failing entry
 * rolls back the whole list.
 */
using System.Collections.Generic;
using static MinoTia.EVS.CTSEdit.ExceptionType;

namespace MinoTia.EVS.CTSEdit
{
    public class CTSEditAssociation : CTSEditServiceBase, ICTSEditAssociation
    {
        public void InsertAssociation(List<AssociationFullDescription> associationDescriptionList)
        {
            // A constraint violation raised by the insert itself reaches the caller as
            // AssociationCannotBeInserted, because that refusal type is passed to Run.
            Run(AssociationCannotBeInserted, () =>
            {
                Need(associationDescriptionList);
                foreach (AssociationFullDescription description in associationDescriptionList)
                {
                    Association association = description.association;
                    Require(CodeSystemStored(association.CodeSystemID), InvalidCodeSystem_ID);
                    // The relation code must already be stored as a relation attribute of the code
                    // system, as written by CTSEditCodeSystem.
                    Require(Attribute(association.CodeSystemID, CodeSystemAttribute.relation, association.RelationShipCode), NoRelationForCodingSchemeHasBeenDefined);
                    Exec("INSERT INTO association VALUES (@0, @1, @2, @3, @4)", association.CodeSystemID, association.RelationShipCode,
                        description.attributes.IsTransitive, description.attributes.IsSymetric, description.attributes.ReverseRelationShipCode);
                }
            });
        }

        public void UpdateAssociation(List<AssociationFullDescription> associationList)
        {
            Run(AssociationCannotBeUpdated, () =>
            {
                Need(associationList);
                // Exactly one row must match the code system and relation code. If none matches,
                // the whole call fails and nothing is kept.
                foreach (AssociationFullDescription description in associationList)
                    Require(Exec("UPDATE association SET is_transitive = @2, is_symetric = @3, reverse_code = @4 WHERE cs_id = @0 AND relation_code = @1",
                        description.association.CodeSystemID, description.association.RelationShipCode, description.attributes.IsTransitive,
                        description.attributes.IsSymetric, description.attributes.ReverseRelationShipCode) == 1, AssociationCannotBeUpdated);
            });
        }

        public void DeleteAssociation(List<Association> associationsList)
        {
            Run(AssociationCannotBeDeleted, () =>
            {
                Need(associationsList);
                // Each association must delete exactly one row, otherwise InvalidAssociation is
                // raised.
                foreach (Association association in associationsList)
                    Require(Exec("DELETE FROM association WHERE cs_id = @0 AND relation_code = @1", association.CodeSystemID, association.RelationShipCode) == 1, InvalidAssociation);
            });
        }
    }
}
