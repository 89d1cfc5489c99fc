CREATE TABLE IF NOT EXISTS code_system(id PRIMARY KEY, name, full_name, description);
CREATE TABLE IF NOT EXISTS code_system_version(cs_id REFERENCES code_system ON DELETE CASCADE, version);
CREATE TABLE IF NOT EXISTS cs_attribute(cs_id REFERENCES code_system ON DELETE CASCADE, kind INTEGER, value,
  PRIMARY KEY(cs_id, kind, value));
CREATE TABLE IF NOT EXISTS association(cs_id REFERENCES code_system ON DELETE CASCADE, relation_code,
  is_transitive, is_symetric, reverse_code, PRIMARY KEY(cs_id, relation_code));
CREATE TABLE IF NOT EXISTS concept(cs_id REFERENCES code_system ON DELETE CASCADE, code, status,
  PRIMARY KEY(cs_id, code));
CREATE TABLE IF NOT EXISTS concept_property(cs_id, code, property_code, value, language, mime_type,
  FOREIGN KEY(cs_id, code) REFERENCES concept ON DELETE CASCADE);
CREATE TABLE IF NOT EXISTS concept_designation(cs_id, code, designation, language, preferred INTEGER,
  FOREIGN KEY(cs_id, code) REFERENCES concept ON DELETE CASCADE);
CREATE TABLE IF NOT EXISTS concept_relationship(source_cs, source_code, relation_code, target_cs, target_code,
  FOREIGN KEY(source_cs, source_code) REFERENCES concept ON DELETE CASCADE,
  FOREIGN KEY(target_cs, target_code) REFERENCES concept ON DELETE CASCADE,
  FOREIGN KEY(source_cs, relation_code) REFERENCES association);
CREATE TABLE IF NOT EXISTS map(name PRIMARY KEY, source_cs REFERENCES code_system, source_version,
  target_cs REFERENCES code_system, target_version, description);
CREATE TABLE IF NOT EXISTS map_entry(map_name REFERENCES map ON UPDATE CASCADE ON DELETE CASCADE, source_code,
  target_code, quality, PRIMARY KEY(map_name, source_code, target_code));
CREATE TABLE IF NOT EXISTS value_set(id PRIMARY KEY, name, based_on_cs REFERENCES code_system,
  all_codes INTEGER, defining_expression, description);
CREATE TABLE IF NOT EXISTS vs_code_ref(vs_id REFERENCES value_set ON DELETE CASCADE, cs_id, code, is_head INTEGER,
  PRIMARY KEY(vs_id, cs_id, code), FOREIGN KEY(cs_id, code) REFERENCES concept ON DELETE CASCADE);
CREATE TABLE IF NOT EXISTS vs_vs_ref(vs_id REFERENCES value_set ON DELETE CASCADE,
  ref_id REFERENCES value_set ON DELETE CASCADE, PRIMARY KEY(vs_id, ref_id));
CREATE TABLE IF NOT EXISTS vs_expansion(vs_id REFERENCES value_set ON DELETE CASCADE, cs_id, code);
CREATE TABLE IF NOT EXISTS vocabulary_domain(name PRIMARY KEY, description,
  restricts_domain REFERENCES vocabulary_domain);
CREATE TABLE IF NOT EXISTS domain_value_set(domain REFERENCES vocabulary_domain ON DELETE CASCADE, context,
  vs_id REFERENCES value_set ON DELETE CASCADE, PRIMARY KEY(domain, context));
-- every attribute value (kind as in CodeSystemAttribute) that a concept or an association uses
CREATE VIEW IF NOT EXISTS cs_attribute_use(cs_id, kind, value) AS
  SELECT cs_id, 0, language FROM concept_designation
  UNION SELECT cs_id, 0, language FROM concept_property
  UNION SELECT cs_id, 1, mime_type FROM concept_property
  UNION SELECT cs_id, 2, property_code FROM concept_property
  UNION SELECT cs_id, 4, relation_code FROM association;
