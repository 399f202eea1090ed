/*
 * Maps one page of a mobile info record to its row through the CaldetixMobileInfoPage_* stored
 * procedures, with lazily loaded links up to the parent info and down to the page's items. Each
 * operation takes its inputs from the instance's properties via AddParameters, so PageId or the
 * data fields must be set first; the int overloads of Read and DeleteAllItems set PageId
 * themselves. Delete and DeleteAllItems reuse the read-style parameter set and send only @PageId,
 * each to its own procedure. GetListByInfoId returns separate instances and does not change this
 * one.
 */
using System.Collections.Generic;
using System.Data;

using GARMENIA.CommonLibrary.Data;

namespace GARMENIA.DAL.RalrovanMobileInfo
{
    public class ClsCaldetixMobileInfoPage : DalBase
    {
        #region PageContentType enum
        /// <summary>
        /// Content kinds numbered from 1. The ContentType property is a plain int, and nothing here
        /// converts between the two.
        /// </summary>
        public enum PageContentType
        {
            Text = 1,
            Image = 2,
            Interactive = 3,
            /// <summary>
            /// Mobilinfo Module - Video
            /// </summary>
            Video = 4,
            /// <summary>
            /// Mobilinfo Module - Text/HTML
            /// </summary>
            Text_HTML = 5
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public ClsCaldetixMobileInfoPage()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dataProvider">Data Provider</param>
        public ClsCaldetixMobileInfoPage(IDataProvider dataProvider)
            : base(dataProvider)
        {
        }
        #endregion

        #region	========== Properties ==========
        [DbField("PageId")]
        public int PageId { get; set; }

        [DbField("InfoId")]
        public int InfoId { get; set; }

        /// <summary>
        /// Stored as int, so any value coming from the database is accepted, not only
        /// PageContentType members.
        /// </summary>
        [DbField("ContentType")]
        public int ContentType { get; set; }

        [DbField("Header")]
        public string Header { get; set; }

        [DbField("Content")]
        public string Content { get; set; }

        [DbField("ContentPath")]
        public string ContentPath { get; set; }

        /// <summary>
        /// Nullable, so a page without an order holds null here instead of zero.
        /// </summary>
        [DbField("ContentOrder")]
        public int? ContentOrder { get; set; }

        /// <summary>
        /// Cache for MobileInfo, filled on first access.
        /// </summary>
        ClsCaldetixMobileInfo mobileInfo;
        public ClsCaldetixMobileInfo MobileInfo
        {
            get
            {
                // Builds the parent with the parameterless constructor and reads it by InfoId. The
                // result of Read is not checked, so when no row exists the cached object still
                // carries the InfoId.
                if (mobileInfo == null)
                {
                    mobileInfo = new ClsCaldetixMobileInfo();
                    mobileInfo.Read(InfoId);
                }
                return mobileInfo;
            }
        }

        /// <summary>
        /// Cache behind PageItemList; it may be filled either by the getter or by the setter.
        /// </summary>
        private IEnumerable<ClsCaldetixMobileInfoPageItem> itemList;
        public IEnumerable<ClsCaldetixMobileInfoPageItem> PageItemList
        {
            get
            {
                // Queries by the current PageId only while the cache is null.
                if (itemList == null)
                {
                    ClsCaldetixMobileInfoPageItem item = new ClsCaldetixMobileInfoPageItem(DataProvider);
                    itemList = item.GetListByPageId(PageId);
                }
                return itemList;
            }
            set
            {
                // A caller-supplied non-null list stops the getter from querying. Assigning null
                // makes the next get load from PageId again.
                itemList = value;
            }
        }
        #endregion

