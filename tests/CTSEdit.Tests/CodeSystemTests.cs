using System.ServiceModel;
using MinoTia.EVS.CTSVAPI;
using Xunit;

namespace MinoTia.EVS.CTSEdit.Tests
{
    public class CodeSystemTests : DatabaseTest
    {
        readonly CTSEditCodeSystem _codeSystems = new CTSEditCodeSystem();
        readonly CTSEditAssociation _associations = new CTSEditAssociation();
        const string Attributes = "SELECT group_concat(kind || value, ' ') FROM (SELECT * FROM cs_attribute ORDER BY kind, value)";

        [Fact]
        public void CodeSystemAndItsAttributes()
        {
            _codeSystems.InsertCodeSystemOrAttribute(ListOf(CodeSystem("2.16.1", "isA")), ListOf(true));
            _codeSystems.InsertCodeSystemOrAttribute(ListOf(new CodeSystemInfo
            {
                codeSystem = new CodeSystemIdAndVersions { codeSystem_id = "2.16.1" }, supportedRelationQualifiers = ListOf("q")
            }), ListOf(false));
            Assert.Equal("0en 0fr 1text/plain 2definition 3q 4isA", Sql(Attributes));
            _codeSystems.UpdateCodeSystem(ListOf(new CodeSystemIdAndVersions { codeSystem_id = "2.16.1", codeSystem_name = "n", codeSystem_versions = ListOf("2", "3") }),
                ListOf("d"), ListOf("f"));
            Assert.Equal("n d f 2,3", Sql("SELECT name || ' ' || description || ' ' || full_name || ' ' || (SELECT group_concat(version) FROM code_system_version) FROM code_system"));
            _codeSystems.UpdateCodeSystemAttribute(ListOf("2.16.1"), ListOf(ListOf(CodeSystemAttribute.language)), ListOf(ListOf("fr")), ListOf(ListOf("de")));
            _codeSystems.DeleteCodeSystemAttribute(ListOf("2.16.1"), ListOf(ListOf(CodeSystemAttribute.relationQualifier)), ListOf(ListOf("q")));
            Assert.Equal("0de 0en 1text/plain 2definition 4isA", Sql(Attributes));
            _codeSystems.DeleteCodeSystem(ListOf("2.16.1"));
            Assert.Equal("0 0", Sql("SELECT (SELECT count(*) FROM code_system) || ' ' || (SELECT count(*) FROM cs_attribute)"));
        }

        [Fact]
        public void Associations()
        {
            _codeSystems.InsertCodeSystemOrAttribute(ListOf(CodeSystem("2.16.1", "isA")), ListOf(true));
            _associations.InsertAssociation(ListOf(Association("2.16.1", "isA", true)));
            Assert.Equal("isA 1", Sql("SELECT relation_code || ' ' || is_transitive FROM association"));
            var update = Association("2.16.1", "isA", false);
            update.attributes.ReverseRelationShipCode = "hasA";
            _associations.UpdateAssociation(ListOf(update));
            Assert.Equal("0 hasA", Sql("SELECT is_transitive || ' ' || reverse_code FROM association"));
            _associations.DeleteAssociation(ListOf(update.association));
            Assert.Equal("0", Sql("SELECT count(*) FROM association"));
        }

        [Fact]
        public void RefusalsStoreNothing()
        {
            Assert.Equal(ExceptionType.CodingSchemeIDNotInACorrectFormat, Fault(() => _codeSystems.InsertCodeSystemOrAttribute(ListOf(CodeSystem("2.16.")), ListOf(true))));
            _codeSystems.InsertCodeSystemOrAttribute(ListOf(CodeSystem("2.16.1", "isA")), ListOf(true));
            Assert.Equal(ExceptionType.CodingSchemeAlreadyExists, Fault(() => _codeSystems.InsertCodeSystemOrAttribute(ListOf(CodeSystem("2.16.2"), CodeSystem("2.16.1")), ListOf(true, true))));
            Assert.Equal(ExceptionType.DuplicateCodingSchemeAttribute, Fault(() => _codeSystems.InsertCodeSystemOrAttribute(ListOf(CodeSystem("2.16.1")), ListOf(false))));
            Assert.Throws<FaultException<UnexpectedCorrespondenceBetweenValue>>(() => _codeSystems.InsertCodeSystemOrAttribute(ListOf(CodeSystem("2.16.3")), ListOf(true, true)));
            Assert.Throws<FaultException<UnexpectedNumberOfParametersSupplied>>(() => _codeSystems.UpdateCodeSystem(ListOf(CodeSystem("2.16.1").codeSystem), ListOf("d"), ListOf<string>()));
            Assert.Throws<FaultException<UnexpectedNumberOfAttributes>>(() => _codeSystems.DeleteCodeSystemAttribute(ListOf("2.16.1"), ListOf(ListOf(CodeSystemAttribute.language)), ListOf(ListOf<string>())));
            Assert.Equal(ExceptionType.NoRelationForCodingSchemeHasBeenDefined, Fault(() => _associations.InsertAssociation(ListOf(Association("2.16.1", "partOf", true)))));
            _associations.InsertAssociation(ListOf(Association("2.16.1", "isA", true)));
            Assert.Equal(ExceptionType.UpdateCodingSchemeAttributesFailed, Fault(() => _codeSystems.UpdateCodeSystemAttribute(ListOf("2.16.1"),
                ListOf(ListOf(CodeSystemAttribute.relation)), ListOf(ListOf("isA")), ListOf(ListOf("kindOf")))));
            Assert.Equal(ExceptionType.CodingSchemeRelationCannotBeDeleted, Fault(() => _codeSystems.DeleteCodeSystemAttribute(ListOf("2.16.1"),
                ListOf(ListOf(CodeSystemAttribute.relation)), ListOf(ListOf("isA")))));
            Assert.Equal("1 5", Sql("SELECT (SELECT count(*) FROM code_system) || ' ' || (SELECT count(*) FROM cs_attribute)"));
        }
    }
}
