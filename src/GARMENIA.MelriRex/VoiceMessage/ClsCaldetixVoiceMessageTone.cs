/*
 * Maps a voice message tone row to an object and reads and writes it through stored procedures.
 * Tones link to a parent through ParentToneId and ParentRalrovanToneId. GetListByParentId returns
 * the children of this tone, and GetListByMessage returns every tone of a project, which the voice
 * message class uses for its lazy tone list. AddParameters builds the parameter set for each mode,
 * keyed on ToneId. Read and ReadByRalrovanId fill this same instance from the first row returned.
 */
namespace GARMENIA.MelriRex.VoiceMessage
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using GARMENIA.CommonLibrary.Data;
    using System.IO;

    [Serializable]
    public class ClsCaldetixVoiceMessageTone : DalBase
    {
        /// <summary>
        /// Starts empty and is not filled by any method of this class; a caller fills it.
        /// </summary>
        public List<ClsCaldetixVoiceMessageTone> SubtoneList = new
            List<ClsCaldetixVoiceMessageTone>();

        /// <summary>
        /// File name part of ContentPath, or null when ContentPath is null.
        /// </summary>
        public string ContentName
        {
            get
            {
                return Path.GetFileName(this.ContentPath);
            }
        }

        // Database Fields
        [DbField("ToneId")]
        public int ToneId { get; set; }

        [DbField("ParentToneId")]
        public int ParentToneId { get; set; }

        [DbField("RalrovanToneId")]
        public int RalrovanToneId { get; set; }

        [DbField("ParentRalrovanToneId")]
        public int ParentRalrovanToneId { get; set; }

        [DbField("ProjectId")]
        public int ProjectId { get; set; }

        [DbField("Tone")]
        public int Tone { get; set; }

        [DbField("FileMethod")]
        public int FileMethod { get; set; }

        [DbField("FileDescription")]
        public string FileDescription { get; set; }

        [DbField("ContentPath")]
        public string ContentPath { get; set; }

        // Constructor
        public ClsCaldetixVoiceMessageTone() { }
        public ClsCaldetixVoiceMessageTone(IDataProvider dataProvider) : base(dataProvider) { }

        /// <summary>
        /// ToneId comes first: InputOutput for Full, and Input for FullWithOutPrimary or Primary.
        /// The eight data fields follow only for Full and FullWithOutPrimary, and other modes give
        /// an empty list.
        /// </summary>
        public List<IDbDataParameter> AddParameters(DalAddParameters addParam)
        {
            var dbparams = new List<IDbDataParameter>();

            if (addParam == DalAddParameters.Full)
            {
                dbparams.Add(DataProvider.GetIDbParameter("@ToneId", this.ToneId, ParameterDirection.InputOutput));
            }
            else if (addParam == DalAddParameters.FullWithOutPrimary || addParam == DalAddParameters.Primary)
            {
                dbparams.Add(DataProvider.GetIDbParameter("@ToneId", this.ToneId, ParameterDirection.Input));
            }

            if (addParam == DalAddParameters.FullWithOutPrimary || addParam == DalAddParameters.Full)
            {
                dbparams.Add(DataProvider.GetIDbParameter("@ParentToneId", this.ParentToneId, ParameterDirection.Input));
                dbparams.Add(DataProvider.GetIDbParameter("@RalrovanToneId", this.RalrovanToneId, ParameterDirection.Input));
                dbparams.Add(DataProvider.GetIDbParameter("@ParentRalrovanToneId", this.ParentRalrovanToneId, ParameterDirection.Input));
                dbparams.Add(DataProvider.GetIDbParameter("@ProjectId", this.ProjectId, ParameterDirection.Input));
                dbparams.Add(DataProvider.GetIDbParameter("@Tone", this.Tone, ParameterDirection.Input));
                dbparams.Add(DataProvider.GetIDbParameter("@FileMethod", this.FileMethod, ParameterDirection.Input));
                dbparams.Add(DataProvider.GetIDbParameter("@FileDescription", this.FileDescription, ParameterDirection.Input));
                dbparams.Add(DataProvider.GetIDbParameter("@ContentPath", this.ContentPath, ParameterDirection.Input));
            }
            return dbparams;
        }

        public int Create()
        {
            List<IDbDataParameter> dbparams = AddParameters(DalAddParameters.Full);
            // Passes this instance along with the full parameter set, with @ToneId marked
            // InputOutput.
            return this.DataProvider.ExecuteNonQuery("CaldetixVoiceMessageTone_Create", CommandType.StoredProcedure, this, dbparams.ToArray());
        }

        public Boolean Read(int toneId)
        {
            // Sets the key that the parameterless Read sends as its only parameter.
            this.ToneId = toneId;
            return Read();
        }

        public Boolean Read()
        {
            // Primary mode sends @ToneId alone, and disposing the reader also closes the
            // connection because of CloseConnection.
            List<IDbDataParameter> dbparams = AddParameters(DalAddParameters.Primary);
            using DbDataReader dr = this.DataProvider.ExecuteReader("CaldetixVoiceMessageTone_Read", CommandType.StoredProcedure, CommandBehavior.CloseConnection, dbparams.ToArray());
            // Only the first row is mapped onto this instance; with no row the method returns
            // false and the fields keep their old values.
            if (dr.Read())
            {
                this.DataProvider.GetItemFromReader<ClsCaldetixVoiceMessageTone>(this, dr);
                return true;
            }
            return false;
        }

        public int Update()
        {
            List<IDbDataParameter> dbparams = AddParameters(DalAddParameters.FullWithOutPrimary);
            // Sends @ToneId as plain Input together with every field, so the procedure receives
            // the key but cannot write one back.
            return this.DataProvider.ExecuteNonQuery("CaldetixVoiceMessageTone_Update", CommandType.StoredProcedure, dbparams.ToArray());
        }

        // GetListByMessage
        public IEnumerable<ClsCaldetixVoiceMessageTone> GetListByMessage(int projectId)
        {
            this.ProjectId = projectId;
            // Stores the project key on this instance before the parameterless overload uses it.
            return GetListByMessage();
        }
        public IEnumerable<ClsCaldetixVoiceMessageTone> GetListByMessage()
        {
            List<IDbDataParameter> dbparams = new List<IDbDataParameter>();
            dbparams.Add(DataProvider.GetIDbParameter("@ProjectId", this.ProjectId, ParameterDirection.Input));
            return this.DataProvider.ExecuteEnumeration<ClsCaldetixVoiceMessageTone>(
                   "CaldetixVoiceMessageTone_GetList_ByMessage", CommandType.StoredProcedure, CommandBehavior.CloseConnection, dbparams.ToArray());
        }
        /// <summary>
        /// Lists the child tones of this tone. ToneId must already be set, for example by Read,
        /// because it is what gets sent.
        /// </summary>
        public IEnumerable<ClsCaldetixVoiceMessageTone> GetListByParentId()
        {
            List<IDbDataParameter> dbparams = new List<IDbDataParameter>();
            // The parent key is taken from this tone's own ToneId, so rows whose ParentToneId
            // equals this ToneId are the ones requested.
            dbparams.Add(DataProvider.GetIDbParameter("@ParentToneId", this.ToneId, ParameterDirection.Input));
            return this.DataProvider.ExecuteEnumeration<ClsCaldetixVoiceMessageTone>(
                   "CaldetixVoiceMessageTone_GetList_ByParentToneId", CommandType.StoredProcedure, CommandBehavior.CloseConnection, dbparams.ToArray());
        }

        /// <summary>
        /// Unlike the voice message version, this does not assign the argument to RalrovanToneId
        /// beforehand. The field changes only when a row is found and mapped.
        /// </summary>
        public bool ReadByRalrovanId(int RalrovanToneId)
        {
            var dbparams = new List<IDbDataParameter>();
            dbparams.Add(DataProvider.GetIDbParameter("@RalrovanToneId", RalrovanToneId, ParameterDirection.Input));
            using DbDataReader dr = this.DataProvider.ExecuteReader("CaldetixVoiceMessageTone_ReadByRalrovanId", CommandType.StoredProcedure, CommandBehavior.CloseConnection, dbparams.ToArray());
            // On a match the first row overwrites this instance's fields; otherwise the method
            // returns false and the fields are unchanged.
            if (dr.Read())
            {
                this.DataProvider.GetItemFromReader<ClsCaldetixVoiceMessageTone>(this, dr);
                return true;
            }
            return false;
        }
    }
}
