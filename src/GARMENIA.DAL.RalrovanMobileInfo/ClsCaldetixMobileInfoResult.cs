/*
 * Loads the counters from CaldetixMobileInfoResult for one info record into this instance. It
 * reads either by InfoId alone or by InfoId with a MessageId, and each way uses its own stored
 * procedure. Both Read overloads copy only the first returned row and report whether one existed.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GARMENIA.CommonLibrary.Data;
using System.Data;
using System.Data.Common;

namespace GARMENIA.DAL.RalrovanMobileInfo
{
    /// <summary>
    /// RALROVAN veri tabanı CaldetixMobileInfoResult sonuç tablosundaki bilgilerin okunuşu
    /// </summary>
    public class ClsCaldetixMobileInfoResult : DalBase
    {
        [DbField("InfoId", isPrimaryKey: true)]
        public int InfoId { get; set; }

        [DbField("PostedCount", isPrimaryKey: true)]
        public int PostedCount { get; set; }

        [DbField("RepliedCount", isPrimaryKey: true)]
        public int RepliedCount { get; set; }

        [DbField("WaitCount", isPrimaryKey: true)]
        public int WaitCount { get; set; }

        [DbField("ErrorCount", isPrimaryKey: true)]
        public int ErrorCount { get; set; }

        [DbField("DeliveredCount", isPrimaryKey: true)]
        public int DeliveredCount { get; set; }

        /// <summary>
        /// The parameter has the same name as the property, so this.InfoId is needed to set the
        /// property. The key stays set even when no row is found.
        /// </summary>
        public bool Read(int InfoId)
        {
            this.InfoId = InfoId;

            List<IDbDataParameter> parameters = new List<IDbDataParameter>();

            parameters.Add(DataProvider.GetIDbParameter("@" + "InfoId", InfoId, ParameterDirection.Input));

            using DbDataReader dr = DataProvider.ExecuteReader("CaldetixMobileInfoResult_Read", CommandType.StoredProcedure, CommandBehavior.CloseConnection, parameters.ToArray());

            // With no row the method returns false and every counter keeps its earlier value,
            // which is 0 on a new instance.
            if (dr.Read())
            {
                DataProvider.GetItemFromReader<ClsCaldetixMobileInfoResult>(this, dr);

                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// MessageId only filters the query and is not stored on the instance. A later Read(InfoId)
        /// therefore filters by InfoId alone.
        /// </summary>
        public bool Read(int InfoId, int MessageId)
        {
            this.InfoId = InfoId;

            List<IDbDataParameter> parameters = new List<IDbDataParameter>();

            parameters.Add(DataProvider.GetIDbParameter("@" + "InfoId", InfoId, ParameterDirection.Input));
            parameters.Add(DataProvider.GetIDbParameter("@" + "MessageId", MessageId, ParameterDirection.Input));

            using DbDataReader dr = DataProvider.ExecuteReader("CaldetixMobileInfoResult_ReadByMessageId", CommandType.StoredProcedure, CommandBehavior.CloseConnection, parameters.ToArray());

            // Same first-row rule as the single-key Read. On false, only InfoId has changed.
            if (dr.Read())
            {
                DataProvider.GetItemFromReader<ClsCaldetixMobileInfoResult>(this, dr);

                return true;
            }
            else
                return false;
        }
}
}
