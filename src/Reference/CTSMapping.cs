/*
 * Creates, renames and deletes maps and their concept-to-concept entries with parameterised SQL.
 * Every operation wraps its checks and statements in a Run call with a null argument. Inside,
 * Require conditions, each paired with an ExceptionType, are checked before the write they guard.
 * Entry statements share the Key clause, so the map name, source code and target code always bind
 * to @0, @1 and @2.
 */
using MinoTia.EVS.CTSMAPI;
using static MinoTia.EVS.CTSEdit.ExceptionType;

namespace MinoTia.EVS.CTSEdit
{
    public class CTSMapping : CTSEditServiceBase, ICTSMapping
    {
        const string Key = " WHERE map_name = @0 AND source_code = @1 AND target_code = @2";

        public void InsertMap(MapInfo map)
        {
            Run(null, () =>
            {
                // A null or empty name is rejected, and so is a name already stored.
                Require(!string.IsNullOrEmpty(map.mapName) && !Stored(map.mapName), InvalidMapName);
                Require(CodeSystemStored(map.sourceCodeSystem_id) && CodeSystemStored(map.targetCodeSystem_id), InvalidCodeSystem_ID);
                // A positional insert, so the six values must follow the map table's column order.
                Exec("INSERT INTO map VALUES (@0, @1, @2, @3, @4, @5)", map.mapName, map.sourceCodeSystem_id, map.sourceCodeSystemVersion, map.targetCodeSystem_id, map.targetCodeSystemVersion, map.description);
            });
        }

        public void UpdateMap(string oldMapName, string mapName, string sourceCsVersion, string targetCSVersion, string Description)
        {
            Run(null, () =>
            {
                Require(Stored(oldMapName), UnknownMapName);
                // Keeping the same name passes, but renaming onto another stored map fails with
                // InvalidMapName.
                Require(!string.IsNullOrEmpty(mapName) && (mapName == oldMapName || !Stored(mapName)), InvalidMapName);
                Exec("UPDATE map SET name = @1, source_version = @2, target_version = @3, description = @4 WHERE name = @0", oldMapName, mapName, sourceCsVersion, targetCSVersion, Description);
            });
        }

        public void DeleteMap(string mapName, bool cascade)
        {
            Run(null, () =>
            {
                Require(Stored(mapName), UnknownMapName);
                // With cascade true the entry check is skipped and only the map row is deleted
                // here.
                Require(cascade || !Exists("SELECT 1 FROM map_entry WHERE map_name = @0", mapName), DeleteMapWithEntry);
                Exec("DELETE FROM map WHERE name = @0", mapName);
            });
        }

        public void InsertMapEntry(ListOfMapEntry mapEntryList)
        {
            Run(null, () =>
            {
                foreach (MapEntry entry in mapEntryList)
                {
                    Require(Stored(entry.mapName), UnknownMapName);
                    // Both joins must match: the source code must be a concept of the map's source
                    // code system and the target code a concept of its target code system.
                    Require(Exists("SELECT 1 FROM map m JOIN concept s ON s.cs_id = m.source_cs AND s.code = @1 JOIN concept t ON t.cs_id = m.target_cs AND t.code = @2 "
                        + "WHERE m.name = @0", entry.mapName, entry.sourceConcept_code, entry.targetConcept_code), InvalidMapEntry);
                    // Entries are checked and inserted one at a time, so a triple repeated within
                    // the same list fails when its second copy is reached.
                    Require(!Exists("SELECT 1 FROM map_entry" + Key, entry.mapName, entry.sourceConcept_code, entry.targetConcept_code), DuplicateMappedConcept);
                    Exec("INSERT INTO map_entry VALUES (@0, @1, @2, @3)", entry.mapName, entry.sourceConcept_code, entry.targetConcept_code, entry.mapQuality);
                }
            });
        }

        public void UpdateMapEntry(MapEntryKey entryKey, string newQuality)
        {
            Run(null, () =>
            {
                // The affected-row count must be exactly 1; zero means no entry has that key.
                Require(Exec("UPDATE map_entry SET quality = @3" + Key, entryKey.mapName, entryKey.sourceConcept_code, entryKey.targetConcept_code, newQuality) == 1, InvalidMapEntry);
            });
        }

        public void DeleteMapEntry(ListOfmapEntryKey entryKey)
        {
            Run(null, () =>
            {
                // Each key must delete one row, so a key listed twice fails on its second delete.
                foreach (MapEntryKey key in entryKey)
                    Require(Exec("DELETE FROM map_entry" + Key, key.mapName, key.sourceConcept_code, key.targetConcept_code) == 1, InvalidMapEntry);
            });
        }

        bool Stored(string mapName)
        {
            return Exists("SELECT 1 FROM map WHERE name = @0", mapName);
        }
    }
}
