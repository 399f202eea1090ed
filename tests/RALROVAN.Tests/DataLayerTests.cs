using GARMENIA.CommonLibrary.Data;
using GARMENIA.DAL.RalrovanMobileInfo;
using MySqlConnector;
using Xunit;

namespace RALROVAN.Tests
{
    public class DataLayerTests
    {
        [Fact]
        public void ReadsWhoseReaderIsNeverClosedLeaveNoConnectionOpen()
        {
            var provider = new DbDataProvider(MySqlConnectorFactory.Instance, Database.ConnectionString + ";Maximum Pool Size=2;Connection Timeout=5");
            for (int i = 0; i < 5; i++)
                Assert.False(new ClsUsers(provider).Read(Database.NewId()));
        }
    }
}
