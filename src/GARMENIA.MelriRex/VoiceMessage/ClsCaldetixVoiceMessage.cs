/*
 * Maps a voice message project row to an object and reads and writes it through stored procedures,
 * plus one inline paged SQL query. Its tones and recipients are loaded lazily by handing this
 * instance's ProjectId and DataProvider to the tone and recipient classes. AddParameters builds
 * the parameter set for each mode: Create sends the full set, Update sends it without the
 * InputOutput key, and Read sends only the key. Read and ReadByRalrovanId fill this same instance
 * from the first row returned. The formatted date properties combine a date field with a separate
 * hour field.
 */
namespace GARMENIA.MelriRex.VoiceMessage
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Linq;
    using GARMENIA.CommonLibrary.Data;
    using System.IO;

    [Serializable]
    public class ClsCaldetixVoiceMessage : DalBase
    {
       /// <summary>
       /// Cache for ToneList; it stays null until the first get.
       /// </summary>
       private IEnumerable<ClsCaldetixVoiceMessageTone> toneList;
        /// <summary>
        /// Queries tones for the current ProjectId on the first get only, then returns the cached
        /// result; changing ProjectId afterwards does not reload it.
        /// </summary>
        public IEnumerable<ClsCaldetixVoiceMessageTone> ToneList
        {
            get
            {
                if (toneList == null)
                {
                    ClsCaldetixVoiceMessageTone caldetixVoiceMessageTone = new
                    ClsCaldetixVoiceMessageTone(base.DataProvider);
                    toneList = caldetixVoiceMessageTone.GetListByMessage(this.ProjectId);
                }
                return toneList;
            }
        }

        /// <summary>
        /// Public backing field, so a caller can set recipients directly and the RecipientList
        /// getter will not query.
        /// </summary>
        public IEnumerable<ClsCaldetixVoiceMessageRecipient> recipientList;
        /// <summary>
        /// Same lazy pattern as ToneList: the recipient query runs once, keyed on ProjectId at the
        /// time of the first get.
        /// </summary>
        public IEnumerable<ClsCaldetixVoiceMessageRecipient> RecipientList
        {
            get
            {
                if (recipientList == null)
                {
                    ClsCaldetixVoiceMessageRecipient caldetixVoiceMessageRecipient=new
                        ClsCaldetixVoiceMessageRecipient(base.DataProvider);
                    recipientList = caldetixVoiceMessageRecipient.GetListByMessage(this.ProjectId);
                }
                return recipientList;
            }
        }

        /// <summary>
        /// Counts the recipients through RecipientList, so reading it triggers the recipient query
        /// if none has run yet.
        /// </summary>
        public int RecipientListCount {
            get {
                return RecipientList.Count();
            }
        }

        /// <summary>
        /// Gives just the file name from ContentPath; for example, a path ending in a folder and
        /// "intro.wav" gives "intro.wav", and a null ContentPath gives null.
        /// </summary>
        public string ContentName
        {
            get
            {
                return Path.GetFileName(this.ContentPath);
            }
        }

        /// <summary>
        /// Takes the date part of StartDate and the hour and minute of StartHour, with seconds set
        /// to zero. A StartHour of 9 hours 30 minutes prints as "09:30" after the day-month-year
        /// part. Only the Hours component (0–23) is used, so any whole days in the TimeSpan are
        /// dropped.
        /// </summary>
        public string StartDateFormatted {
            get {
                var startDateTime = new DateTime(this.StartDate.Year, this.StartDate.Month, this.StartDate.Day, this.StartHour.Hours, this.StartHour.Minutes, 0);
                return startDateTime.ToString("dd-MM-yyyy HH:mm");
            }
        }

        /// <summary>
        /// Same combination as StartDateFormatted, using EndDate and EndHour.
        /// </summary>
        public string EndDateFormatted {
            get {
                var endDateTime = new DateTime(this.EndDate.Year, this.EndDate.Month, this.EndDate.Day, this.EndHour.Hours, this.EndHour.Minutes, 0);
                return endDateTime.ToString("dd-MM-yyyy HH:mm");
            }
        }

        // Database Fields
        [DbField("ProjectId")]
        public int ProjectId { get; set; }

        [DbField("RalrovanId")]
        public int RalrovanId { get; set; }

        [DbField("Name")]
        public string Name { get; set; }

        [DbField("Method")]
        public int Method { get; set; }

        [DbField("StartDate")]
        public DateTime StartDate { get; set; }

        [DbField("EndDate")]
        public DateTime EndDate { get; set; }

        [DbField("StartHour")]
        public TimeSpan StartHour { get; set; }

        [DbField("EndHour")]
        public TimeSpan EndHour { get; set; }

        [DbField("ForbiddenDays")]
        public string ForbiddenDays { get; set; }

        [DbField("RetryCount")]
        public int RetryCount { get; set; }

        [DbField("RetryMinute")]
        public int RetryMinute { get; set; }

        [DbField("ProjectStatus")]
        public int ProjectStatus { get; set; }

        [DbField("ContentPath")]
        public String ContentPath { get; set; }

        [DbField("UserId")]
        public int UserId { get; set; }

        [DbField("IsReported")]
        public bool IsReported { get; set; }

        [DbField("CreateDate")]
        public DateTime CreateDate { get; set; }

        [DbField("DeleteDate")]
        public DateTime? DeleteDate { get; set; }

        // Constructor
        public ClsCaldetixVoiceMessage() { }
        public ClsCaldetixVoiceMessage(IDataProvider dataProvider) : base(dataProvider) { }

        /// <summary>
        /// ProjectId is always the first parameter when present: InputOutput for Full and Input for
        /// FullWithOutPrimary or Primary. The other fifteen fields follow only for Full and
        /// FullWithOutPrimary, and any other mode gives an empty list. DeleteDate is nullable, so
        /// its parameter may carry no value.
        /// </summary>
        public List<IDbDataParameter> AddParameters(DalAddParameters addParam)
        {
            var dbparams = new List<IDbDataParameter>();

            if (addParam == DalAddParameters.Full)
            {
                dbparams.Add(DataProvider.GetIDbParameter("@ProjectId", this.ProjectId, ParameterDirection.InputOutput));
            }
            else if (addParam == DalAddParameters.FullWithOutPrimary || addParam == DalAddParameters.Primary)
            {
                dbparams.Add(DataProvider.GetIDbParameter("@ProjectId", this.ProjectId, ParameterDirection.Input));
            }

            if (addParam == DalAddParameters.FullWithOutPrimary || addParam == DalAddParameters.Full)
            {
                dbparams.Add(DataProvider.GetIDbParameter("@RalrovanId", this.RalrovanId, ParameterDirection.Input));
                dbparams.Add(DataProvider.GetIDbParameter("@Name", this.Name, ParameterDirection.Input));
                dbparams.Add(DataProvider.GetIDbParameter("@Method", this.Method, ParameterDirection.Input));
                dbparams.Add(DataProvider.GetIDbParameter("@StartDate", this.StartDate, ParameterDirection.Input));
                dbparams.Add(DataProvider.GetIDbParameter("@EndDate", this.EndDate, ParameterDirection.Input));
                dbparams.Add(DataProvider.GetIDbParameter("@StartHour", this.StartHour, ParameterDirection.Input));
                dbparams.Add(DataProvider.GetIDbParameter("@EndHour", this.EndHour, ParameterDirection.Input));
                dbparams.Add(DataProvider.GetIDbParameter("@ForbiddenDays", this.ForbiddenDays, ParameterDirection.Input));
                dbparams.Add(DataProvider.GetIDbParameter("@RetryCount", this.RetryCount, ParameterDirection.Input));
                dbparams.Add(DataProvider.GetIDbParameter("@RetryMinute", this.RetryMinute, ParameterDirection.Input));
                dbparams.Add(DataProvider.GetIDbParameter("@ProjectStatus", this.ProjectStatus, ParameterDirection.Input));
                dbparams.Add(DataProvider.GetIDbParameter("@ContentPath", this.ContentPath, ParameterDirection.Input));
                dbparams.Add(DataProvider.GetIDbParameter("@UserId", this.UserId, ParameterDirection.Input));
                dbparams.Add(DataProvider.GetIDbParameter("@IsReported", this.IsReported, ParameterDirection.Input));
                dbparams.Add(DataProvider.GetIDbParameter("@CreateDate", this.CreateDate, ParameterDirection.Input));
                dbparams.Add(DataProvider.GetIDbParameter("@DeleteDate", this.DeleteDate, ParameterDirection.Input));
            }
            return dbparams;
        }

        public int Create()
        {
            List<IDbDataParameter> dbparams = AddParameters(DalAddParameters.Full);
            // Sends the full set, with @ProjectId as InputOutput, and passes this instance as
            // well, which Update does not do.
            return this.DataProvider.ExecuteNonQuery("CaldetixVoiceMessage_Create", CommandType.StoredProcedure, this, dbparams.ToArray());
        }

        /// <summary>
        /// Sets the key first, because the parameterless Read builds its only parameter from
        /// ProjectId.
        /// </summary>
        public Boolean Read(int projectId)
        {
            this.ProjectId = projectId;
            return Read();
        }

        public Boolean Read()
        {
            // Primary mode sends @ProjectId alone. With CloseConnection, disposing the reader at
            // the end of the method also closes the connection.
            List<IDbDataParameter> dbparams = AddParameters(DalAddParameters.Primary);
            using DbDataReader dr = this.DataProvider.ExecuteReader("CaldetixVoiceMessage_Read", CommandType.StoredProcedure, CommandBehavior.CloseConnection, dbparams.ToArray());
            // Only the first row is mapped onto this instance. With no row the method returns
            // false and leaves every field as it was.
            if (dr.Read())
            {
                this.DataProvider.GetItemFromReader<ClsCaldetixVoiceMessage>(this, dr);
                return true;
            }
            return false;
        }

        public int Update()
        {
            // FullWithOutPrimary sends @ProjectId as plain Input along with all the fields, so the
            // procedure receives the key but cannot write one back.
            List<IDbDataParameter> dbparams = AddParameters(DalAddParameters.FullWithOutPrimary);
            return this.DataProvider.ExecuteNonQuery("CaldetixVoiceMessage_Update", CommandType.StoredProcedure, dbparams.ToArray());
        }

        /// <summary>
        /// The parameter shadows the property, so this line copies the argument into this.UserId
        /// before the parameterless overload reads it.
        /// </summary>
        public IEnumerable<ClsCaldetixVoiceMessage> GetListByUser(int UserId)
        {
            this.UserId = UserId;
            return GetListByUser();
        }

        public IEnumerable<ClsCaldetixVoiceMessage> GetListByUser()
        {
            List<IDbDataParameter> dbparams = new List<IDbDataParameter>();
            dbparams.Add(DataProvider.GetIDbParameter("@UserId", this.UserId, ParameterDirection.Input));
            return this.DataProvider.ExecuteEnumeration<ClsCaldetixVoiceMessage>(
                   "CaldetixVoiceMessage_GetList_ByUser", CommandType.StoredProcedure, CommandBehavior.CloseConnection, dbparams.ToArray());
        }

        /// <summary>
        /// Returns one page of this user's projects, newest ProjectId first, and reports the user's
        /// total number of matching rows through totalCount.
        /// </summary>
        public IEnumerable<ClsCaldetixVoiceMessage> GetListByUser(int _userId, DateTime startDate, DateTime endDate, int pageIndex, int pageSize, out int totalCount)
        {
            // The batch first counts matching rows into @TotalCount and then selects the page. A
            // project matches when its StartDate plus StartHour, cast together to a datetime,
            // falls between @StartDate and @EndDate, both ends included. @PageIndex goes straight
            // to OFFSET, so it counts rows to skip rather than pages: pageIndex 20 with pageSize
            // 10 returns rows 21 to 30.
            string query =
                @"SELECT @TotalCount = COUNT(0) 
                FROM  CaldetixVoiceMessage 
                WHERE UserId = @UserId and CAST([StartDate] AS DATETIME) + CAST([StartHour] AS DATETIME) between @StartDate and @EndDate
  
                    Select ProjectId,RalrovanId,
                    Name,Method,StartDate,EndDate,StartHour ,EndHour ,ForbiddenDays ,RetryCount
                    ,RetryMinute ,ProjectStatus ,ContentPath ,UserId, IsReported, CreateDate, DeleteDate 
                FROM CaldetixVoiceMessage WHERE UserId= @UserId and CAST([StartDate] AS DATETIME) + CAST([StartHour] AS DATETIME) between @StartDate and @EndDate
                order by ProjectId desc
                OFFSET @PageIndex ROWS
                FETCH NEXT @PageSize ROWS ONLY; ";

            totalCount = 0;
            var dbparams = new List<IDbDataParameter>();
            dbparams.Add(DataProvider.GetIDbParameter("@UserId", _userId, ParameterDirection.Input));
            dbparams.Add(DataProvider.GetIDbParameter("@StartDate", startDate, ParameterDirection.Input));
            dbparams.Add(DataProvider.GetIDbParameter("@EndDate", endDate, ParameterDirection.Input));
            // This is the fourth parameter added, and the line reading totalCount below fetches it
            // by index 3, so adding parameters before it shifts that index.
            dbparams.Add(DataProvider.GetIDbParameter("@TotalCount", totalCount, ParameterDirection.InputOutput));
            dbparams.Add(DataProvider.GetIDbParameter("@PageIndex", pageIndex, ParameterDirection.Input));
            dbparams.Add(DataProvider.GetIDbParameter("@PageSize", pageSize, ParameterDirection.Input));

            IEnumerable<ClsCaldetixVoiceMessage> list = DataProvider.ExecuteEnumeration<ClsCaldetixVoiceMessage>(
                    query, CommandType.Text, CommandBehavior.CloseConnection, dbparams.ToArray());
            // A DBNull output gives 0; any other value is cast to int.
            totalCount = dbparams[3].Value == DBNull.Value ? 0 : (int)dbparams[3].Value;
            return list;

        }

        /// <summary>
        /// Same read-into-this pattern as Read, keyed on RalrovanId, which is assigned before the
        /// query even if no row is found.
        /// </summary>
        public bool ReadByRalrovanId(int ralrovanId)
        {
            this.RalrovanId = ralrovanId;

            var dbparams = new List<IDbDataParameter>();
            dbparams.Add(DataProvider.GetIDbParameter("@RalrovanId", this.RalrovanId, ParameterDirection.Input));
            using DbDataReader dr = this.DataProvider.ExecuteReader("CaldetixVoiceMessage_ReadByRalrovanId", CommandType.StoredProcedure, CommandBehavior.CloseConnection, dbparams.ToArray());
            if (dr.Read())
            {
                this.DataProvider.GetItemFromReader<ClsCaldetixVoiceMessage>(this, dr);
                return true;
            }
            return false;
        }
    }
}
