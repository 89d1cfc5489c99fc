/*
 * Tests the code-system and association editing services on a fresh SQLite file. Successful edits
 * are checked by reading the stored rows back as one concatenated SQL string. Rejected requests
 * are checked by the exception type carried in the service fault. Tests that need existing data
 * first call Terminology, which seeds code system 2.16.1.
 */
using MinoTia.EVS.CTSVAPI;
using Xunit;
using static MinoTia.EVS.CTSEdit.CodeSystemAttribute;
using static MinoTia.EVS.CTSEdit.ExceptionType;

namespace MinoTia.EVS.CTSEdit.Tests
{
    public class CodeSystemTests : DatabaseTest
    {
        readonly CTSEditCodeSystem _codeSystems = new CTSEditCodeSystem();
        readonly CTSEditAssociation _associations = new CTSEditAssociation();
        /// <summary>
        /// Gives every code system with its version as name, description, full name and version
        /// (ifnull turns a missing description into ''), then a space, then each attribute as its
        /// stored kind digit followed by its value. In the expected strings, both languages carry 0
        /// and text/plain carries 1.
        /// </summary>
        const string Stored = "SELECT (SELECT group_concat(name || ifnull(description || full_name, '') || version) FROM code_system JOIN code_system_version) || ' ' || "
            + "(SELECT group_concat(kind || value, ' ') FROM cs_attribute)";

        [Fact]
        public void CodeSystemAndItsAttributes()
        {
            // The true flag creates 2.16.1. The false flag on the next insert adds the qualifier q
            // to the existing system instead, so its name stays n.
            _codeSystems.InsertCodeSystemOrAttribute(ListOf(CodeSystem("2.16.1", "isA")), ListOf(true));
            var added = new CodeSystemInfo { codeSystem = new CodeSystemIdAndVersions { codeSystem_id = "2.16.1", codeSystem_name = "m" }, supportedRelationQualifiers = ListOf("q") };
            _codeSystems.InsertCodeSystemOrAttribute(ListOf(added), ListOf(false));
            Assert.Equal("n1 0en 0fr 1text/plain 2definition 4isA 3q", Sql(Stored));
            added.codeSystem.codeSystem_versions = ListOf("2");
            // Sets name m, description d, full name f and version 2, which reads back as "mdf2".
            _codeSystems.UpdateCodeSystem(ListOf(added.codeSystem), ListOf("d"), ListOf("f"));
            // Replaces the language value fr with de, and de then reads back last among the
            // attributes.
            _codeSystems.UpdateCodeSystemAttribute(ListOf("2.16.1"), ListOf(ListOf(language)), ListOf(ListOf("fr")), ListOf(ListOf("de")));
            _codeSystems.DeleteCodeSystemAttribute(ListOf("2.16.1"), ListOf(ListOf(relationQualifier)), ListOf(ListOf("q")));
            Assert.Equal("mdf2 0en 1text/plain 2definition 4isA 0de", Sql(Stored));
            _codeSystems.DeleteCodeSystem(ListOf("2.16.1"));
            // After the delete, versions and attributes together count 0, so none of 2.16.1's rows
            // outlive it.
            Assert.Equal("0", Sql("SELECT (SELECT count(*) FROM code_system_version) + (SELECT count(*) FROM cs_attribute)"));
        }

        [Fact]
        public void Associations()
        {
            Terminology();
            // Terminology inserted isA as transitive, so updating with false is expected to turn
            // is_transitive to 0 and set the reverse code to hasA.
            var association = Association("isA", false);
            association.attributes.ReverseRelationShipCode = "hasA";
            _associations.UpdateAssociation(ListOf(association));
            _associations.DeleteAssociation(ListOf(Association("partOf", false).association));
            Assert.Equal("isA0hasA", Sql("SELECT group_concat(relation_code || is_transitive || reverse_code) FROM association"));
        }

        [Fact]
        public void Refusals()
        {
            // "2.16." is refused before anything is stored, which is why this check runs before
            // Terminology.
            Fault(CodingSchemeIDNotInACorrectFormat, () => _codeSystems.InsertCodeSystemOrAttribute(ListOf(CodeSystem("2.16.")), ListOf(true)));
            Terminology();
            // The batch fails as a whole because its second entry, 2.16.1, already exists.
            Fault(CodingSchemeAlreadyExists, () => _codeSystems.InsertCodeSystemOrAttribute(ListOf(CodeSystem("2.16.2"), CodeSystem("2.16.1")), ListOf(true, true)));
            // Adding the same attribute values again with the false flag counts as a duplicate.
            Fault(DuplicateCodingSchemeAttribute, () => _codeSystems.InsertCodeSystemOrAttribute(ListOf(CodeSystem("2.16.1")), ListOf(false)));
            // An attribute kind with an empty value list raises a fault with its own detail type
            // rather than CustomException.
            Fault<UnexpectedNumberOfAttributes>(() => _codeSystems.DeleteCodeSystemAttribute(ListOf("2.16.1"), ListOf(ListOf(language)), ListOf(ListOf<string>())));
            Fault(NoRelationForCodingSchemeHasBeenDefined, () => _associations.InsertAssociation(ListOf(Association("kindOf", true))));
            // Renaming the relation isA to is is refused, and so is deleting it on the next line.
            Fault(UpdateCodingSchemeAttributesFailed, () => _codeSystems.UpdateCodeSystemAttribute(ListOf("2.16.1"), ListOf(ListOf(relation)), ListOf(ListOf("isA")), ListOf(ListOf("is"))));
            Fault(CodingSchemeRelationCannotBeDeleted, () => _codeSystems.DeleteCodeSystemAttribute(ListOf("2.16.1"), ListOf(ListOf(relation)), ListOf(ListOf("isA"))));
        }
    }
}
