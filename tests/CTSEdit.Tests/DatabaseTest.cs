/*
 * Gives each test instance its own temporary SQLite file by pointing the services' static
 * connection string at it, and deletes the file on Dispose. xUnit builds a new instance for each
 * test, so every test starts from an empty file. The connection string is static and shared, so
 * the assembly turns off parallel test runs. The helpers build service data objects tied to code
 * system 2.16.1, read single values back, and assert the type of a fault.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using MinoTia.EVS.CTSEdit;
using MinoTia.EVS.CTSVAPI;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MinoTia.EVS.CTSEdit.Tests
{
    public abstract class DatabaseTest : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates an empty file, and SQLite opens a zero-length file as a new
        /// empty database.
        /// </summary>
        readonly string _file = Path.GetTempFileName();

        protected DatabaseTest()
        {
            CTSEditServiceBase.ConnectionString = "Data Source=" + _file;
        }

        public void Dispose()
        {
            File.Delete(_file);
        }

        /// <summary>
        /// Opens a separate connection and returns the first column of the first row.
        /// Convert.ToString turns a null or DBNull result into "", so a group_concat over no rows
        /// reads as an empty string.
        /// </summary>
        protected string Sql(string query)
        {
            using (var connection = new SqliteConnection(CTSEditServiceBase.ConnectionString))
            {
                connection.Open();
                return Convert.ToString(new SqliteCommand(query, connection).ExecuteScalar());
            }
        }

        protected static List<T> ListOf<T>(params T[] items)
        {
            return new List<T>(items);
        }

        /// <summary>
        /// Every code system built here has name n, version 1, languages en and fr, mime type
        /// text/plain and property definition, plus the relations given.
        /// </summary>
        protected static CodeSystemInfo CodeSystem(string id, params string[] relations)
        {
            return new CodeSystemInfo
            {
                codeSystem = new CodeSystemIdAndVersions { codeSystem_id = id, codeSystem_name = "n", codeSystem_versions = ListOf("1") },
                supportedLanguages = ListOf("en", "fr"), supportedMimeTypes = ListOf("text/plain"), supportedProperties = ListOf("definition"), supportedRelations = ListOf(relations)
            };
        }

        protected static AssociationFullDescription Association(string relation, bool transitive)
        {
            return new AssociationFullDescription
            {
                association = new Association { CodeSystemID = "2.16.1", RelationShipCode = relation }, attributes = new AssociationAttribute { IsTransitive = transitive, ReverseRelationShipCode = "" }
            };
        }

        protected static ConceptId Id(string code)
        {
            return new ConceptId { codeSystem_id = "2.16.1", concept_code = code };
        }

        /// <summary>
        /// With no relation, sourceFor stays null rather than an empty list.
        /// </summary>
        protected static CompleteCodedConceptDescription Concept(string code, string relation = null, string target = null)
        {
            return new CompleteCodedConceptDescription { concept_id = Id(code), conceptStatus_code = "active",
                sourceFor = relation == null ? null : ListOf(new ConceptRelationship { relationship_code = relation, targetConcept_id = Id(target) }) };
        }

        // The code system 2.16.1, whose relation isA is transitive and partOf is not, with these concepts.
        protected static void Terminology(params CompleteCodedConceptDescription[] concepts)
        {
            // The order matters: the code system declares the relations, the associations then
            // define them, and only then are concepts inserted, since their relationships use
            // those associations.
            new CTSEditCodeSystem().InsertCodeSystemOrAttribute(ListOf(CodeSystem("2.16.1", "isA", "partOf")), ListOf(true));
            new CTSEditAssociation().InsertAssociation(ListOf(Association("isA", true), Association("partOf", false)));
            // Builds one true flag per concept, so every concept is inserted as new.
            new CTSEditConcept().InsertConceptOrAttribute(ListOf(concepts), concepts.Select(concept => true).ToList());
        }

        protected static void Fault(ExceptionType expected, Action call)
        {
            // The fault's detail must be a CustomException whose Type equals the expected value.
            Assert.Equal(expected, Assert.Throws<FaultException<CustomException>>(call).Detail.Type);
        }

        protected static void Fault<T>(Action call)
        {
            // Used for faults whose detail is some other type T, where only the type is checked.
            Assert.Throws<FaultException<T>>(call);
        }
    }
}
