/*
 * Shared base of the edit services. Every public operation passes a lambda to Run, and that lambda
 * calls Need, PairInner, Require, Exec and Exists. Run opens a new SQLite connection and creates
 * the schema when the database is empty. It then executes the lambda in a transaction that commits
 * only if the lambda returns without throwing. Run also records the interface method being served
 * and its FaultContract detail types; Need and Pair consult them to choose a fault the operation
 * declares. The connection and these fields belong to the instance and are set again at the start
 * of each Run.
 */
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
    // Each call runs in one transaction, and every failure leaves it as a fault that the operation declares.
    public abstract class CTSEditServiceBase
    {
        /// <summary>
        /// When set, this replaces the CTS connection string from configuration for every instance.
        /// </summary>
        public static string ConnectionString;

        SqliteConnection _connection;
        MethodInfo _operation;
        List<Type> _declaredFaults;

        /// <summary>
        /// name must be the public interface method's name. Helpers that call Run for another
        /// method must pass that name on, because Run looks it up on the implemented interfaces and
        /// First throws when none has it.
        /// </summary>
        protected void Run(ExceptionType? refused, Action operation, [CallerMemberName] string name = null)
        {
            _operation = GetType().GetInterfaces().Select(i => i.GetMethod(name)).First(m => m != null);
            _declaredFaults = _operation.GetCustomAttributes<FaultContractAttribute>().Select(f => f.DetailType).ToList();
            string connectionString = ConnectionString ?? ConfigurationManager.ConnectionStrings["CTS"].ConnectionString;
            using (_connection = new SqliteConnection(connectionString))
            {
                _connection.Open();
                Exec("PRAGMA foreign_keys = ON");
                // An empty sqlite_master means a new database, so the embedded Schema.sql script
                // runs before the transaction starts.
                if (!Exists("SELECT 1 FROM sqlite_master"))
                    using (var schema = new StreamReader(typeof(CTSEditServiceBase).Assembly.GetManifestResourceStream("Schema.sql")))
                        Exec(schema.ReadToEnd());
                using (var transaction = _connection.BeginTransaction())
                {
                    try
                    {
                        // A FaultException thrown in the operation skips the commit and is not
                        // caught below. Disposing the uncommitted transaction then rolls back
                        // every change.
                        operation();
                        transaction.Commit();
                    }
                    catch (Exception e) when (!(e is FaultException))
                    {
                        // Only an SQLite constraint violation, in an operation that passed a
                        // refusal type, becomes that CustomException with the SQLite message.
                        // Everything else becomes UnexpectedError, including a constraint error
                        // when refused is null.
                        bool isRefused = (e as SqliteException)?.ErrorCode == SQLiteErrorCode.Constraint && refused != null;
                        throw Fault(isRefused ? new CustomException(refused.Value, e.Message) : (object)new UnexpectedError(e.Message));
                    }
                }
            }
        }

        // The operation's parameters in their order: one that is null, or lists that pair up by index but differ in count.
        protected void Need(params object[] parameters)
        {
            // Only the first null is reported. Its index names the operation's parameter at that
            // position, so callers pass parameters in declaration order.
            int i = Array.IndexOf(parameters, null);
            if (i >= 0)
            {
                string name = _operation.GetParameters()[i].Name;
                throw Fault(_declaredFaults.Contains(typeof(NullMethodeParameterOrNoValueStored))
                    ? new NullMethodeParameterOrNoValueStored(name) : (object)new UnexpectedError("Parameter is null: " + name));
            }
            // Parameters that are not lists are skipped. All list parameters must have the same
            // count.
            Pair(0, parameters.OfType<IList>().ToArray());
        }

        protected void PairInner(params IList[] lists)
        {
            Pair(1, lists);
        }

        /// <summary>
        /// Count faults in order of preference. Top-level checks may use all three, while nested
        /// checks skip the first.
        /// </summary>
        static readonly Type[] CountFaults = { typeof(UnexpectedNumberOfParametersSupplied), typeof(UnexpectedNumberOfAttributes), typeof(UnexpectedCorrespondenceBetweenValue) };

        /// <summary>
        /// The first declared candidate from position first onward is built with its parameterless
        /// constructor; if none is declared, UnexpectedError is used. With no lists, Any is false
        /// and nothing is thrown.
        /// </summary>
        void Pair(int first, IList[] lists)
        {
            if (lists.Any(list => list.Count != lists[0].Count))
                throw Fault(CountFaults.Skip(first).Where(_declaredFaults.Contains).Select(Activator.CreateInstance).FirstOrDefault()
                    ?? new UnexpectedError("Lists of different counts"));
        }

        // Without a type, a failed requirement is an UnexpectedError.
        protected static void Require(bool ok, ExceptionType? type = null)
        {
            if (!ok) throw Fault(type == null ? new UnexpectedError("No such value stored") : (object)new CustomException(type.Value));
        }

        static FaultException Fault(object detail)
        {
            // The generic argument is the detail's runtime type, so the result is, for example,
            // FaultException<CustomException> or FaultException<UnexpectedError>.
            return (FaultException)Activator.CreateInstance(typeof(FaultException<>).MakeGenericType(detail.GetType()), detail);
        }

        protected int Exec(string sql, params object[] parameters)
        {
            return Command(sql, parameters).ExecuteNonQuery();
        }

        /// <summary>
        /// ExecuteScalar yields null when the query returns no rows, so any row at all counts as
        /// existing.
        /// </summary>
        protected bool Exists(string sql, params object[] parameters)
        {
            return Command(sql, parameters).ExecuteScalar() != null;
        }

        SqliteCommand Command(string sql, object[] parameters)
        {
            // Values are bound to @0, @1 and so on, by position.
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

        // table: cs_attribute (what the code system has) or cs_attribute_use (what it uses).
        protected bool Attribute(string codeSystemId, CodeSystemAttribute kind, string value, string table = "cs_attribute")
        {
            // table is concatenated into the SQL rather than bound, and callers pass only the two
            // table names. kind is stored as its integer value.
            return Exists("SELECT 1 FROM " + table + " WHERE cs_id = @0 AND kind = @1 AND value = @2", codeSystemId, (int)kind, value);
        }

        // Recomputes the expansion of one value set, or of all when valueSetId is null.
        protected void Expand(string valueSetId)
        {
            // Old rows are removed first so that the recompute does not duplicate entries. A null
            // @0 selects every value set.
            Exec("DELETE FROM vs_expansion WHERE @0 IS NULL OR vs_id = @0", valueSetId);
            // included pairs each target set with itself and with every set reachable through
            // vs_vs_ref; UNION drops repeated rows, so reference cycles end. content takes all
            // concepts of the base system for all_codes sets, and explicit code references with
            // their head flag. From head entries it then adds targets of transitive relationships,
            // marked as heads so the walk continues. Example: A includes B, B lists X as head, and
            // X→Y and Y→Z are transitive, so both A and B expand to X, Y and Z.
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
