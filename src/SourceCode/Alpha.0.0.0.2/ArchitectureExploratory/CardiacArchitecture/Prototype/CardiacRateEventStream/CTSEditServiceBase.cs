using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using Mono.Data.Sqlite;

namespace MinoTia.EVS.CTSEdit
{
    // The base class of the six services: each call runs in one transaction on the database named by the
    // connection string "CTS", and every failure leaves it as a fault that the operation declares.
    public abstract class CTSEditServiceBase
    {
        public static string ConnectionString;
        static string _schemaAppliedTo;

        SqliteConnection _connection;
        List<Type> _declaredFaults;

        protected void Run(ExceptionType? refused, Action operation, [CallerMemberName] string name = null)
        {
            _declaredFaults = GetType().GetInterfaces().Select(i => i.GetMethod(name)).First(m => m != null)
                .GetCustomAttributes<FaultContractAttribute>().Select(f => f.DetailType).ToList();
            string connectionString = ConnectionString ?? ConfigurationManager.ConnectionStrings["CTS"].ConnectionString;
            using (_connection = new SqliteConnection(connectionString))
            {
                _connection.Open();
                Exec("PRAGMA foreign_keys = ON");
                if (_schemaAppliedTo != connectionString)
                {
                    using (var schema = new StreamReader(typeof(CTSEditServiceBase).Assembly.GetManifestResourceStream("Schema.sql")))
                        Exec(schema.ReadToEnd());
                    _schemaAppliedTo = connectionString;
                }
                using (var transaction = _connection.BeginTransaction())
                {
                    try
                    {
                        operation();
                        transaction.Commit();
                    }
                    catch (FaultException)
                    {
                        throw;
                    }
                    catch (SqliteException e) when (e.ErrorCode == SQLiteErrorCode.Constraint && refused != null)
                    {
                        throw new FaultException<CustomException>(new CustomException(refused.Value, e.Message));
                    }
                    catch (Exception e)
                    {
                        throw new FaultException<UnexpectedError>(new UnexpectedError(e.Message));
                    }
                }
            }
        }

        // A null parameter, or list parameters that pair up by index but differ in count.
        protected void Need(string names, params object[] parameters)
        {
            string[] name = names.Split(',');
            for (int i = 0; i < parameters.Length; i++)
            {
                if (parameters[i] != null) continue;
                if (_declaredFaults.Contains(typeof(NullMethodeParameterOrNoValueStored)))
                    throw new FaultException<NullMethodeParameterOrNoValueStored>(new NullMethodeParameterOrNoValueStored(name[i]));
                throw new FaultException<UnexpectedError>(new UnexpectedError("Parameter is null: " + name[i]));
            }
            Pair(typeof(UnexpectedNumberOfParametersSupplied), parameters.OfType<IList>().ToArray());
        }

        // Inner lists (List<List<...>>) that pair up by index.
        protected void PairInner(params IList[] lists)
        {
            Pair(typeof(UnexpectedNumberOfAttributes), lists);
        }

        void Pair(Type first, IList[] lists)
        {
            if (lists.All(l => l.Count == lists[0].Count)) return;
            Type[] order = { typeof(UnexpectedNumberOfParametersSupplied), typeof(UnexpectedNumberOfAttributes), typeof(UnexpectedCorrespondenceBetweenValue) };
            Type fault = order.SkipWhile(t => t != first).FirstOrDefault(_declaredFaults.Contains);
            if (fault == null) throw new FaultException<UnexpectedError>(new UnexpectedError("Lists of different counts"));
            object detail = Activator.CreateInstance(fault);
            throw (FaultException)Activator.CreateInstance(typeof(FaultException<>).MakeGenericType(fault), detail);
        }

        // Without a type, a failed requirement is an UnexpectedError: the operation declares no CustomException for it.
        protected static void Require(bool ok, ExceptionType? type = null)
        {
            if (ok) return;
            if (type == null) throw new FaultException<UnexpectedError>(new UnexpectedError("No such value stored"));
            throw new FaultException<CustomException>(new CustomException(type.Value));
        }

        protected int Exec(string sql, params object[] parameters)
        {
            return Command(sql, parameters).ExecuteNonQuery();
        }

        protected bool Exists(string sql, params object[] parameters)
        {
            return Command(sql, parameters).ExecuteScalar() != null;
        }

        SqliteCommand Command(string sql, object[] parameters)
        {
            var command = new SqliteCommand(sql, _connection);
            for (int i = 0; i < parameters.Length; i++)
                command.Parameters.AddWithValue("@" + i, parameters[i]);
            return command;
        }

        protected bool CodeSystemStored(string id)
        {
            return Exists("SELECT 1 FROM code_system WHERE id = @0", id);
        }

        protected bool ConceptStored(string codeSystemId, string code)
        {
            return Exists("SELECT 1 FROM concept WHERE cs_id = @0 AND code = @1", codeSystemId, code);
        }

        // table: cs_attribute (what the code system has) or cs_attribute_use (what its concepts and associations use).
        protected bool Attribute(string codeSystemId, CodeSystemAttribute kind, string value, string table = "cs_attribute")
        {
            return Exists("SELECT 1 FROM " + table + " WHERE cs_id = @0 AND kind = @1 AND value = @2", codeSystemId, (int)kind, value);
        }

        // Recomputes the expansion of one value set, or of all when valueSetId is null: every concept of its based-on
        // code system when all_codes is set, each code it references and what a head code reaches through transitive
        // associations, and the content of every value set it includes, to any depth.
        protected void Expand(string valueSetId)
        {
            Exec("DELETE FROM vs_expansion WHERE @0 IS NULL OR vs_id = @0", valueSetId);
            Exec(@"WITH RECURSIVE
  included(vs, ref) AS (SELECT id, id FROM value_set WHERE @0 IS NULL OR id = @0
    UNION SELECT included.vs, r.ref_id FROM included JOIN vs_vs_ref r ON r.vs_id = included.ref),
  content(vs, cs, code, head) AS (
    SELECT i.vs, c.cs_id, c.code, 0 FROM included i JOIN value_set v ON v.id = i.ref AND v.all_codes
      JOIN concept c ON c.cs_id = v.based_on_cs
    UNION SELECT i.vs, r.cs_id, r.code, r.is_head FROM included i JOIN vs_code_ref r ON r.vs_id = i.ref
    UNION SELECT c.vs, r.target_cs, r.target_code, 1 FROM content c
      JOIN concept_relationship r ON c.head AND r.source_cs = c.cs AND r.source_code = c.code
      JOIN association a ON a.cs_id = r.source_cs AND a.relation_code = r.relation_code AND a.is_transitive)
INSERT INTO vs_expansion SELECT DISTINCT vs, cs, code FROM content", valueSetId);
        }
    }
}
