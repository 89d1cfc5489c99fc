using System;
using System.ServiceModel;
using MinoTia.EVS.CTSVAPI;
using Xunit;

namespace MinoTia.EVS.CTSEdit.Tests
{
    public class ConceptTests : DatabaseTest
    {
        readonly CTSEditConcept _concepts = new CTSEditConcept();
        const string Parts = "SELECT ifnull((SELECT group_concat(designation || language || preferred) FROM concept_designation), '') || '|' || "
            + "ifnull((SELECT group_concat(value || language) FROM concept_property), '') || '|' || ifnull((SELECT group_concat(relation_code || target_code) FROM concept_relationship), '')";

        static ConceptDesignation Designation(string text, string language, bool preferred)
        {
            return new ConceptDesignation { designation = text, language_code = language, preferredForLanguage = preferred };
        }

        static ConceptProperty Property(string value, string language = null, string mimeType = null, string code = "definition")
        {
            return new ConceptProperty { property_code = code, propertyValue = value, language_code = language, mimeType_code = mimeType };
        }

        [Fact]
        public void ConceptAndItsParts()
        {
            Terminology(Concept("A"));
            var b = Concept("B", "isA", "A");
            b.designatedBy = ListOf(Designation("bee", "en", true));
            b.hasProperties = ListOf(Property("insect", "en"));
            _concepts.InsertConceptOrAttribute(ListOf(b), ListOf(true));
            _concepts.InsertConceptOrAttribute(ListOf(new CompleteCodedConceptDescription { concept_id = Id("B"), designatedBy = ListOf(Designation("abeille", "fr", true)) }), ListOf(false));
            Assert.Equal("beeen1,abeillefr1|insecten|isAA", Sql(Parts));
            _concepts.UpdateConcept(ListOf(Id("B")), ListOf("retired"));
            _concepts.UpdateConceptProperty(ListOf(Id("B")), ListOf(ListOf(Property("insect", "en"))), ListOf(ListOf(Property("insecte", "fr"))));
            _concepts.UpdateConceptDesignation(ListOf(Id("B")), ListOf(ListOf(Designation("bee", "en", true))), ListOf(ListOf(Designation("Bee", "en", false))));
            Assert.Equal("retired abeillefr1,Beeen0|insectefr|isAA", Sql("SELECT status FROM concept WHERE code = 'B'") + " " + Sql(Parts));
            _concepts.DeleteConceptProperty(ListOf(Id("B")), ListOf(ListOf(Property("insecte", "fr"))));
            _concepts.DeleteConceptDesignation(ListOf(Id("B")), ListOf(ListOf(Designation("Bee", "en", false))));
            _concepts.DeleteConceptAssociation(ListOf(Id("B")), ListOf(ListOf(Concept("B", "isA", "A").sourceFor[0])));
            Assert.Equal("abeillefr1||", Sql(Parts));
            _concepts.DeleteConcept(ListOf(Id("B")));
            Assert.Equal("A ||", Sql("SELECT group_concat(code) FROM concept") + " " + Sql(Parts));
        }

