/*
 * Maps one row of the CaldetixMobileInfoPostItem table, an answer posted against a page item, to
 * properties marked with DbField. It moves that row to and from the database through stored
 * procedures on the inherited DataProvider. AddParameters is the shared step: Create, Read, Update
 * and Upsert each ask it for the parameter set of their operation and pass that set to a procedure
 * call. Read copies the first returned row back into this same instance. The three lazy properties
 * then use the loaded InfoId, PageId and PageItemId to fetch the related info, page and page item
 * on first access.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GARMENIA.CommonLibrary.Data;
using System.Data;
using System.Data.Common;

namespace GARMENIA.DAL.RalrovanMobileInfo
{    
    /// <summary>
    /// RALROVAN veri tabanı CaldetixMobileInfoPostItem tablosu pozdaki cevapların sql den okunup kayıt edilmesi sınıfı
    /// </summary>
    public class ClsCaldetixMobileInfoPostItem : DalBase
    {
        /// <summary>
        /// Caches for the lazy properties below. Each stays null until its property is first read
        /// and is never reset by this class afterwards.
        /// </summary>
        private DAL.RalrovanMobileInfo.ClsCaldetixMobileInfo mobileInfo;
        private DAL.RalrovanMobileInfo.ClsCaldetixMobileInfoPage page;
        private DAL.RalrovanMobileInfo.ClsCaldetixMobileInfoPageItem pageItem;

        /// <summary>
        /// Members start at 1, so default(ItemResultValue), which is 0, matches none of them.
        /// </summary>
        public enum ItemResultValue
        {
            Checked = 1,
            Unchecked = 2,
            Default = 3,
        }

        [DbField("PostItemId")]
        public int PostItemId { get; set; }

        [DbField("PostId")]
        public int PostId { get; set; }

        [DbField("UserId")]
        public int UserId { get; set; }

        [DbField("InfoId")]
        public int InfoId { get; set; }

        [DbField("PageId")]
        public int PageId { get; set; }

        [DbField("PageItemId")]
        public int PageItemId { get; set; }

        [DbField("MSISDN")]
        public string Msisdn { get; set; }

        [DbField("PostText")]
        public string PostText { get; set; }

        [DbField("PostValue")]
        public int? PostValue { get; set; }

        [DbField("PostDate")]
        public DateTime PostDate { get; set; }

        /// <summary>
        /// Reads the related info record using the InfoId current at first access. If InfoId
        /// changes later, the cached object from that first read is still returned. The object is
        /// cached and returned whether or not its Read found a row.
        /// </summary>
        public DAL.RalrovanMobileInfo.ClsCaldetixMobileInfo RalrovanMobileInfo
        {
            get
            {
                if(mobileInfo == null)
                {
                    mobileInfo = new DAL.RalrovanMobileInfo.ClsCaldetixMobileInfo();
                    mobileInfo.Read(InfoId);
                }
                return mobileInfo;
            }
        }

        /// <summary>
        /// Same lazy pattern as RalrovanMobileInfo, keyed by the PageId current at first access.
        /// </summary>
        public DAL.RalrovanMobileInfo.ClsCaldetixMobileInfoPage Page
        {
            get
            {
                if (page == null)
                {
                    page = new DAL.RalrovanMobileInfo.ClsCaldetixMobileInfoPage();
                    page.Read(PageId);
                }
                return page;
            }
        }

        /// <summary>
        /// Same lazy pattern as RalrovanMobileInfo, keyed by the PageItemId current at first
        /// access.
        /// </summary>
        public DAL.RalrovanMobileInfo.ClsCaldetixMobileInfoPageItem PageItem
        {
            get
            {
                if (pageItem == null)
                {
                    pageItem = new DAL.RalrovanMobileInfo.ClsCaldetixMobileInfoPageItem();
                    pageItem.Read(PageItemId);
                }
                return pageItem;
            }
        }

        //Contructors - Default contructors
        public ClsCaldetixMobileInfoPostItem() { }

        /// <summary>
        /// Hands the provider to DalBase, which exposes it as DataProvider for every procedure call
        /// below.
        /// </summary>
        public ClsCaldetixMobileInfoPostItem(IDataProvider dataProvider)
            : base(dataProvider)
        { }
        
        // Methods
        public List<IDbDataParameter> AddParameters(DalAddParameters addParam)
        {
            // Builds the parameters for the given operation. Create gives 10: PostItemId as
            // InputOutput plus the nine data columns. Update gives the same 10 with PostItemId as
            // Input. Read gives PostItemId alone, and any other value gives an empty list.
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();

            // Only Create marks the key InputOutput, so the procedure can pass a key value back
            // through it. Read and Update only pass the key in.
            if (addParam == DalAddParameters.Create)
                parameters.Add(DataProvider.GetIDbParameter("@" + "PostItemId", PostItemId, ParameterDirection.InputOutput));
            else if (addParam == DalAddParameters.Update || addParam == DalAddParameters.Read)
                parameters.Add(DataProvider.GetIDbParameter("@" + "PostItemId", PostItemId, ParameterDirection.Input));


            if (addParam == DalAddParameters.Update || addParam == DalAddParameters.Create)
            {
                parameters.Add(DataProvider.GetIDbParameter("@" + "PostId", PostId, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@" + "UserId", UserId, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@" + "InfoId", InfoId, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@" + "PageId", PageId, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@" + "PageItemId", PageItemId, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@" + "MSISDN", Msisdn, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@" + "PostText", PostText, ParameterDirection.Input));
                // PostValue is nullable, so an unset value reaches GetIDbParameter as null instead
                // of 0.
                parameters.Add(DataProvider.GetIDbParameter("@" + "PostValue", PostValue, ParameterDirection.Input));
                parameters.Add(DataProvider.GetIDbParameter("@" + "PostDate", PostDate, ParameterDirection.Input));
            }

            return parameters;
        }

        public int Create()
        {
            List<IDbDataParameter> parameters = AddParameters(DalAddParameters.Create);

            // Unlike Update and Upsert, passes this instance to ExecuteNonQuery together with the
            // parameters. The int result is returned unchanged.
            return DataProvider.ExecuteNonQuery("CaldetixMobileInfoPostItem_Create", CommandType.StoredProcedure, this, parameters.ToArray());
        }

        public bool Read(int postItemId)
        {
            // The key is set first because the parameterless Read builds its only parameter from
            // PostItemId.
            PostItemId = postItemId;
            return Read();
        }

        public bool Read()
        {
            // The reader is disposed when the method ends, and CommandBehavior.CloseConnection
            // closes its connection along with it.
            List<IDbDataParameter> parameters = AddParameters(DalAddParameters.Read);

            using DbDataReader dr = DataProvider.ExecuteReader("CaldetixMobileInfoPostItem_Read", CommandType.StoredProcedure, CommandBehavior.CloseConnection, parameters.ToArray());

            // Only the first row is copied into this instance. With no row the method returns
            // false and the fields keep the values they had before.
            if (dr.Read())
            {
                DataProvider.GetItemFromReader<ClsCaldetixMobileInfoPostItem>(this, dr);
                return true;
            }
            else
            {
                return false;
            }
        }

        public int Update()
        {
            List<IDbDataParameter> parameters = AddParameters(DalAddParameters.Update);

            return DataProvider.ExecuteNonQuery("CaldetixMobileInfoPostItem_Update", CommandType.StoredProcedure, parameters.ToArray());
        }

        /// <summary>
        /// Uses only this instance's DataProvider and none of its fields. Each item returned is a
        /// ClsCaldetixMobileInfoPostItem mapped from a row of the procedure's result.
        /// </summary>
        public IEnumerable<ClsCaldetixMobileInfoPostItem> GetListByPageItemId(int pageItemId)
        {
            List<IDbDataParameter> parameters = new List<IDbDataParameter>
            {
                DataProvider.GetIDbParameter("@" + "PageItemId", pageItemId, ParameterDirection.Input),
            };

            return DataProvider.ExecuteEnumeration<ClsCaldetixMobileInfoPostItem>("CaldetixMobileInfoPostItem_GetList_ByPageItemId", CommandType.StoredProcedure, CommandBehavior.CloseConnection, parameters.ToArray());
        }

        public int Upsert()
        {
            // Reuses the Create parameter set, so PostItemId goes as InputOutput. Unlike Create,
            // this instance is not passed to ExecuteNonQuery.
            List<IDbDataParameter> parameters = AddParameters(DalAddParameters.Create);

            return DataProvider.ExecuteNonQuery("CaldetixMobileInfoPostItem_Upsert", CommandType.StoredProcedure, parameters.ToArray());
        }
    }
}
