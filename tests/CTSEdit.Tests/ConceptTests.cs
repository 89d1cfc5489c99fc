/*
 * Tests the concept editing service: inserting a concept with its designations, properties and
 * relationships, updating and deleting each part, and the faults raised when a part breaks the
 * code system's rules or matches nothing stored. Every test seeds code system 2.16.1 through
 * Terminology before it edits concepts.
 */
using System;
using MinoTia.EVS.CTSVAPI;
using Xunit;
using static MinoTia.EVS.CTSEdit.ExceptionType;

namespace MinoTia.EVS.CTSEdit.Tests
{
    public class ConceptTests : DatabaseTest
    {
        readonly CTSEditConcept _concepts = new CTSEditConcept();
        /// <summary>
        /// Counts concepts, designations, properties and relationships and joins them as digits.
        /// For example, "2211" means two concepts, two designations, one property and one
        /// relationship. The digits read this way only while each count stays below 10.
        /// </summary>
        const string Rows = "SELECT (SELECT count(*) FROM concept) || (SELECT count(*) FROM concept_designation) || (SELECT count(*) FROM concept_property) || "
            + "(SELECT count(*) FROM concept_relationship)";

        static ConceptDesignation Designation(string text, string language, bool preferred = true)
        {
            return new ConceptDesignation { designation = text, language_code = language, preferredForLanguage = preferred };
        }

        /// <summary>
        /// The default code "definition" is the only property that the shared CodeSystem helper
        /// declares.
        /// </summary>
        static ConceptProperty Property(string value, string language = null, string mimeType = null, string code = "definition")
        {
            return new ConceptProperty { property_code = code, propertyValue = value, language_code = language, mimeType_code = mimeType };
        }

        [Fact]
        public void ConceptAndItsParts()
        {
            // B has a single isA relationship to A, and that relationship is deleted later through
            // b.sourceFor.
            var b = Concept("B", "isA", "A");
            b.designatedBy = ListOf(Designation("bee", "en"));
            b.hasProperties = ListOf(Property("insect", "en"));
            Terminology(Concept("A"), b);
            var id = ListOf(Id("B"));
            // The false flag adds the French designation to the existing B instead of creating a
            // concept.
            _concepts.InsertConceptOrAttribute(ListOf(new CompleteCodedConceptDescription { concept_id = Id("B"), designatedBy = ListOf(Designation("abeille", "fr")) }), ListOf(false));
            _concepts.UpdateConcept(id, ListOf("retired"));
            // Each update pairs B with the old parts to find and the new parts to store in their
            // place, here insect/en becoming insecte/fr.
            _concepts.UpdateConceptProperty(id, ListOf(b.hasProperties), ListOf(ListOf(Property("insecte", "fr"))));
            _concepts.UpdateConceptDesignation(id, ListOf(b.designatedBy), ListOf(ListOf(Designation("Bee", "en", false))));
            // A has no designations, so the natural join yields only B's two rows. Each row
            // repeats B's retired status, and the preferred flag reads 1 for abeille and 0 for the
            // updated Bee.
            Assert.Equal("2211 retiredabeillefr1,retiredBeeen0 insectefr", Sql(Rows) + " " + Sql("SELECT group_concat(status || designation || language || preferred) || ' ' || "
                + "(SELECT value || language FROM concept_property) FROM concept NATURAL JOIN concept_designation"));
            _concepts.DeleteConceptProperty(id, ListOf(ListOf(Property("insecte", "fr"))));
            // Bee is passed as preferred here although it was stored as not preferred, and the
            // count below still drops to one designation.
            _concepts.DeleteConceptDesignation(id, ListOf(ListOf(Designation("Bee", "en"))));
            _concepts.DeleteConceptAssociation(id, ListOf(b.sourceFor));
            Assert.Equal("2100", Sql(Rows));
            _concepts.DeleteConcept(id);
            // Deleting B leaves only A, and B's remaining designation goes with it.
            Assert.Equal("1000", Sql(Rows));
        }

