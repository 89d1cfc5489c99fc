/*
 * Tests the value-set editing service: definitions by code references and by included value sets,
 * how each choice shows up in the stored expansion, how expansion follows concept changes, and
 * bindings to vocabulary domains. The constructor builds a small isA and partOf hierarchy, four
 * value sets and the domain Act.
 */
using MinoTia.EVS.CTSMAPI;
using Xunit;
using static MinoTia.EVS.CTSEdit.ExceptionType;

namespace MinoTia.EVS.CTSEdit.Tests
{
    public class ValueSetTests : DatabaseTest
    {
        readonly EditValueSet _valueSets = new EditValueSet();
        /// <summary>
        /// The ORDER BY fixes the row order so that group_concat gives a string that can be
        /// compared.
        /// </summary>
        const string Expansion = "SELECT group_concat(vs_id || code, ' ') FROM (SELECT * FROM vs_expansion ORDER BY vs_id, code)";

        public ValueSetTests()
        {
            // C isA B isA A (transitive), D partOf C (not)
            Terminology(Concept("A"), Concept("B", "isA", "A"), Concept("C", "isA", "B"), Concept("D", "partOf", "C"));
            // Only "all" gets code system 2.16.1 and the true flag, which makes it expand to every
            // concept. The other three start empty.
            _valueSets.InsertValueSet(ListOf(ValueSet("all"), ValueSet("h"), ValueSet("i"), ValueSet("o")), ListOf("2.16.1", "", "", ""), ListOf(true, false, false, false), ListOf("", "", "", ""), ListOf("", "", "", ""));
            new EditVocabularyDomain().Insert(ListOf("Act"), ListOf(""), ListOf(""));
        }

        static ValueSetDescriptor ValueSet(string id)
        {
            return new ValueSetDescriptor { valueSet_id = id, valueSet_name = id };
        }

        static ValueSetCodeReference Code(string code)
        {
            return new ValueSetCodeReference { codeSystem_id = "2.16.1", concept_code = code };
        }

        static ValueSetConstructor Included(string id)
        {
            return new ValueSetConstructor { valueSet_id = id };
        }

        [Fact]
        public void ExpansionOfCodesHeadCodesAndIncludedValueSets()
        {
            // With both head flags true, the expected expansion of h is A, B and D. B brings in A
            // along its isA link, while D's partOf link adds nothing.
            _valueSets.InsertValueSet_CodeReferece(ValueSet("h"), ListOf(Code("B"), Code("D")), ListOf(true, true));
            _valueSets.InsertValueSet_ValueSetReferece(ValueSet("i"), ListOf(Included("h")));
            // o includes i, which includes h, so o and i both inherit h's expansion.
            _valueSets.InsertValueSet_ValueSetReferece(ValueSet("o"), ListOf(Included("i")));
            Assert.Equal("allA allB allC allD hA hB hD iA iB iD oA oB oD", Sql(Expansion));
            // Turning B's head flag off leaves B alone in h.
            _valueSets.UpdateValueSet_CodeReference(ValueSet("h"), ListOf(Code("B")), ListOf(false));
            _valueSets.DeleteValueSet_CodeReference(ValueSet("h"), ListOf("D"));
            _valueSets.UpdateValueSet_ValueSetReference(ValueSet("o"), ListOf(Included("h")));
            // o now includes h directly, and i loses h, so i becomes empty and o holds only B.
            _valueSets.DeleteValueSet_ValueSetReference(ValueSet("i"), ListOf(Included("h")));
            Assert.Equal("allA allB allC allD hB oB", Sql(Expansion));
        }

        [Fact]
        public void ValueSetsAndTheExpansionAfterConceptsChange()
        {
            _valueSets.UpdateValueSet(ListOf(ValueSet("h")), ListOf("x"), ListOf("y"));
            _valueSets.DeleteValueSet(ListOf(ValueSet("i"), ValueSet("o")));
            // For h, the name stays h while the defining expression becomes x and the description
            // y, which gives "hxy".
            Assert.Equal("all,hhxy", Sql("SELECT group_concat(id) || (SELECT name || defining_expression || description FROM value_set WHERE id = 'h') FROM value_set"));
            var concepts = new CTSEditConcept();
            concepts.InsertConceptOrAttribute(ListOf(Concept("E")), ListOf(true));
            // A plain insert of E leaves the stored expansion as it was, until ReExpandValueSet
            // brings E in.
            Assert.Equal("allA allB allC allD", Sql(Expansion));
            _valueSets.ReExpandValueSet("all");
            Assert.Equal("allA allB allC allD allE", Sql(Expansion));
            concepts.InsertConceptWithExpand(ListOf(Concept("F")), ListOf(true));
            // The WithExpand variants change the expansion at once: F is added and A is removed.
            concepts.DeleteConceptWithExpand(ListOf(Id("A")));
            Assert.Equal("allB allC allD allE allF", Sql(Expansion));
        }

        [Fact]
        public void BindingsToVocabularyDomains()
        {
            _valueSets.InsertVocabularyDomain_ValueSet(ListOf(ValueSet("h"), ValueSet("i")), ListOf("Act", "Act"), ListOf("US", "UK"));
            // Replaces h's US binding to Act with o in context FR.
            _valueSets.UpdateVocabularyDomain_ValueSet(ListOf(ValueSet("o")), ListOf("Act"), ListOf("FR"), ListOf(ValueSet("h")), ListOf("US"));
            _valueSets.DeleteVocabularyDomain_ValueSet(ListOf(ValueSet("i")), ListOf("Act"), ListOf("UK"));
            Assert.Equal("ActFRo", Sql("SELECT group_concat(domain || context || vs_id) FROM domain_value_set"));
            new EditVocabularyDomain().Delete(ListOf("Act"));
            // Deleting the domain removes its remaining bindings.
            Assert.Equal("0", Sql("SELECT count(*) FROM domain_value_set"));
        }

        [Fact]
        public void Refusals()
        {
            Fault(InvalidValueSet_ID, () => _valueSets.InsertValueSet(ListOf(ValueSet("h")), ListOf(""), ListOf(false), ListOf(""), ListOf("")));
            // The true flag needs a code system, so an empty id is refused.
            Fault(InvalidCodeSystem_ID, () => _valueSets.InsertValueSet(ListOf(ValueSet("n")), ListOf(""), ListOf(true), ListOf(""), ListOf("")));
            Fault(InvalidConceptCode, () => _valueSets.InsertValueSet_CodeReferece(ValueSet("h"), ListOf(Code("Z")), ListOf(true)));
            // h may not include itself.
            Fault(ValueSetAlreadyIncluded, () => _valueSets.UpdateValueSet_ValueSetReference(ValueSet("h"), ListOf(Included("h"))));
            _valueSets.InsertVocabularyDomain_ValueSet(ListOf(ValueSet("h")), ListOf("Act"), ListOf("US"));
            Fault(InvalidVocabularyDomain, () => _valueSets.InsertVocabularyDomain_ValueSet(ListOf(ValueSet("i")), ListOf("Pay"), ListOf("US")));
            // Act in context US is already bound to h, so binding i there is refused.
            Fault(InvalidValueSet_Domain_Context, () => _valueSets.InsertVocabularyDomain_ValueSet(ListOf(ValueSet("i")), ListOf("Act"), ListOf("US")));
        }
    }
}
