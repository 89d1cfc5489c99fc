/*
 * Edits concepts of a code system, together with their designations, properties and outgoing
 * relationships. Each public method hands a lambda to Run, so all of its row changes share one
 * transaction. The paired update and delete methods go through Each, which walks parallel nested
 * lists. Remove deletes stored rows by exact match, and Add checks values against the code
 * system's declared attributes before it inserts. The WithExpand variants then recompute every
 * value-set expansion so that expansions follow the changed concepts.
 */
using System;
using System.Collections.Generic;
using MinoTia.EVS.CTSVAPI;
using static MinoTia.EVS.CTSEdit.ExceptionType;

namespace MinoTia.EVS.CTSEdit
{
    public class CTSEditConcept : CTSEditServiceBase, ICTSEditConcept
    {
        public void InsertConceptOrAttribute(List<CompleteCodedConceptDescription> concept, List<bool> isNew)
        {
            // isNew decides for each entry whether the concept row is created, or whether the
            // concept must already exist and only gains details.
            Run(ConceptCannotBeInserted, () => Insert(concept, isNew));
        }

        public void InsertConceptWithExpand(List<CompleteCodedConceptDescription> concept, List<bool> isNew)
        {
            // Passing null recomputes the expansion of every value set, in the same transaction as
            // the insert.
            Run(ConceptCannotBeInserted, () => { Insert(concept, isNew); Expand(null); });
        }

        public void UpdateConcept(List<ConceptId> concept_id, List<string> conceptStatus_code)
        {
            // With no refusal type, a constraint violation surfaces as UnexpectedError. A concept
            // that matches no row fails as CannotUpdateConcept.
            Run(null, () =>
            {
                Need(concept_id, conceptStatus_code);
                for (int i = 0; i < concept_id.Count; i++)
                    Require(Exec("UPDATE concept SET status = @2 WHERE cs_id = @0 AND code = @1", concept_id[i].codeSystem_id, concept_id[i].concept_code, conceptStatus_code[i]) == 1, CannotUpdateConcept);
            });
        }

        public void UpdateConceptProperty(List<ConceptId> concept_id, List<List<ConceptProperty>> propertiesOld, List<List<ConceptProperty>> propertiesNew)
        {
            Run(CannotUpdateConceptProperty, () => Each(concept_id, propertiesOld, propertiesNew, (id, old, property) =>
            {
                // The old property must match exactly one row. Remove compares with IS, so a null
                // field matches only a stored NULL.
                Require(Remove(id, old) == 1, CannotBeIdentifiedAUniquePropertyOrDesignation);
                // This check comes after the delete. When it fails, Run's transaction rolls back
                // the delete as well.
                Require(property.propertyValue != null, PropertyValueThatYouWantToUpdateIsNull);
                Add(id, property);
            }));
        }

        public void UpdateConceptDesignation(List<ConceptId> concept_id, List<List<ConceptDesignation>> designationsOld, List<List<ConceptDesignation>> designationsNew)
        {
            Run(CannotUpdateConcept, () => Each(concept_id, designationsOld, designationsNew, (id, old, designation) =>
            {
                Require(Remove(id, old) == 1, CannotBeIdentifiedAUniquePropertyOrDesignation);
                // Add checks the new designation again, including the rule of one preferred
                // designation per language.
                Add(id, designation);
            }));
        }

        public void DeleteConcept(List<ConceptId> concept_id)
        {
            // Each concept must delete exactly one row.
            Run(CannotDeleteConcept, () => Delete(concept_id));
        }

        public void DeleteConceptWithExpand(List<ConceptId> concept_id)
        {
            Run(CannotDeleteConcept, () => { Delete(concept_id); Expand(null); });
        }

        public void DeleteConceptProperty(List<ConceptId> concept_id, List<List<ConceptProperty>> properties)
        {
            // The same list is passed as items and as pairs, so the pairing check always holds and
            // the third lambda argument repeats the second. Deleting several identical rows counts
            // as success.
            Run(null, () => Each(concept_id, properties, properties, (id, property, same) =>
                Require(Remove(id, property) > 0, CannotDeleteConceptProperties)));
        }

        public void DeleteConceptDesignation(List<ConceptId> concept_id, List<List<ConceptDesignation>> designations)
        {
            Run(null, () => Each(concept_id, designations, designations, (id, designation, same) =>
                Require(Remove(id, designation) > 0, CannotBeIdentifiedAUniquePropertyOrDesignation)));
        }

        public void DeleteConceptAssociation(List<ConceptId> concept_id, List<List<ConceptRelationship>> relationships)
        {
            // A relationship is matched by source, relation code and target. The source comes from
            // concept_id; the relationship's own sourceConcept_id is not read.
            Run(null, () => Each(concept_id, relationships, relationships, (id, relationship, same) =>
                Require(Exec("DELETE FROM concept_relationship WHERE source_cs = @0 AND source_code = @1 AND relation_code = @2 AND target_cs = @3 AND target_code = @4",
                    id.codeSystem_id, id.concept_code, relationship.relationship_code, relationship.targetConcept_id.codeSystem_id, relationship.targetConcept_id.concept_code) > 0, CannotDeleteRelationOfAConcept)));
        }

