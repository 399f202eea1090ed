using System;
using System.Data;
using GARMENIA.CommonLibrary.Data;
using MySqlConnector;

namespace RALROVAN.Tests
{
    /// <summary>
    /// The local MariaDB that database/start-mariadb.sh starts; RALROVAN_CONNECTION points elsewhere
    /// </summary>
    public static class Database
    {
        /// <summary>
        /// RALROVAN_CONNECTION, when set, replaces the local default.
        /// </summary>
        public static readonly string ConnectionString = Environment.GetEnvironmentVariable("RALROVAN_CONNECTION")
            ?? "Server=127.0.0.1;Port=3307;Database=RALROVAN;User ID=ralrovan;Password=ralrovan";

        public static readonly IDataProvider Provider = SetDefaultProvider();

        /// <summary>
        /// Runs once from the static initializer. It also sets DalBase.DefaultDataProvider, so
        /// entities made without a provider reach this database once Database has been touched.
        /// </summary>
        static IDataProvider SetDefaultProvider()
        {
            DalBase.DefaultDataProvider = new DbDataProvider(MySqlConnectorFactory.Instance, ConnectionString);
            return DalBase.DefaultDataProvider;
        }

        /// <summary>
        /// An id or number no other test uses
        /// </summary>
        public static int NewId() => Random.Shared.Next(1_000_000, int.MaxValue);

        /// <summary>
        /// Rows that the platform's other parts write
        /// </summary>
        public static void Execute(string sql) => Provider.ExecuteNonQuery(sql, CommandType.Text);
    }
}
