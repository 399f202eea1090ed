/*
 * Maps a voice message recipient row (project, MSISDN, status, response) to an object and reads
 * and writes it through stored procedures. AddParameters builds the parameter set for each mode,
 * keyed on RecipientId. Create, Update and UpdateByMsisdn send parameter sets, and Read fills this
 * instance from the first row. GetListByMessage returns every recipient of one project, and the
 * voice message class uses it for its lazy recipient list.
 */
namespace GARMENIA.MelriRex.VoiceMessage
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using GARMENIA.CommonLibrary.Data;

    [Serializable]
    public class ClsCaldetixVoiceMessageRecipient : DalBase
    {
        // Database Fields
        [DbField("RecipientId")]
        public int RecipientId { get; set; }

        [DbField("ProjectId")]
        public int ProjectId { get; set; }

        [DbField("MSISDN")]
        public string MSISDN { get; set; }

        [DbField("Status")]
        public int Status { get; set; }

        [DbField("Response")]
        public string Response { get; set; }

        // Constructor
        public ClsCaldetixVoiceMessageRecipient() { }
        public ClsCaldetixVoiceMessageRecipient(IDataProvider dataProvider) : base(dataProvider) { }

        /// <summary>
        /// RecipientId comes first: InputOutput for Full, and Input for FullWithOutPrimary or
        /// Primary. The four data fields follow only for Full and FullWithOutPrimary, and other
        /// modes return an empty list.
        /// </summary>
        public List<IDbDataParameter> AddParameters(DalAddParameters addParam)
        {
            var dbparams = new List<IDbDataParameter>();

            if (addParam == DalAddParameters.Full)
            {
                dbparams.Add(DataProvider.GetIDbParameter("@RecipientId", this.RecipientId, ParameterDirection.InputOutput));
            }
            else if (addParam == DalAddParameters.FullWithOutPrimary || addParam == DalAddParameters.Primary)
            {
                dbparams.Add(DataProvider.GetIDbParameter("@RecipientId", this.RecipientId, ParameterDirection.Input));
            }

            if (addParam == DalAddParameters.FullWithOutPrimary || addParam == DalAddParameters.Full)
            {
                dbparams.Add(DataProvider.GetIDbParameter("@ProjectId", this.ProjectId, ParameterDirection.Input));
                dbparams.Add(DataProvider.GetIDbParameter("@MSISDN", this.MSISDN, ParameterDirection.Input));
                dbparams.Add(DataProvider.GetIDbParameter("@Status", this.Status, ParameterDirection.Input));
                dbparams.Add(DataProvider.GetIDbParameter("@Response", this.Response, ParameterDirection.Input));
            }
            return dbparams;
        }

        public int Create()
        {
            List<IDbDataParameter> dbparams = AddParameters(DalAddParameters.Full);
            return this.DataProvider.ExecuteNonQuery("CaldetixVoiceMessageRecipient_Create", CommandType.StoredProcedure, this, dbparams.ToArray());
        }

        /// <summary>
        /// Assigns the key that the parameterless Read sends as its only parameter.
        /// </summary>
        public Boolean Read(int recipientId)
        {
            this.RecipientId = recipientId;
            return Read();
        }

        /// <summary>
        /// Maps only the first row onto this instance. It returns false with the fields untouched
        /// when no row comes back, and disposing the reader also closes its connection.
        /// </summary>
        public Boolean Read()
        {
            List<IDbDataParameter> dbparams = AddParameters(DalAddParameters.Primary);
            using DbDataReader dr = this.DataProvider.ExecuteReader("CaldetixVoiceMessageRecipient_Read", CommandType.StoredProcedure, CommandBehavior.CloseConnection, dbparams.ToArray());
            if (dr.Read())
            {
                this.DataProvider.GetItemFromReader<ClsCaldetixVoiceMessageRecipient>(this, dr);
                return true;
            }
            return false;
        }

        public int Update()
        {
            List<IDbDataParameter> dbparams = AddParameters(DalAddParameters.FullWithOutPrimary);
            return this.DataProvider.ExecuteNonQuery("CaldetixVoiceMessageRecipient_Update", CommandType.StoredProcedure, dbparams.ToArray());
        }

        /// <summary>
        /// Sends exactly the same parameters as Update, RecipientId included; only the procedure
        /// name differs, so which columns pick the row is up to that procedure.
        /// </summary>
        public int UpdateByMsisdn()
        {
            List<IDbDataParameter> dbparams = AddParameters(DalAddParameters.FullWithOutPrimary);
            return this.DataProvider.ExecuteNonQuery("CaldetixVoiceMessageRecipient_UpdateByMsisdn", CommandType.StoredProcedure, dbparams.ToArray());
        }

        /// <summary>
        /// Stores the project key on this instance, then the parameterless overload queries with
        /// it.
        /// </summary>
        public IEnumerable<ClsCaldetixVoiceMessageRecipient> GetListByMessage(int projectId)
        {
            this.ProjectId = projectId;
            return GetListByMessage();
        }

        public IEnumerable<ClsCaldetixVoiceMessageRecipient> GetListByMessage()
        {
            List<IDbDataParameter> dbparams = new List<IDbDataParameter>();
            dbparams.Add(DataProvider.GetIDbParameter("@ProjectId", this.ProjectId, ParameterDirection.Input));
            return this.DataProvider.ExecuteEnumeration<ClsCaldetixVoiceMessageRecipient>(
                   "CaldetixVoiceMessageRecipient_GetList_ByMessage", CommandType.StoredProcedure, CommandBehavior.CloseConnection, dbparams.ToArray());
        }
    }
}
