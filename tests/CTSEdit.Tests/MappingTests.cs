/*
 * Tests the mapping service on a map m from code system 2.16.1 to itself, set up in the
 * constructor together with concepts A and B. It covers map and entry edits and their refusals,
 * checked through the map and map_entry tables.
 */
using MinoTia.EVS.CTSMAPI;
using Xunit;
using static MinoTia.EVS.CTSEdit.ExceptionType;

namespace MinoTia.EVS.CTSEdit.Tests
{
    public class MappingTests : DatabaseTest
    {
        readonly CTSMapping _maps = new CTSMapping();
        const string Entries = "SELECT group_concat(map_name || source_code || target_code || quality) FROM map_entry";

        public MappingTests()
        {
            Terminology(Concept("A"), Concept("B"));
            _maps.InsertMap(new MapInfo { mapName = "m", sourceCodeSystem_id = "2.16.1", targetCodeSystem_id = "2.16.1" });
        }

        static MapEntry Entry(string source, string target, string quality = "")
        {
            return new MapEntry { mapName = "m", sourceConcept_code = source, targetConcept_code = target, mapQuality = quality };
        }

        [Fact]
        public void MapAndItsEntries()
        {
            _maps.InsertMapEntry(new ListOfMapEntry { Entry("A", "B"), Entry("B", "A") });
            // Renames m to n and sets source version 1, target version 2 and description d. The
            // entry key that follows uses n, so existing entries move with the rename.
            _maps.UpdateMap("m", "n", "1", "2", "d");
            _maps.UpdateMapEntry(new MapEntryKey { mapName = "n", sourceConcept_code = "A", targetConcept_code = "B" }, "exact");
            _maps.DeleteMapEntry(new ListOfmapEntryKey { new MapEntryKey { mapName = "n", sourceConcept_code = "B", targetConcept_code = "A" } });
            Assert.Equal("n12d nABexact", Sql("SELECT name || source_version || target_version || description FROM map") + " " + Sql(Entries));
            // The true flag deletes the map along with its entries. The false flag on the Refusals
            // test is refused while an entry exists.
            _maps.DeleteMap("n", true);
            // count(*) gives "0" and the empty group_concat adds "", so the whole string is "0".
            Assert.Equal("0", Sql("SELECT count(*) FROM map") + Sql(Entries));
        }

        [Fact]
        public void Refusals()
        {
            // m already exists from the constructor, so inserting it again is refused.
            Fault(InvalidMapName, () => _maps.InsertMap(new MapInfo { mapName = "m", sourceCodeSystem_id = "2.16.1", targetCodeSystem_id = "2.16.1" }));
            Fault(UnknownMapName, () => _maps.UpdateMap("x", "y", "", "", ""));
            Fault(InvalidMapEntry, () => _maps.InsertMapEntry(new ListOfMapEntry { Entry("A", "Z") }));
            // The same source and target pair twice in one batch is refused.
            Fault(DuplicateMappedConcept, () => _maps.InsertMapEntry(new ListOfMapEntry { Entry("A", "B"), Entry("A", "B") }));
            _maps.InsertMapEntry(new ListOfMapEntry { Entry("A", "B") });
            Fault(DeleteMapWithEntry, () => _maps.DeleteMap("m", false));
            // Deleting 2.16.1 is refused while map m and its entry A to B are in place.
            Fault(CodingSchemeCannotBeDeleted, () => new CTSEditCodeSystem().DeleteCodeSystem(ListOf("2.16.1")));
        }
    }
}
