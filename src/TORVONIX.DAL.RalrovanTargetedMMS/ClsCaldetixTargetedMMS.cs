/*
 * Maps one targeted MMS record to stored procedures through the shared data provider. Property
 * values become procedure parameters, and rows read back are copied onto this instance.
 * AddParameters is the one place that builds parameter lists, and Create, Read and Update each use
 * a different mode of it, so a new column must be added there as well as being given a property.
 * Read fills this object rather than returning a new one. The item shortcut fetches the item rows
 * whose MMSId matches this record.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using GARMENIA.CommonLibrary.Data;


namespace TORVONIX.DAL.RalrovanTargetedMMS
{
    public class ClsCaldetixTargetedMMS : DalBase
    {
        private int _MMSId;

        [DbField("MMSId")]
        public int MMSId
        {
            get { return _MMSId; }
            set { _MMSId = value; }
        }

        private int _UserId;

        [DbField("UserId")]
        public int UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }

        private int _RalrovanMMSId;

        [DbField("RalrovanMMSId")]
        public int RalrovanMMSId
        {
            get { return _RalrovanMMSId; }
            set { _RalrovanMMSId = value; }
        }

        private string _MMSName;

        [DbField("MMSName")]
        public string MMSName
        {
            get { return _MMSName; }
            set { _MMSName = value; }
        }

        private int _FrameCount;

        [DbField("FrameCount")]
        public int FrameCount
        {
            get { return _FrameCount; }
            set { _FrameCount = value; }
        }

        private DateTime _CreateDate;

        [DbField("CreateDate")]
        public DateTime CreateDate
        {
            get { return _CreateDate; }
            set { _CreateDate = value; }
        }

#region "ShortCut Properties"

        /// <summary>
        /// This value is not cached. Each access builds a new item accessor on this object's data
        /// provider and runs the by-MMSId list procedure for the current MMSId, so reading the
        /// property twice issues two queries.
        /// </summary>
        public IEnumerable<ClsCaldetixTargetedMMSItem> CaldetixTargetedMMSItemTable
        {
            get
            {
                ClsCaldetixTargetedMMSItem itemClass = new ClsCaldetixTargetedMMSItem(base.DataProvider);
                return itemClass.GetListByMMSId(MMSId);
            }
        }
#endregion

#region "Constructor"

        public ClsCaldetixTargetedMMS() { }

        public ClsCaldetixTargetedMMS(IDataProvider dataProvider) : base(dataProvider) { }
#endregion

#region "Methods"

        /// <summary>
        /// Identity mode sends MMSId as InputOutput followed by every other column. Updatable sends
        /// the same set with MMSId as plain input. Keys sends only MMSId. Any other mode value
        /// skips both branches and yields an empty list. Parameters appear in the list in the order
        /// they are added here.
        /// </summary>
        public List<IDbDataParameter> AddParameters(DalAddParameters addParam)
        {
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();

            if (addParam == DalAddParameters.Identity)
            {
                parameters.Add(DataProvider.GetIDbParameter("@MMSId", MMSId, ParameterDirection.InputOutput));
            }
            else if (addParam == DalAddParameters.Updatable || addParam == DalAddParameters.Keys)
            {
                parameters.Add(DataProvider.GetIDbParameter("@MMSId", MMSId, ParameterDirection.Input));
            }

            if (addParam == DalAddParameters.Updatable || addParam == DalAddParameters.Identity)
            {
                parameters.Add(DataProvider.GetIDbParameter("@UserId", UserId, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@RalrovanMMSId", RalrovanMMSId, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@MMSName", MMSName, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@FrameCount", FrameCount, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@CreateDate", CreateDate, ParameterDirection.Input));
            }

            return parameters;
        }

        public int Create()
        {
            // Identity mode makes @MMSId an InputOutput parameter. Unlike Update, this call also
            // passes the instance itself to ExecuteNonQuery.
            List<IDbDataParameter> parameters = AddParameters(DalAddParameters.Identity);

            //Execute create
            return DataProvider.ExecuteNonQuery("CaldetixTargetedMMS_Create", CommandType.StoredProcedure, this, parameters.ToArray());
        }

        /// <summary>
        /// The key is stored before the read, so it stays set on the object even when no row is
        /// found.
        /// </summary>
        public bool Read(int MMSId)
        {
            this.MMSId = MMSId;
            return Read();
        }

        public bool Read()
        {
            List<IDbDataParameter> parameters = AddParameters(DalAddParameters.Keys);

            // With CloseConnection, disposing the reader at the end of the using block also closes
            // its connection.
            using (DbDataReader reader = DataProvider.ExecuteReader("CaldetixTargetedMMS_Read", CommandType.StoredProcedure, CommandBehavior.CloseConnection, parameters.ToArray()))
            {
                // Only the first row is used. When there is no row, the method returns false and
                // leaves every field except MMSId unchanged.
                if (reader.Read())
                {
                    // Copies the current row's columns onto this instance instead of creating a
                    // new object.
                    DataProvider.GetItemFromReader<ClsCaldetixTargetedMMS>(this, reader);
                    return true;
                }
                return false;
            }
        }

        public int Update()
        {
            // Updatable mode sends every column, so fields that were never loaded or set are
            // written with their default values.
            List<IDbDataParameter> parameters = AddParameters(DalAddParameters.Updatable);

            //Execute update
            return DataProvider.ExecuteNonQuery("CaldetixTargetedMMS_Update", CommandType.StoredProcedure, parameters.ToArray());

        }
#endregion

    #region "Exists & Shortcut Methods"

        public IEnumerable<ClsCaldetixTargetedMMS> GetListByUser()
        {
            // Uses the UserId this instance already holds, for example one loaded by Read.
            return GetListByUser(UserId);
        }

        public IEnumerable<ClsCaldetixTargetedMMS> GetListByUser(int UserId)
        {
            //Prepare parameter list
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();

            // The parameter shadows the UserId property, so this list is filtered by the argument
            // and ignores the instance's own value.
            parameters.Add(DataProvider.GetIDbParameter("@UserId", UserId, ParameterDirection.Input));

            return DataProvider.ExecuteEnumeration<ClsCaldetixTargetedMMS>("CaldetixTargetedMMS_GetList_ByUserId", CommandType.StoredProcedure, CommandBehavior.CloseConnection, parameters.ToArray());
        }
        #endregion

    }
}