        void Insert(List<CompleteCodedConceptDescription> concept, List<bool> isNew)
        {
            Need(concept, isNew);
            for (int i = 0; i < concept.Count; i++)
            {
                ConceptId id = concept[i].concept_id;
                // The code system must exist even when the concept is not new.
                Require(CodeSystemStored(id.codeSystem_id), InvalidCodeSystem_ID);
                // A new concept must not exist yet. Otherwise the concept must exist, and the call
                // only adds its designations, properties and relationships.
                if (isNew[i])
                {
                    Require(!ConceptStored(id.codeSystem_id, id.concept_code), ConceptAlreadyExist);
                    Exec("INSERT INTO concept VALUES (@0, @1, @2)", id.codeSystem_id, id.concept_code, concept[i].conceptStatus_code);
                }
                else Require(ConceptStored(id.codeSystem_id, id.concept_code), InvalidConceptCode);
                (concept[i].designatedBy ?? new List<ConceptDesignation>()).ForEach(designation => Add(id, designation));
                (concept[i].hasProperties ?? new List<ConceptProperty>()).ForEach(property => Add(id, property));
                // Null detail lists count as empty. The source of each relationship is the concept
                // being inserted.
                foreach (ConceptRelationship relationship in concept[i].sourceFor ?? new List<ConceptRelationship>())
                {
                    ConceptId target = relationship.targetConcept_id;
                    // The relation code needs an association defined in the source concept's code
                    // system, not the target's.
                    Require(Exists("SELECT 1 FROM association WHERE cs_id = @0 AND relation_code = @1", id.codeSystem_id, relationship.relationship_code), NoConceptRelationDefinitionForCS);
                    // The target must already be stored. Entries are handled in list order, so a
                    // target that appears later in the same list is not found yet.
                    Require(ConceptStored(target.codeSystem_id, target.concept_code), InvalidConceptCode);
                    Exec("INSERT INTO concept_relationship VALUES (@0, @1, @2, @3, @4)", id.codeSystem_id, id.concept_code, relationship.relationship_code, target.codeSystem_id, target.concept_code);
                }
            }
        }

        void Delete(List<ConceptId> concept_id)
        {
            Need(concept_id);
            foreach (ConceptId id in concept_id)
                Require(Exec("DELETE FROM concept WHERE cs_id = @0 AND code = @1", id.codeSystem_id, id.concept_code) == 1, CannotDeleteConcept);
        }

        /// <summary>
        /// concept_id, items and pairs must share a count, and for each i items[i] and pairs[i]
        /// must also share one. The action then receives the concept with the j-th item and the
        /// j-th pair. Example: two concepts with old lists of 2 and 1 properties need new lists of
        /// 2 and 1.
        /// </summary>
        void Each<T>(List<ConceptId> concept_id, List<List<T>> items, List<List<T>> pairs, Action<ConceptId, T, T> action)
        {
            Need(concept_id, items, pairs);
            for (int i = 0; i < concept_id.Count; i++)
            {
                PairInner(items[i], pairs[i]);
                for (int j = 0; j < items[i].Count; j++)
                    action(concept_id[i], items[i][j], pairs[i][j]);
            }
        }

        /// <summary>
        /// Returns the number of rows deleted. IS lets a null field match a stored NULL, where =
        /// would match nothing.
        /// </summary>
        int Remove(ConceptId id, ConceptDesignation designation)
        {
            return Exec("DELETE FROM concept_designation WHERE cs_id = @0 AND code = @1 AND designation IS @2 AND language IS @3", id.codeSystem_id, id.concept_code,
                designation.designation, designation.language_code);
        }

        int Remove(ConceptId id, ConceptProperty property)
        {
            return Exec("DELETE FROM concept_property WHERE cs_id = @0 AND code = @1 AND property_code IS @2 AND value IS @3 AND language IS @4 AND mime_type IS @5",
                id.codeSystem_id, id.concept_code, property.property_code, property.propertyValue, property.language_code, property.mimeType_code);
        }

        /// <summary>
        /// The designation text and its language are required, and the language must be declared
        /// for the code system.
        /// </summary>
        void Add(ConceptId id, ConceptDesignation designation)
        {
            Require(!string.IsNullOrEmpty(designation.designation), EmptyDesignation);
            Require(!string.IsNullOrEmpty(designation.language_code), EmptyLanguageForDesignation);
            Require(Attribute(id.codeSystem_id, CodeSystemAttribute.language, designation.language_code), LanguageNoMatchInCodingScheme);
            Exec("INSERT INTO concept_designation VALUES (@0, @1, @2, @3, @4)", id.codeSystem_id, id.concept_code, designation.designation, designation.language_code, designation.preferredForLanguage);
            // This check runs after the insert. If any language now has more than one preferred
            // designation for this concept, the fault makes Run roll back the insert. Example:
            // adding a second preferred designation in the same language gives a count of 2 and
            // fails.
            Require(!Exists("SELECT 1 FROM concept_designation WHERE cs_id = @0 AND code = @1 AND preferred GROUP BY language HAVING count(*) > 1", id.codeSystem_id, id.concept_code), CannotBeTwoDesinationWithIsPreferedSetToTrue);
        }

        /// <summary>
        /// The property code must be declared for the code system. Language and MIME type are
        /// optional, but when present they must be declared too. A null propertyValue is accepted
        /// here.
        /// </summary>
        void Add(ConceptId id, ConceptProperty property)
        {
            Require(Attribute(id.codeSystem_id, CodeSystemAttribute.property, property.property_code), PropertyNoMatchInCodingScheme);
            Require(string.IsNullOrEmpty(property.language_code) || Attribute(id.codeSystem_id, CodeSystemAttribute.language, property.language_code), LanguageNoMatchInCodingScheme);
            Require(string.IsNullOrEmpty(property.mimeType_code) || Attribute(id.codeSystem_id, CodeSystemAttribute.mimeType, property.mimeType_code), RepresentationalFormNoMatchInCodingScheme);
            Exec("INSERT INTO concept_property VALUES (@0, @1, @2, @3, @4, @5)", id.codeSystem_id, id.concept_code, property.property_code, property.propertyValue, property.language_code, property.mimeType_code);
        }
    }
}
