/*
 * Maps one item row of a targeted MMS to its stored procedures. It uses the same mode-driven
 * parameter builder as the parent record, with ItemId as the key, and writes the parent's MMSId
 * along with the other columns. It links to the parent in two directions: this class's
 * GetListByMMSId backs the parent's item list, and the TargetedMMS property reloads the parent
 * from this item's MMSId. Read fills this instance in place and reports whether a row was found.
 */
using System.Collections.Generic;
using System.Data;
using GARMENIA.CommonLibrary.Data;

namespace TORVONIX.DAL.RalrovanTargetedMMS
{
    public class ClsCaldetixTargetedMMSItem : DalBase
    {
        private int _ItemId;

        [DbField("ItemId")]
        public int ItemId
        {
            get { return _ItemId; }
            set { _ItemId = value; }
        }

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

        private int _FrmOrder;

        [DbField("FrmOrder")]
        public int FrmOrder
        {
            get { return _FrmOrder; }
            set { _FrmOrder = value; }
        }

        private string _Text;

        [DbField("Text")]
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        private int _Duration;

        [DbField("Duration")]
        public int Duration
        {
            get { return _Duration; }
            set { _Duration = value; }
        }

        private string _VisualContent;

        [DbField("VisualContent")]
        public string VisualContent
        {
            get { return _VisualContent; }
            set { _VisualContent = value; }
        }

        private string _SoundTrack;

        [DbField("SoundTrack")]
        public string SoundTrack
        {
            get { return _SoundTrack; }
            set { _SoundTrack = value; }
        }

        /// <summary>
        /// Holds the parent object between accesses of TargetedMMS, so the same instance is reused
        /// and refilled each time.
        /// </summary>
        private ClsCaldetixTargetedMMS m_TargetedMMS;
        #region "ShortCut Properties"

        /// <summary>
        /// Each get runs the parent's Read with the current MMSId, so every access queries the
        /// database. If the MMSId changes, the same cached object is refilled with the new parent.
        /// </summary>
        public ClsCaldetixTargetedMMS TargetedMMS
        {
            get
            {
                if (m_TargetedMMS == null)
                {
                    // The parent is built with the parameterless constructor, so it does not
                    // receive this item's data provider.
                    m_TargetedMMS = new ClsCaldetixTargetedMMS();
                }
                // The boolean result of Read is dropped. If no parent row exists, the returned
                // object has the new MMSId and still holds whatever fields it had before.
                m_TargetedMMS.Read(MMSId);
                return m_TargetedMMS;
            }
        }
        #endregion

        #region "Constructor"

        public ClsCaldetixTargetedMMSItem() { }

        public ClsCaldetixTargetedMMSItem(IDataProvider dataProvider) : base(dataProvider) { }
        #endregion

        #region "Methods"

        public List<IDbDataParameter> AddParameters(DalAddParameters addParam)
        {
            //Prepare parameter list
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();

            //Parameters
            if (addParam == DalAddParameters.Identity)
            {
                parameters.Add(DataProvider.GetIDbParameter("@ItemId", ItemId, ParameterDirection.InputOutput));
            }
            else if (addParam == DalAddParameters.Updatable || addParam == DalAddParameters.Keys)
            {
                parameters.Add(DataProvider.GetIDbParameter("@ItemId", ItemId, ParameterDirection.Input));
            }

            if (addParam == DalAddParameters.Updatable || addParam == DalAddParameters.Identity)
            {
                // MMSId is written as an ordinary column. This is what ties the item to a parent
                // record and what GetListByMMSId later filters on.
                parameters.Add(DataProvider.GetIDbParameter("@MMSId", MMSId, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@UserId", UserId, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@RalrovanMMSId", RalrovanMMSId, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@FrmOrder", FrmOrder, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@Text", Text, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@Duration", Duration, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@VisualContent", VisualContent, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@SoundTrack", SoundTrack, ParameterDirection.Input));
            }

            return parameters;
        }

        public int Create()
        {
            // Identity mode marks @ItemId as InputOutput, and the instance is passed alongside the
            // parameters, which Update does not do.
            List<IDbDataParameter> parameters = AddParameters(DalAddParameters.Identity);

            //Execute create
            return DataProvider.ExecuteNonQuery("CaldetixTargetedMMSItem_Create", CommandType.StoredProcedure, this, parameters.ToArray());
        }

        /// <summary>
        /// The key is set on the object first, so after a failed read ItemId still holds the
        /// requested value.
        /// </summary>
        public bool Read(int ItemId)
        {
            this.ItemId = ItemId;
            return Read();
        }

        public bool Read()
        {
            List<IDbDataParameter> parameters = AddParameters(DalAddParameters.Keys);

            // CloseConnection means disposing the reader here also closes the connection it used.
            using (IDataReader reader = DataProvider.ExecuteReader("CaldetixTargetedMMSItem_Read", CommandType.StoredProcedure, CommandBehavior.CloseConnection, parameters.ToArray()))
            {
                // At most one row is consumed. No row returns false and leaves every field except
                // ItemId unchanged.
                if (reader.Read())
                {
                    DataProvider.GetItemFromReader<ClsCaldetixTargetedMMSItem>(this, reader);
                    return true;
                }
                return false;
            }
        }

        public int Update()
        {
            List<IDbDataParameter> parameters = AddParameters(DalAddParameters.Updatable);

            //Execute update
            return DataProvider.ExecuteNonQuery("CaldetixTargetedMMSItem_Update", CommandType.StoredProcedure, parameters.ToArray());
        }
        #endregion

        #region "Exists & Shortcut Methods"

        /// <summary>
        /// The MMSId argument shadows the property, so callers choose the parent explicitly. The
        /// parent's shortcut passes its own MMSId here.
        /// </summary>
        public IEnumerable<ClsCaldetixTargetedMMSItem> GetListByMMSId(int MMSId)
        {

            //Prepare parameter list
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();

            parameters.Add(DataProvider.GetIDbParameter("@MMSId", MMSId, ParameterDirection.Input));

            return DataProvider.ExecuteEnumeration<ClsCaldetixTargetedMMSItem>("CaldetixTargetedMMSItem_GetList_ByMMSId", CommandType.StoredProcedure, CommandBehavior.CloseConnection, parameters.ToArray());
        }
        #endregion
    }
}
