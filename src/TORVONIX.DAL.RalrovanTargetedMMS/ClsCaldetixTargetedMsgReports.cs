/*
 * Maps report rows for pushed targeted messages to stored procedures and to one inline SQL query.
 * Single rows go through the same mode-driven parameter builder, keyed by ReportId, that the other
 * record classes use, and Read fills this instance in place. The list methods either return all
 * rows for a user or, for the overload with dates and paging, one slice of rows matching a date
 * window. That overload also reports the total match count through an out argument, which it reads
 * from an output parameter after running the query. TargetedMMS reloads the linked MMS record on
 * each access.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GARMENIA.CommonLibrary.Data;
namespace TORVONIX.DAL.RalrovanTargetedMMS
{
    public class ClsCaldetixTargetedMsgReports : DalBase
    {
        private int _ReportId;

        [DbField("ReportId")]
        public int ReportId
        {
            get { return _ReportId; }
            set { _ReportId = value; }
        }

        private int _MessageType;

        [DbField("MessageType")]
        public int MessageType
        {
            get { return _MessageType; }
            set { _MessageType = value; }
        }

        private string _PushId;

        [DbField("PushId")]
        public string PushId
        {
            get { return _PushId; }
            set { _PushId = value; }
        }

        private int _TargetedMMSId;

        [DbField("TargetedMMSId")]
        public int TargetedMMSId
        {
            get { return _TargetedMMSId; }
            set { _TargetedMMSId = value; }
        }

        private int _RalrovanMMSId;

        [DbField("RalrovanMMSId")]
        public int RalrovanMMSId
        {
            get { return _RalrovanMMSId; }
            set { _RalrovanMMSId = value; }
        }

        private int _UserId;

        [DbField("UserId")]
        public int UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }

        private DateTime _PushDate;

        [DbField("PushDate")]
        public DateTime PushDate
        {
            get { return _PushDate; }
            set { _PushDate = value; }
        }

        private DateTime _SendDate;

        [DbField("SendDate")]
        public DateTime SendDate
        {
            get { return _SendDate; }
            set { _SendDate = value; }
        }

        private string _PushXML;

        [DbField("PushXML")]
        public string PushXML
        {
            get { return _PushXML; }
            set { _PushXML = value; }
        }

        private string _Matches;

        [DbField("Matches")]
        public string Matches
        {
            get { return _Matches; }
            set { _Matches = value; }
        }

        private string _Status;

        [DbField("Status")]
        public string Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        private string _SentCount;

        [DbField("SentCount")]
        public string SentCount
        {
            get { return _SentCount; }
            set { _SentCount = value; }
        }

        private string _RDate;

        [DbField("RDate")]
        public string RDate
        {
            get { return _RDate; }
            set { _RDate = value; }
        }

        private string _RHour;

        [DbField("RHour")]
        public string RHour
        {
            get { return _RHour; }
            set { _RHour = value; }
        }

        private string _RStartCount;

        [DbField("RStartCount")]
        public string RStartCount
        {
            get { return _RStartCount; }
            set { _RStartCount = value; }
        }

        private string _RSentCount;

        [DbField("RSentCount")]
        public string RSentCount
        {
            get { return _RSentCount; }
            set { _RSentCount = value; }
        }

        private string _RDeliveredCount;

        [DbField("RDeliveredCount")]
        public string RDeliveredCount
        {
            get { return _RDeliveredCount; }
            set { _RDeliveredCount = value; }
        }

        /// <summary>
        /// Cache for the linked MMS object. It is created once and then refilled on every access of
        /// TargetedMMS.
        /// </summary>
        private ClsCaldetixTargetedMMS m_TargetedMMS;
        #region "ShortCut Properties"

        /// <summary>
        /// Each get calls Read with TargetedMMSId, so every access hits the database. The Read
        /// result is ignored, so a missing row leaves the object with the new MMSId and its earlier
        /// field values.
        /// </summary>
        public ClsCaldetixTargetedMMS TargetedMMS
        {
            get
            {
                if (m_TargetedMMS == null)
                {
                    // Built with the parameterless constructor, so this report's data provider is
                    // not passed to the linked object.
                    m_TargetedMMS = new ClsCaldetixTargetedMMS();
                }
                m_TargetedMMS.Read(TargetedMMSId);
                return m_TargetedMMS;
            }
        }
        #endregion

        #region "Constructor"

        public ClsCaldetixTargetedMsgReports() { }

        public ClsCaldetixTargetedMsgReports(IDataProvider dataProvider) : base(dataProvider) { }
        #endregion

        #region "Methods"

        public List<IDbDataParameter> AddParameters(DalAddParameters addParam)
        {
            //Prepare parameter list
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();

            //Parameters
            if (addParam == DalAddParameters.Identity)
            {
                parameters.Add(DataProvider.GetIDbParameter("@ReportId", ReportId, ParameterDirection.InputOutput));
            }
            else if (addParam == DalAddParameters.Updatable || addParam == DalAddParameters.Keys)
            {
                parameters.Add(DataProvider.GetIDbParameter("@ReportId", ReportId, ParameterDirection.Input));
            }

            if (addParam == DalAddParameters.Updatable || addParam == DalAddParameters.Identity)
            {
                parameters.Add(DataProvider.GetIDbParameter("@MessageType", MessageType, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@PushId", PushId, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@TargetedMMSId", TargetedMMSId, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@RalrovanMMSId", RalrovanMMSId, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@UserId", UserId, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@PushDate", PushDate, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@SendDate", SendDate, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@PushXML", PushXML, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@Matches", Matches, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@Status", Status, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@SentCount", SentCount, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@RDate", RDate, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@RHour", RHour, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@RStartCount", RStartCount, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@RSentCount", RSentCount, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@RDeliveredCount", RDeliveredCount, ParameterDirection.Input));
            }

            return parameters;
        }

        public int Create()
        {
            // Identity mode makes @ReportId InputOutput, and the instance is also passed to
            // ExecuteNonQuery, which Update does not do.
            List<IDbDataParameter> parameters = AddParameters(DalAddParameters.Identity);

            //Execute create
            return DataProvider.ExecuteNonQuery("CaldetixTargetedMsgReports_Create", CommandType.StoredProcedure, this, parameters.ToArray());
        }

        /// <summary>
        /// ReportId is assigned before reading, so it remains set even when the read finds nothing.
        /// </summary>
        public bool Read(int ReportId)
        {
            this.ReportId = ReportId;
            return Read();
        }

        public bool Read()
        {
            List<IDbDataParameter> parameters = AddParameters(DalAddParameters.Keys);

            // CloseConnection means the connection closes when the reader is disposed at the end
            // of the using block.
            using (IDataReader reader = DataProvider.ExecuteReader("CaldetixTargetedMsgReports_Read", CommandType.StoredProcedure, CommandBehavior.CloseConnection, parameters.ToArray()))
            {
                // Only the first row is copied onto this object. With no row the method returns
                // false and other fields keep their previous values.
                if (reader.Read())
                {
                    DataProvider.GetItemFromReader<ClsCaldetixTargetedMsgReports>(this, reader);
                    return true;
                }
                return false;
            }
        }

        public int Update()
        {
            // Updatable sends every column, so a partially populated object overwrites the stored
            // values with whatever its unset fields hold.
            List<IDbDataParameter> parameters = AddParameters(DalAddParameters.Updatable);

            //Execute update
            return DataProvider.ExecuteNonQuery("CaldetixTargetedMsgReports_Update", CommandType.StoredProcedure, parameters.ToArray());
        }
        #endregion

        #region "Exists & Shortcut Methods"

        public IEnumerable<ClsCaldetixTargetedMsgReports> GetListByUser()
        {

            // Delegates using this instance's own UserId.
            return GetListByUser(UserId);
        }

        public IEnumerable<ClsCaldetixTargetedMsgReports> GetListByUser(int UserId)
        {

            //Prepare parameter list
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();

            // The UserId argument shadows the property, so the filter comes from the caller rather
            // than from this instance.
            parameters.Add(DataProvider.GetIDbParameter("@UserId", UserId, ParameterDirection.Input));

            return DataProvider.ExecuteEnumeration<ClsCaldetixTargetedMsgReports>("CaldetixTargetedMsgReports_GetList_ByUserId", CommandType.StoredProcedure, CommandBehavior.CloseConnection, parameters.ToArray());
        }

        public IEnumerable<ClsCaldetixTargetedMsgReports> GetListByUser(int UserId, DateTime startDate, DateTime endDate, int pageIndex, int pageSize, out int TotalCount)
        {
            // A row matches when its UserId equals the argument and either SendDate or PushDate
            // falls within the range. BETWEEN includes both ends. OFFSET takes pageIndex as a
            // number of rows to skip, not a page number: pageIndex 20 with pageSize 10 returns the
            // 21st to 30th matches in descending ReportId order.
            String commandText = @"SELECT @TotalCount = COUNT(0) 
                FROM  CaldetixTargetedMsgReports 
                WHERE UserId = @UserId and (SendDate between @StartDate and @EndDate or PushDate between @StartDate and @EndDate)
  

 
                    SELECT ReportId, MessageType,PushId, TargetedMMSId,RalrovanMMSId, UserId, PushDate, SendDate, PushXML, 
	            Matches, Status, SentCount, RDate, RHour, RStartCount, RSentCount, RDeliveredCount
	            FROM  CaldetixTargetedMsgReports 
                WHERE UserId = @UserId and (SendDate between @StartDate and @EndDate or PushDate between @StartDate and @EndDate)
	            ORDER BY ReportId DESC
                  OFFSET @PageIndex ROWS
                  FETCH NEXT @PageSize ROWS ONLY; ";

            //Prepare parameter list
            TotalCount = 0;
            // The out argument must be assigned before use. Setting it to 0 also gives the
            // @TotalCount parameter its starting input value.
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();

            parameters.Add(DataProvider.GetIDbParameter("@UserId", UserId, ParameterDirection.Input));
            parameters.Add(DataProvider.GetIDbParameter("@StartDate", startDate, ParameterDirection.Input));
            parameters.Add(DataProvider.GetIDbParameter("@EndDate", endDate, ParameterDirection.Input));
            // @TotalCount is the fourth parameter added, which is why index 3 is read back after
            // execution. Reordering these Add calls would break that lookup.
            parameters.Add(DataProvider.GetIDbParameter("@TotalCount", TotalCount, ParameterDirection.InputOutput));
            parameters.Add(DataProvider.GetIDbParameter("@PageIndex", pageIndex, ParameterDirection.Input));
            parameters.Add(DataProvider.GetIDbParameter("@PageSize", pageSize, ParameterDirection.Input));


            // CommandType.Text is used because the SQL is inline here rather than in a stored
            // procedure.
            IEnumerable<ClsCaldetixTargetedMsgReports> list = DataProvider.ExecuteEnumeration<ClsCaldetixTargetedMsgReports>(commandText, CommandType.Text, CommandBehavior.CloseConnection, parameters.ToArray());
            // Reads the count back from the parameter object itself, and maps DBNull to 0 so the
            // cast to int cannot fail on a null result.
            TotalCount = parameters[3].Value == DBNull.Value ? 0 : (int)(parameters[3].Value);

            return list;
        }
        #endregion

    }
}
