/*
 * Checks that reads through a data reader give back their database connections. One test opens
 * readers through the database provider under a two-connection pool and never closes them. The
 * other sends each table class's reading methods through a wrapper provider that records every
 * reader it hands out, then requires each of them to be closed. Both look up freshly drawn ids, so
 * no row is found.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using GARMENIA.CommonLibrary.Data;
using GARMENIA.DAL.RalrovanMobileInfo;
using GARMENIA.MelriRex.VoiceMessage;
using MySqlConnector;
using Xunit;

namespace RALROVAN.Tests
{
    public class DataLayerTests
    {
        [Fact]
        public void ReadersNeverClosedLeaveNoConnectionOpen()
        {
            // The pool allows two connections with a five-second connect timeout. If each unclosed
            // reader kept its connection, the third of the five calls would find none free and
            // fail after the timeout, so a passing run shows the connections are freed without
            // closing the readers.
            var provider = new DbDataProvider(MySqlConnectorFactory.Instance, Database.ConnectionString + ";Maximum Pool Size=2;Connection Timeout=5");
            for (int i = 0; i < 5; i++)
                Assert.False(provider.ExecuteReader("Users_Read", CommandType.StoredProcedure, CommandBehavior.CloseConnection,
                    provider.GetIDbParameter("@UserId", Database.NewId(), ParameterDirection.Input)).Read());
        }

        [Fact]
        public void ReadsCloseTheirReaders()
        {
            var provider = new ReaderKeepingProvider();
            // Each call below uses an id that no row has, so each read finds no data but still
            // opens one reader through the wrapper.
            int missing = Database.NewId();
            new ClsUsers(provider).Read(missing);
            new ClsCaldetixMobileInfo(provider).Read(missing);
            new ClsCaldetixMobileInfoPage(provider).Read(missing);
            new ClsCaldetixMobileInfoPageItem(provider).Read(missing);
            new ClsCaldetixMobileInfoPageItem(provider).ReadResultCount(missing);
            new ClsCaldetixMobileInfoPost(provider).Read(missing);
            new ClsCaldetixMobileInfoPostItem(provider).Read(missing);
            // This class is built without a provider argument here, so the wrapper is set through
            // the DataProvider property instead.
            new ClsCaldetixMobileInfoResult { DataProvider = provider }.Read(missing);
            new ClsCaldetixMobileInfoResult { DataProvider = provider }.Read(missing, missing);
            new ClsCaldetixVoiceMessage(provider).Read(missing);
            new ClsCaldetixVoiceMessage(provider).ReadByRalrovanId(missing);
            new ClsCaldetixVoiceMessageTone(provider).Read(missing);
            new ClsCaldetixVoiceMessageTone(provider).ReadByRalrovanId(missing);
            new ClsCaldetixVoiceMessageRecipient(provider).Read(missing);

            // There are fourteen calls above with one reader each; a read that opened none, or
            // several, would change this count before the closed check runs.
            Assert.Equal(14, provider.Readers.Count);
            Assert.All(provider.Readers, reader => Assert.True(reader.IsClosed));
        }

        /// <summary>
        /// The database's provider, keeping each reader that it hands out
        /// </summary>
        class ReaderKeepingProvider : IDataProvider
        {
            /// <summary>
            /// Reading Database.Provider also sets DalBase.DefaultDataProvider; every member except
            /// ExecuteReader forwards to it unchanged.
            /// </summary>
            static readonly IDataProvider db = Database.Provider;
            public readonly List<DbDataReader> Readers = new List<DbDataReader>();

            public IDbDataParameter GetIDbParameter(string name, object value, ParameterDirection direction) => db.GetIDbParameter(name, value, direction);

            public int ExecuteNonQuery(string commandText, CommandType commandType, params IDbDataParameter[] parameters) => db.ExecuteNonQuery(commandText, commandType, parameters);

            public int ExecuteNonQuery(string commandText, CommandType commandType, DalBase item, params IDbDataParameter[] parameters) => db.ExecuteNonQuery(commandText, commandType, item, parameters);

            public DbDataReader ExecuteReader(string commandText, CommandType commandType, CommandBehavior behavior, params IDbDataParameter[] parameters)
            {
                DbDataReader reader = db.ExecuteReader(commandText, commandType, behavior, parameters);
                Readers.Add(reader);
                return reader;
            }

            public void GetItemFromReader<T>(T item, IDataReader reader) where T : DalBase => db.GetItemFromReader(item, reader);

            public IEnumerable<T> ExecuteEnumeration<T>(string commandText, CommandType commandType, CommandBehavior behavior, params IDbDataParameter[] parameters) where T : DalBase, new()
                => db.ExecuteEnumeration<T>(commandText, commandType, behavior, parameters);
        }
    }
}
