using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using MinoTia.EVS.CTSEdit;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MinoTia.EVS.CTSEdit.Tests
{
    // Each test works on a fresh temporary database file.
    public abstract class DatabaseTest : IDisposable
    {
        readonly string _file = Path.GetTempFileName();

        protected DatabaseTest()
        {
            CTSEditServiceBase.ConnectionString = "Data Source=" + _file;
        }

        public void Dispose()
        {
            File.Delete(_file);
        }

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

        protected static ExceptionType Fault(Action call)
        {
            return Assert.Throws<FaultException<CustomException>>(call).Detail.Type;
        }
    }
}
