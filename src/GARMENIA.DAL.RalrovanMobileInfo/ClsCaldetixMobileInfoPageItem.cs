/*
 * Holds one item of a page, with lazily loaded links to its page and to its post items, and reads,
 * writes and lists rows through the CaldetixMobileInfoPageItem_* stored procedures. AddParameters
 * turns the current properties into the parameter set, so PageItemId or the data fields must be
 * set before Create, Read, Update, Delete or ReadResultCount. CheckedCount and UncheckedCount are
 * never sent to the database; they change only when a returned row is mapped onto the instance,
 * for example by ReadResultCount. Read and ReadResultCount both write into this instance, so
 * calling one after the other leaves whatever values the later row mapped.
 */
using System.Collections.Generic;
using System.Data;

using GARMENIA.CommonLibrary.Data;

namespace GARMENIA.DAL.RalrovanMobileInfo
{
    public class ClsCaldetixMobileInfoPageItem : DalBase
    {
        #region ContentItemType enum
        /// <summary>
        /// Item kinds numbered from 1. ItemType is a plain int, and nothing here converts between
        /// the two.
        /// </summary>
        public enum ContentItemType
        {
            /// <summary>
            /// Radio Button
            /// </summary>
            Radio = 1,
            /// <summary>
            /// Check Button
            /// </summary>
            Check = 2,
            /// <summary>
            /// No Seçim - View
            /// </summary>
            None = 3
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public ClsCaldetixMobileInfoPageItem()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dataProvider">Data Provider</param>
        public ClsCaldetixMobileInfoPageItem(IDataProvider dataProvider)
            : base(dataProvider)
        {
        }
        #endregion

        #region	========== Properties ==========
        [DbField("PageItemId")]
        public int PageItemId { get; set; }

        [DbField("PageId")]
        public int PageId { get; set; }

        [DbField("ItemType")]
        public int ItemType { get; set; }

        [DbField("ItemContent")]
        public string ItemContent { get; set; }

        [DbField("Properties")]
        public string Properties { get; set; }

        /// <summary>
        /// Nullable, so each of these flags can be true, false or unset.
        /// </summary>
        [DbField("HasEdit")]
        public bool? HasEdit { get; set; }

        [DbField("IsChecked")]
        public bool? IsChecked { get; set; }

        [DbField("ItemOrder")]
        public int? ItemOrder { get; set; }

        /// <summary>
        /// Cache for MobileInfoPage, filled on first access.
        /// </summary>
        ClsCaldetixMobileInfoPage page;
        public ClsCaldetixMobileInfoPage MobileInfoPage
        {
            get
            {
                // Builds the page with this instance's DataProvider and reads it by PageId. The
                // result of Read is not checked, so a missing page still yields a cached object
                // that holds the PageId.
                if (page == null)
                {
                    page = new ClsCaldetixMobileInfoPage(DataProvider);
                    page.Read(PageId);
                }
                return page;
            }
        }

        /// <summary>
        /// Public cache for PostItemList. Assigning it replaces the getter's result, and null
        /// triggers a fresh query on the next get.
        /// </summary>
        public IEnumerable<ClsCaldetixMobileInfoPostItem> postItemList;
        public IEnumerable<ClsCaldetixMobileInfoPostItem> PostItemList
        {
            get
            {
                if (postItemList == null)
                {
                    ClsCaldetixMobileInfoPostItem postItem = new ClsCaldetixMobileInfoPostItem(DataProvider);
                    // Loads once, using the PageItemId current at that moment.
                    postItemList = postItem.GetListByPageItemId(PageItemId);
                }
                return postItemList;
            }
        }

        /// <summary>
        /// Backing field for CheckedCount. AddParameters never sends it, so only a mapped result
        /// row sets it; on a new instance it stays 0 until then.
        /// </summary>
        int m_CheckedCount;
        [DbField("CheckedCount", true)]
        public int CheckedCount
        {
            get { return m_CheckedCount; }
            set { m_CheckedCount = value; }
        }

