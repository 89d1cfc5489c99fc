CREATE TABLE IF NOT EXISTS code_system(id TEXT PRIMARY KEY, name TEXT, full_name TEXT, description TEXT);
CREATE TABLE IF NOT EXISTS code_system_version(cs_id TEXT REFERENCES code_system ON DELETE CASCADE, version TEXT);
CREATE TABLE IF NOT EXISTS cs_attribute(cs_id TEXT REFERENCES code_system ON DELETE CASCADE, kind INTEGER, value TEXT,
  PRIMARY KEY(cs_id, kind, value));
CREATE TABLE IF NOT EXISTS association(cs_id TEXT REFERENCES code_system ON DELETE CASCADE, relation_code TEXT,
  is_transitive TEXT, is_symetric TEXT, reverse_code TEXT, PRIMARY KEY(cs_id, relation_code));
CREATE TABLE IF NOT EXISTS concept(cs_id TEXT REFERENCES code_system ON DELETE CASCADE, code TEXT, status TEXT,
  PRIMARY KEY(cs_id, code));
CREATE TABLE IF NOT EXISTS concept_property(cs_id TEXT, code TEXT, property_code TEXT, value TEXT, language TEXT, mime_type TEXT,
  FOREIGN KEY(cs_id, code) REFERENCES concept ON DELETE CASCADE);
CREATE TABLE IF NOT EXISTS concept_designation(cs_id TEXT, code TEXT, designation TEXT, language TEXT, preferred INTEGER,
  FOREIGN KEY(cs_id, code) REFERENCES concept ON DELETE CASCADE);
CREATE TABLE IF NOT EXISTS concept_relationship(source_cs TEXT, source_code TEXT, relation_code TEXT, target_cs TEXT, target_code TEXT,
  FOREIGN KEY(source_cs, source_code) REFERENCES concept ON DELETE CASCADE,
  FOREIGN KEY(target_cs, target_code) REFERENCES concept ON DELETE CASCADE,
  FOREIGN KEY(source_cs, relation_code) REFERENCES association);
CREATE TABLE IF NOT EXISTS map(name TEXT PRIMARY KEY, source_cs TEXT REFERENCES code_system, source_version TEXT,
  target_cs TEXT REFERENCES code_system, target_version TEXT, description TEXT);
CREATE TABLE IF NOT EXISTS map_entry(map_name TEXT REFERENCES map ON UPDATE CASCADE ON DELETE CASCADE, source_code TEXT,
  target_code TEXT, quality TEXT, PRIMARY KEY(map_name, source_code, target_code));
CREATE TABLE IF NOT EXISTS value_set(id TEXT PRIMARY KEY, name TEXT, based_on_cs TEXT REFERENCES code_system,
  all_codes INTEGER, defining_expression TEXT, description TEXT);
CREATE TABLE IF NOT EXISTS vs_code_ref(vs_id TEXT REFERENCES value_set ON DELETE CASCADE, cs_id TEXT, code TEXT, is_head INTEGER,
  PRIMARY KEY(vs_id, cs_id, code), FOREIGN KEY(cs_id, code) REFERENCES concept ON DELETE CASCADE);
CREATE TABLE IF NOT EXISTS vs_vs_ref(vs_id TEXT REFERENCES value_set ON DELETE CASCADE,
  ref_id TEXT REFERENCES value_set ON DELETE CASCADE, PRIMARY KEY(vs_id, ref_id));
CREATE TABLE IF NOT EXISTS vs_expansion(vs_id TEXT REFERENCES value_set ON DELETE CASCADE, cs_id TEXT, code TEXT);
CREATE TABLE IF NOT EXISTS vocabulary_domain(name TEXT PRIMARY KEY, description TEXT,
  restricts_domain TEXT REFERENCES vocabulary_domain);
CREATE TABLE IF NOT EXISTS domain_value_set(domain TEXT REFERENCES vocabulary_domain ON DELETE CASCADE, context TEXT,
  vs_id TEXT REFERENCES value_set ON DELETE CASCADE, PRIMARY KEY(domain, context));
-- every attribute value (kind as in CodeSystemAttribute) that a concept or an association uses
CREATE VIEW IF NOT EXISTS cs_attribute_use(cs_id, kind, value) AS
  SELECT cs_id, 0, language FROM concept_designation
  UNION SELECT cs_id, 0, language FROM concept_property
  UNION SELECT cs_id, 1, mime_type FROM concept_property
  UNION SELECT cs_id, 2, property_code FROM concept_property
  UNION SELECT cs_id, 4, relation_code FROM association;