        [Fact]
        public void RulesOfAConceptsParts()
        {
            Terminology(Concept("A"));
            // Builds a fresh concept C, lets the given action spoil one part of it, and expects
            // the insert to fail with the given type.
            Action<ExceptionType, Action<CompleteCodedConceptDescription>> insert = (expected, part) =>
            {
                var concept = Concept("C");
                part(concept);
                Fault(expected, () => _concepts.InsertConceptOrAttribute(ListOf(concept), ListOf(true)));
            };
            insert(EmptyDesignation, c => c.designatedBy = ListOf(Designation("", "en")));
            insert(LanguageNoMatchInCodingScheme, c => c.designatedBy = ListOf(Designation("C", "de")));
            // Both en designations default to preferred, which breaks the rule of one preferred
            // designation per language.
            insert(CannotBeTwoDesinationWithIsPreferedSetToTrue, c => c.designatedBy = ListOf(Designation("C", "en"), Designation("c", "en")));
            insert(PropertyNoMatchInCodingScheme, c => c.hasProperties = ListOf(Property("x", code: "colour")));
            // The relation "is" is not declared by 2.16.1, unlike isA.
            insert(NoConceptRelationDefinitionForCS, c => c.sourceFor = Concept("C", "is", "A").sourceFor);
            // The target Z does not exist, even though isA is a valid relation.
            insert(InvalidConceptCode, c => c.sourceFor = Concept("C", "isA", "Z").sourceFor);
            insert(InvalidCodeSystem_ID, c => c.concept_id.codeSystem_id = "2.16.9");
            insert(ConceptAlreadyExist, c => c.concept_id = Id("A"));
            // The false flag adds parts to an existing concept, and Z is not one.
            Fault(InvalidConceptCode, () => _concepts.InsertConceptOrAttribute(ListOf(Concept("Z")), ListOf(false)));
            // Only A remains, so none of the refused inserts left rows behind.
            Assert.Equal("1000", Sql(Rows));
        }

        [Fact]
        public void ChangesOfPartsThatAreNotThere()
        {
            var a = Concept("A");
            // The two designations differ only in the preferred flag, so a lookup by text and
            // language alone is ambiguous.
            a.designatedBy = ListOf(Designation("a", "en"), Designation("a", "en", false));
            a.hasProperties = ListOf(Property("x", "fr", "text/plain"));
            Terminology(a);
            var id = ListOf(Id("A"));
            Fault(CannotBeIdentifiedAUniquePropertyOrDesignation, () => _concepts.UpdateConceptDesignation(id, ListOf(ListOf(a.designatedBy[0])), ListOf(ListOf(a.designatedBy[0]))));
            Fault(PropertyValueThatYouWantToUpdateIsNull, () => _concepts.UpdateConceptProperty(id, ListOf(a.hasProperties), ListOf(ListOf(Property(null)))));
            // The stored property also carries mime type text/plain, so this description without a
            // mime type does not match it.
            Fault(CannotDeleteConceptProperties, () => _concepts.DeleteConceptProperty(id, ListOf(ListOf(Property("x", "fr")))));
            Fault(CannotDeleteRelationOfAConcept, () => _concepts.DeleteConceptAssociation(id, ListOf(Concept("A", "isA", "A").sourceFor)));
            // a.sourceFor is null because A was built without a relation, and two lists are given
            // for a single id. The fault that results carries an UnexpectedError detail.
            Fault<UnexpectedError>(() => _concepts.DeleteConceptAssociation(id, ListOf(a.sourceFor, a.sourceFor)));
            // The mime type is refused for deletion while concept A's property still carries
            // text/plain.
            Fault(CodingSchemeAttributeCannotBeDeleted, () => new CTSEditCodeSystem().DeleteCodeSystemAttribute(ListOf("2.16.1"), ListOf(ListOf(CodeSystemAttribute.mimeType)), ListOf(ListOf("text/plain"))));
        }
    }
}