        /// <summary>
        /// Backing field for UncheckedCount. Like CheckedCount, it is read from rows but never
        /// written back.
        /// </summary>
        int m_UncheckedCount;
        [DbField("UncheckedCount", true)]
        public int UncheckedCount
        {
            get { return m_UncheckedCount; }
            set { m_UncheckedCount = value; }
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

            // Create sends @PageItemId as InputOutput for the new id; read, update and delete send
            // it as input only.
            if (addParam == DalAddParameters.AllForIntoPrimaryKeys)
            {
                parameters.Add(DataProvider.GetIDbParameter("@PageItemId", PageItemId,
                    ParameterDirection.InputOutput));
            }
            else if (addParam == DalAddParameters.OnlyPrimaryKeysForRead ||
                     addParam == DalAddParameters.AllForUpdate)
            {
                parameters.Add(DataProvider.GetIDbParameter("@PageItemId", PageItemId,
                    ParameterDirection.Input));
            }

            // The update set holds 8 parameters (@PageItemId plus seven fields). The two count
            // properties are not included.
            if (addParam == DalAddParameters.AllForUpdate ||
                addParam == DalAddParameters.AllForIntoPrimaryKeys)
            {
                parameters.Add(DataProvider.GetIDbParameter("@PageId", PageId, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@ItemType", ItemType, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@ItemContent", ItemContent, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@Properties", Properties, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@HasEdit", HasEdit, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@IsChecked", IsChecked, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@ItemOrder", ItemOrder, ParameterDirection.Input));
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

            // The instance is passed along with the parameters, as in the other classes' Create
            // methods.
            return DataProvider.ExecuteNonQuery("CaldetixMobileInfoPageItem_Create",
                CommandType.StoredProcedure, this, parameters.ToArray());
        }

        /// <summary>
        /// Read
        /// </summary>
        /// <param name="pageItemId">pageItemId</param>
        /// <returns>read row success status</returns>
        public bool Read(int pageItemId)
        {
            // Sets the key before delegating, because the parameterless Read reads PageItemId.
            PageItemId = pageItemId;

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

            using IDataReader reader = DataProvider.ExecuteReader("CaldetixMobileInfoPageItem_Read",
                CommandType.StoredProcedure, CommandBehavior.CloseConnection, parameters.ToArray());

            // Maps only the first row. With no row the method returns false and the properties
            // stay unchanged.
            if (reader.Read())
            {
                DataProvider.GetItemFromReader<ClsCaldetixMobileInfoPageItem>(this, reader);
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

            return DataProvider.ExecuteNonQuery("CaldetixMobileInfoPageItem_Update",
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

            // Key-only parameters, the same set Read uses.
            return DataProvider.ExecuteNonQuery("CaldetixMobileInfoPageItem_Delete",
                CommandType.StoredProcedure, parameters.ToArray());
        }

        /// <summary>
        /// List
        /// </summary>
        /// <param name="pageId">pageId</param>
        /// <returns>page item list</returns>
        public IEnumerable<ClsCaldetixMobileInfoPageItem> GetListByPageId(int pageId)
        {
            // Filters by the argument, not by this instance's PageId.
            List<IDbDataParameter> parameters = new List<IDbDataParameter>
            {
                DataProvider.GetIDbParameter("@PageId", pageId, ParameterDirection.Input)
            };

            return DataProvider.ExecuteEnumeration<ClsCaldetixMobileInfoPageItem>("CaldetixMobileInfoPageItem_GetList_ByPageId",
                CommandType.StoredProcedure, CommandBehavior.CloseConnection, parameters.ToArray());
        }

        public bool ReadResultCount(int pageItemId)
        {
            // Overwrites this instance's PageItemId before delegating.
            PageItemId = pageItemId;
            return ReadResultCount();
        }

        public bool ReadResultCount()
        {
            // Uses the same key-only parameters as Read but a different procedure. The row is
            // mapped with the same type, so any CheckedCount or UncheckedCount columns in it can
            // fill those properties.
            List<IDbDataParameter> parameters =
                AddParameters(DalAddParameters.OnlyPrimaryKeysForRead);

            using IDataReader reader = DataProvider.ExecuteReader("CaldetixMobileInfoPageItem_Read_ResultCount",
                CommandType.StoredProcedure, CommandBehavior.CloseConnection, parameters.ToArray());

            // When no row comes back the method returns false and the counts keep their previous
            // values, which are zero on a fresh instance.
            if (reader.Read())
            {
                DataProvider.GetItemFromReader<ClsCaldetixMobileInfoPageItem>(this, reader);
                return true;
            }

            return false;
        }
        #endregion
    }
}
