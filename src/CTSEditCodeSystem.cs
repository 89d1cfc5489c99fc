/*
 * Creates, updates and deletes code systems, their versions and their typed attributes: languages,
 * MIME types, properties, relation qualifiers and relations. Each public method runs inside Run's
 * transaction. It checks its outer lists with Need and its nested lists with PairInner before it
 * touches any row. Attributes are written through AddAttribute, which refuses duplicates. An
 * attribute recorded in cs_attribute_use can be neither renamed nor deleted. Versions are written
 * by SetVersions, and an update replaces them as a whole.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using MinoTia.EVS.CTSVAPI;
using static MinoTia.EVS.CTSEdit.ExceptionType;

namespace MinoTia.EVS.CTSEdit
{
    public class CTSEditCodeSystem : CTSEditServiceBase, ICTSEditCodeSytem
    {
        public void InsertCodeSystemOrAttribute(List<CodeSystemInfo> codeSystem, List<bool> isNew)
        {
            Run(CodingSchemeCannotBeInserted, () =>
            {
                // codeSystem and isNew must have the same count, because isNew[i] says whether
                // entry i is created or only gains attributes.
                Need(codeSystem, isNew);
                for (int i = 0; i < codeSystem.Count; i++)
                {
                    CodeSystemIdAndVersions cs = codeSystem[i].codeSystem;
                    // The id must be digit groups separated by dots. "1.2.3" passes, while "1..2",
                    // "1.2." and a null id (tested as an empty string) fail. \z also refuses a
                    // trailing newline.
                    Require(Regex.IsMatch(cs.codeSystem_id ?? "", @"^\d+(\.\d+)*\z"), CodingSchemeIDNotInACorrectFormat);
                    // A new system must not exist yet. An existing one only receives further
                    // attributes, and its row and versions are left as they are.
                    if (isNew[i])
                    {
                        Require(!CodeSystemStored(cs.codeSystem_id), CodingSchemeAlreadyExists);
                        Exec("INSERT INTO code_system VALUES (@0, @1, @2, @3)", cs.codeSystem_id, cs.codeSystem_name, codeSystem[i].fullName, codeSystem[i].codeSystemDescription);
                        SetVersions(cs);
                    }
                    else Require(CodeSystemStored(cs.codeSystem_id), InvalidCodeSystem_ID);
                    // in the order of CodeSystemAttribute
                    var attributes = new[] { codeSystem[i].supportedLanguages, codeSystem[i].supportedMimeTypes, codeSystem[i].supportedProperties, codeSystem[i].supportedRelationQualifiers, codeSystem[i].supportedRelations };
                    // The array index is cast to CodeSystemAttribute, so reordering the array
                    // would file values under the wrong kind. A null list adds nothing.
                    for (int kind = 0; kind < attributes.Length; kind++)
                        foreach (string value in attributes[kind] ?? new List<string>())
                            AddAttribute(cs.codeSystem_id, (CodeSystemAttribute)kind, value);
                }
            });
        }

        public void UpdateCodeSystem(List<CodeSystemIdAndVersions> codeSystem, List<string> codeSystemDescription, List<string> fullName)
        {
            Run(CannotUpdateCodingScheme, () =>
            {
                Need(codeSystem, codeSystemDescription, fullName);
                for (int i = 0; i < codeSystem.Count; i++)
                {
                    // The update must match exactly one row, so an unknown id fails before its
                    // versions are touched.
                    Require(Exec("UPDATE code_system SET name = @1, description = @2, full_name = @3 WHERE id = @0", codeSystem[i].codeSystem_id,
                        codeSystem[i].codeSystem_name, codeSystemDescription[i], fullName[i]) == 1, CannotUpdateCodingScheme);
                    // Versions are replaced as a whole: every stored one is deleted and the
                    // supplied list is inserted. A null or empty list leaves the system with no
                    // versions.
                    Exec("DELETE FROM code_system_version WHERE cs_id = @0", codeSystem[i].codeSystem_id);
                    SetVersions(codeSystem[i]);
                }
            });
        }

        public void UpdateCodeSystemAttribute(List<string> codeSystemID, List<List<CodeSystemAttribute>> attribute, List<List<string>> attributeOldValue, List<List<string>> attributeNewValue)
        {
            Run(UpdateCodingSchemeAttributesFailed, () =>
            {
                Need(codeSystemID, attribute, attributeOldValue, attributeNewValue);
                for (int i = 0; i < codeSystemID.Count; i++)
                {
                    // Kinds, old values and new values for system i must pair up by index. This
                    // check runs before the id is looked up.
                    PairInner(attribute[i], attributeOldValue[i], attributeNewValue[i]);
                    Require(CodeSystemStored(codeSystemID[i]), InvalidCodeSystem_ID);
                    for (int j = 0; j < attribute[i].Count; j++)
                    {
                        // The old value must be stored and must not be recorded in
                        // cs_attribute_use. An attribute in use cannot be renamed.
                        Require(Attribute(codeSystemID[i], attribute[i][j], attributeOldValue[i][j])
                            && !Attribute(codeSystemID[i], attribute[i][j], attributeOldValue[i][j], "cs_attribute_use"), UpdateCodingSchemeAttributesFailed);
                        Exec("DELETE FROM cs_attribute WHERE cs_id = @0 AND kind = @1 AND value = @2", codeSystemID[i], (int)attribute[i][j], attributeOldValue[i][j]);
                        // The old row is deleted first, so renaming a value to itself succeeds. A
                        // new value already stored under that kind fails as a duplicate.
                        AddAttribute(codeSystemID[i], attribute[i][j], attributeNewValue[i][j]);
                    }
                }
            });
        }

        public void DeleteCodeSystem(List<string> codeSystemID)
        {
            Run(CodingSchemeCannotBeDeleted, () =>
            {
                Need(codeSystemID);
                // Each id must delete exactly one row. Run reports a constraint violation from the
                // delete as CodingSchemeCannotBeDeleted.
                foreach (string id in codeSystemID)
                    Require(Exec("DELETE FROM code_system WHERE id = @0", id) == 1, CodingSchemeCannotBeDeleted);
            });
        }

        public void DeleteCodeSystemAttribute(List<string> codeSystemID, List<List<CodeSystemAttribute>> attribute, List<List<string>> attributeValue)
        {
            Run(CodingSchemeAttributeCannotBeDeleted, () =>
            {
                Need(codeSystemID, attribute, attributeValue);
                for (int i = 0; i < codeSystemID.Count; i++)
                {
                    PairInner(attribute[i], attributeValue[i]);
                    for (int j = 0; j < attribute[i].Count; j++)
                    {
                        // An attribute still in use is refused. A relation gets its own fault;
                        // every other kind gets the general one.
                        Require(!Attribute(codeSystemID[i], attribute[i][j], attributeValue[i][j], "cs_attribute_use"), attribute[i][j] == CodeSystemAttribute.relation
                            ? CodingSchemeRelationCannotBeDeleted : CodingSchemeAttributeCannotBeDeleted);
                        // The delete must remove exactly one row, so a value that is not stored
                        // fails.
                        Require(Exec("DELETE FROM cs_attribute WHERE cs_id = @0 AND kind = @1 AND value = @2", codeSystemID[i], (int)attribute[i][j], attributeValue[i][j]) == 1, CodingSchemeAttributeCannotBeDeleted);
                    }
                }
            });
        }

        /// <summary>
        /// Refuses a value already stored under the same kind for the system. Earlier values of a
        /// list are inserted first, so repeats inside one supplied list are caught as well.
        /// </summary>
        void AddAttribute(string codeSystemId, CodeSystemAttribute kind, string value)
        {
            Require(!Attribute(codeSystemId, kind, value), DuplicateCodingSchemeAttribute);
            Exec("INSERT INTO cs_attribute VALUES (@0, @1, @2)", codeSystemId, (int)kind, value);
        }

        /// <summary>
        /// A null version list stores no versions.
        /// </summary>
        void SetVersions(CodeSystemIdAndVersions codeSystem)
        {
            foreach (string version in codeSystem.codeSystem_versions ?? new List<string>())
                Exec("INSERT INTO code_system_version VALUES (@0, @1)", codeSystem.codeSystem_id, version);
        }
    }
}