        [Fact]
        public void RulesOfAConceptsParts()
        {
            Terminology(Concept("A"));
            Func<Action<CompleteCodedConceptDescription>, ExceptionType> insert = part =>
            {
                var concept = Concept("C");
                part(concept);
                return Fault(() => _concepts.InsertConceptOrAttribute(ListOf(concept), ListOf(true)));
            };
            Assert.Equal(ExceptionType.EmptyDesignation, insert(c => c.designatedBy = ListOf(Designation("", "en", false))));
            Assert.Equal(ExceptionType.EmptyLanguageForDesignation, insert(c => c.designatedBy = ListOf(Designation("C", null, false))));
            Assert.Equal(ExceptionType.LanguageNoMatchInCodingScheme, insert(c => c.designatedBy = ListOf(Designation("C", "de", false))));
            Assert.Equal(ExceptionType.CannotBeTwoDesinationWithIsPreferedSetToTrue, insert(c => c.designatedBy = ListOf(Designation("C", "en", true), Designation("c", "en", true))));
            Assert.Equal(ExceptionType.PropertyNoMatchInCodingScheme, insert(c => c.hasProperties = ListOf(Property("x", code: "colour"))));
            Assert.Equal(ExceptionType.LanguageNoMatchInCodingScheme, insert(c => c.hasProperties = ListOf(Property("x", "de"))));
            Assert.Equal(ExceptionType.RepresentationalFormNoMatchInCodingScheme, insert(c => c.hasProperties = ListOf(Property("x", mimeType: "text/html"))));
            Assert.Equal(ExceptionType.NoConceptRelationDefinitionForCS, insert(c => c.sourceFor = Concept("C", "kindOf", "A").sourceFor));
            Assert.Equal(ExceptionType.InvalidConceptCode, insert(c => c.sourceFor = Concept("C", "isA", "Z").sourceFor));
            Assert.Equal(ExceptionType.InvalidCodeSystem_ID, insert(c => c.concept_id.codeSystem_id = "2.16.9"));
            Assert.Equal(ExceptionType.ConceptAlreadyExist, insert(c => c.concept_id = Id("A")));
            Assert.Equal(ExceptionType.InvalidConceptCode, Fault(() => _concepts.InsertConceptOrAttribute(ListOf(Concept("Z")), ListOf(false))));
            Assert.Equal("A||", Sql("SELECT group_concat(code) FROM concept") + Sql(Parts));
        }

        [Fact]
        public void ChangesOfPartsThatAreNotThere()
        {
            var a = Concept("A");
            a.designatedBy = ListOf(Designation("a", "en", true), Designation("a", "en", false));
            a.hasProperties = ListOf(Property("x", "fr", "text/plain"));
            Terminology(a);
            var id = ListOf(Id("A"));
            Assert.Equal(ExceptionType.CannotBeIdentifiedAUniquePropertyOrDesignation, Fault(() => _concepts.UpdateConceptDesignation(id, ListOf(ListOf(a.designatedBy[0])), ListOf(ListOf(a.designatedBy[0])))));
            Assert.Equal(ExceptionType.PropertyValueThatYouWantToUpdateIsNull, Fault(() => _concepts.UpdateConceptProperty(id, ListOf(a.hasProperties), ListOf(ListOf(Property(null))))));
            Assert.Equal(ExceptionType.CannotDeleteConceptProperties, Fault(() => _concepts.DeleteConceptProperty(id, ListOf(ListOf(Property("x", "fr"))))));
            Assert.Equal(ExceptionType.CannotDeleteRelationOfAConcept, Fault(() => _concepts.DeleteConceptAssociation(id, ListOf(Concept("A", "isA", "A").sourceFor))));
            Assert.Equal(ExceptionType.CannotUpdateConcept, Fault(() => _concepts.UpdateConcept(ListOf(Id("Z")), ListOf("active"))));
            Assert.Equal(ExceptionType.CannotDeleteConcept, Fault(() => _concepts.DeleteConcept(ListOf(Id("Z")))));
            Assert.Throws<FaultException<UnexpectedNumberOfParametersSupplied>>(() => _concepts.UpdateConceptProperty(id, ListOf(a.hasProperties), ListOf(a.hasProperties, a.hasProperties)));
            Assert.Throws<FaultException<UnexpectedNumberOfAttributes>>(() => _concepts.UpdateConceptProperty(id, ListOf(a.hasProperties), ListOf(ListOf(Property("y"), Property("z")))));
            Assert.Throws<FaultException<UnexpectedError>>(() => _concepts.DeleteConceptAssociation(id, ListOf(ListOf<ConceptRelationship>(), ListOf<ConceptRelationship>())));
            var codeSystems = new CTSEditCodeSystem();
            Assert.Equal(ExceptionType.UpdateCodingSchemeAttributesFailed, Fault(() => codeSystems.UpdateCodeSystemAttribute(ListOf("2.16.1"),
                ListOf(ListOf(CodeSystemAttribute.mimeType)), ListOf(ListOf("text/plain")), ListOf(ListOf("text/html")))));
            Assert.Equal(ExceptionType.CodingSchemeAttributeCannotBeDeleted, Fault(() => codeSystems.DeleteCodeSystemAttribute(ListOf("2.16.1"),
                ListOf(ListOf(CodeSystemAttribute.language)), ListOf(ListOf("en")))));
        }
    }
}