        #region	========== Methods ==========
        /// <summary>
        /// Add Parameters
        /// </summary>
        /// <param name="addParam">add parameter type</param>
        public List<IDbDataParameter> AddParameters(DalAddParameters addParam)
        {
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();

            // Create sends @PageId as InputOutput so the procedure can return the new id; read,
            // update and delete send it as input only.
            if (addParam == DalAddParameters.AllForIntoPrimaryKeys)
            {
                parameters.Add(DataProvider.GetIDbParameter("@PageId", PageId,
                    ParameterDirection.InputOutput));
            }
            else if (addParam == DalAddParameters.OnlyPrimaryKeysForRead ||
                     addParam == DalAddParameters.AllForUpdate)
            {
                parameters.Add(DataProvider.GetIDbParameter("@PageId", PageId,
                    ParameterDirection.Input));
            }

            // For update the list holds 7 parameters (@PageId plus six fields). For read and
            // delete it holds only @PageId.
            if (addParam == DalAddParameters.AllForUpdate ||
                addParam == DalAddParameters.AllForIntoPrimaryKeys)
            {
                parameters.Add(DataProvider.GetIDbParameter("@InfoId", InfoId, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@ContentType", ContentType, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@Header", Header, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@Content", Content, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@ContentPath", ContentPath, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@ContentOrder", ContentOrder, ParameterDirection.Input));
            }

            return parameters;
        }

        /// <summary>
        /// Create
        /// </summary>
        /// <returns>affected row count</returns>
        public int Create()
        {
            List<IDbDataParameter> parameters =
                AddParameters(DalAddParameters.AllForIntoPrimaryKeys);

            // The instance is passed to ExecuteNonQuery along with the parameters, which Update
            // and Delete do not do.
            return DataProvider.ExecuteNonQuery("CaldetixMobileInfoPage_Create",
                CommandType.StoredProcedure, this, parameters.ToArray());
        }

        /// <summary>
        /// Read
        /// </summary>
        /// <param name="pageId">pageId</param>
        /// <returns>read row success status</returns>
        public bool Read(int pageId)
        {
            // Sets the key first, because the parameterless Read takes its parameter from PageId.
            PageId = pageId;

            return Read();
        }

        /// <summary>
        /// Read
        /// </summary>
        /// <returns>read row success status</returns>
        public bool Read()
        {
            List<IDbDataParameter> parameters =
                AddParameters(DalAddParameters.OnlyPrimaryKeysForRead);

            using IDataReader reader = DataProvider.ExecuteReader("CaldetixMobileInfoPage_Read",
                CommandType.StoredProcedure, CommandBehavior.CloseConnection, parameters.ToArray());

            // Only the first row counts. When there is no row the method returns false and the
            // properties stay unchanged.
            if (reader.Read())
            {
                // Passes this instance as the target for the row's values instead of creating a
                // new object.
                DataProvider.GetItemFromReader<ClsCaldetixMobileInfoPage>(this, reader);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Update
        /// </summary>
        /// <returns>affected row count</returns>
        public int Update()
        {
            List<IDbDataParameter> parameters =
                AddParameters(DalAddParameters.AllForUpdate);

            // PageId must already name an existing page, since it is sent as plain input.
            return DataProvider.ExecuteNonQuery("CaldetixMobileInfoPage_Update",
                CommandType.StoredProcedure, parameters.ToArray());
        }

        /// <summary>
        /// Delete
        /// </summary>
        /// <returns>affected row count</returns>
        public int Delete()
        {
            List<IDbDataParameter> parameters =
                AddParameters(DalAddParameters.OnlyPrimaryKeysForRead);

            // Reuses the read parameter set because only the key is needed.
            return DataProvider.ExecuteNonQuery("CaldetixMobileInfoPage_Delete",
                CommandType.StoredProcedure, parameters.ToArray());
        }

        /// <summary>
        /// List
        /// </summary>
        /// <param name="infoId">infoId</param>
        /// <returns>page list</returns>
        public IEnumerable<ClsCaldetixMobileInfoPage> GetListByInfoId(int infoId)
        {
            // Filters by the argument, not by this instance's InfoId.
            List<IDbDataParameter> parameters = new List<IDbDataParameter>
            {
                DataProvider.GetIDbParameter("@InfoId", infoId, ParameterDirection.Input)
            };

            return DataProvider.ExecuteEnumeration<ClsCaldetixMobileInfoPage>("CaldetixMobileInfoPage_GetList_ByInfoId",
                CommandType.StoredProcedure, CommandBehavior.CloseConnection, parameters.ToArray());
        }

        public int DeleteAllItems(int PageId)
        {
            // Overwrites this instance's PageId before delegating.
            this.PageId = PageId;
            return DeleteAllItems();
        }

        public int DeleteAllItems()
        {
            List<IDbDataParameter> parameters =
                AddParameters(DalAddParameters.OnlyPrimaryKeysForRead);

            // Sends the same single @PageId parameter that Delete uses, but calls a different
            // procedure.
            return DataProvider.ExecuteNonQuery("CaldetixMobileInfoPage_Delete_AllItems",
                CommandType.StoredProcedure, parameters.ToArray());
        }
        #endregion
    }
}
