/*
 * Maps one mobile info record to its database row through the CaldetixMobileInfo_* stored
 * procedures, and exposes the record's pages and posts as lazily loaded lists. AddParameters
 * builds each operation's parameter set from the current property values, so callers set the
 * properties, or pass a key to Read, before calling Create, Read or Update. Read writes the first
 * returned row into this same instance, while the list methods return separate instances. The page
 * and post lists are built with this instance's DataProvider and the InfoId it holds when each
 * list is first read, and they are cached after that.
 */
using System;
using System.Collections.Generic;
using System.Data;

using GARMENIA.CommonLibrary.Data;

namespace GARMENIA.DAL.RalrovanMobileInfo
{
	public class ClsCaldetixMobileInfo: DalBase
	{
		[DbField("InfoId")]
		public int InfoId { get; set; }

		[DbField("UserId")]
		public int UserId { get; set; }

		[DbField("InfoTitle")]
		public string InfoTitle { get; set; }

		[DbField("MessageText")]
		public string MessageText { get; set; }

		[DbField("IsEditable")]
		public bool IsEditable { get; set; }

		[DbField("ValidStartDate")]
		public DateTime ValidStartDate { get; set; }

		[DbField("ValidEndDate")]
		public DateTime? ValidEndDate { get; set; }

		[DbField("CreateDate")]
		public DateTime CreateDate { get; set; }

		[DbField("DeleteDate")]
		public DateTime? DeleteDate { get; set; }

		[DbField("IsVideo")]
		public bool IsVideo { get; set; }

		/// <summary>
		/// Cache for PageList. It stays null until the first get; after that the stored sequence is
		/// returned even if InfoId changes later.
		/// </summary>
		IEnumerable<ClsCaldetixMobileInfoPage> pageList;
		public IEnumerable<ClsCaldetixMobileInfoPage> PageList
		{
			get
			{
				// Loads only once, using the current InfoId through a helper page object that
				// shares this DataProvider.
				if (pageList == null)
				{
					ClsCaldetixMobileInfoPage page = new ClsCaldetixMobileInfoPage(DataProvider);
					pageList = page.GetListByInfoId(InfoId);
				}
				return pageList;
			}
		}

		/// <summary>
		/// Cache for PostList. Because the field is public, assigning it replaces what the getter
		/// returns, and setting it back to null makes the next get query again.
		/// </summary>
		public IEnumerable<ClsCaldetixMobileInfoPost> postList;
		public IEnumerable<ClsCaldetixMobileInfoPost> PostList
		{
			get
			{
				if (postList == null)
				{
					ClsCaldetixMobileInfoPost post = new ClsCaldetixMobileInfoPost(DataProvider);
					postList = post.GetListByInfoId(InfoId);
				}
				return postList;
			}
		}

		#region	========== Constructors ==========
		/// <summary>
		/// Constructor
		/// </summary>
		public ClsCaldetixMobileInfo()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dataProvider">Data Provider</param>
		public ClsCaldetixMobileInfo(IDataProvider dataProvider)
			: base(dataProvider)
		{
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

			// AllForIntoPrimaryKeys sends the key as InputOutput so the create call can return the
			// new id; read and update send it as plain input. Any other enum value adds no key.
			if (addParam == DalAddParameters.AllForIntoPrimaryKeys)
			{
				parameters.Add(DataProvider.GetIDbParameter("@InfoId", InfoId,
					ParameterDirection.InputOutput));
			}
			else if (addParam == DalAddParameters.OnlyPrimaryKeysForRead ||
					 addParam == DalAddParameters.AllForUpdate)
			{
				parameters.Add(DataProvider.GetIDbParameter("@InfoId", InfoId,
					ParameterDirection.Input));
			}

			// Only create and update send the data columns. For example, AllForUpdate yields 10
			// parameters (@InfoId plus nine fields), while OnlyPrimaryKeysForRead yields just
			// @InfoId.
			if (addParam == DalAddParameters.AllForUpdate ||
				addParam == DalAddParameters.AllForIntoPrimaryKeys)
			{
				parameters.Add(DataProvider.GetIDbParameter("@UserId", UserId, ParameterDirection.Input));
				parameters.Add(DataProvider.GetIDbParameter("@InfoTitle", InfoTitle, ParameterDirection.Input));
				parameters.Add(DataProvider.GetIDbParameter("@MessageText", MessageText, ParameterDirection.Input));
				parameters.Add(DataProvider.GetIDbParameter("@IsEditable", IsEditable, ParameterDirection.Input));
				parameters.Add(DataProvider.GetIDbParameter("@ValidStartDate", ValidStartDate, ParameterDirection.Input));
				parameters.Add(DataProvider.GetIDbParameter("@ValidEndDate", ValidEndDate, ParameterDirection.Input));
				parameters.Add(DataProvider.GetIDbParameter("@CreateDate", CreateDate, ParameterDirection.Input));
				parameters.Add(DataProvider.GetIDbParameter("@DeleteDate", DeleteDate, ParameterDirection.Input));
				parameters.Add(DataProvider.GetIDbParameter("@IsVideo", IsVideo, ParameterDirection.Input));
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

			// Unlike Update, the instance itself is passed to ExecuteNonQuery along with the
			// parameters.
			return DataProvider.ExecuteNonQuery("CaldetixMobileInfo_Create",
				CommandType.StoredProcedure, this, parameters.ToArray());
		}

		/// <summary>
		/// Read
		/// </summary>
		/// <param name="infoId">infoId</param>
		/// <returns>read row success status</returns>
		public bool Read(int infoId)
		{
			// Stores the key on this instance first, because the parameterless Read builds its
			// only parameter from InfoId.
			InfoId = infoId;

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

			using IDataReader reader = DataProvider.ExecuteReader("CaldetixMobileInfo_Read",
				CommandType.StoredProcedure, CommandBehavior.CloseConnection, parameters.ToArray());

			// Only the first row is used. CommandBehavior.CloseConnection together with the using
			// declaration closes the connection when the reader is disposed. When no row comes
			// back the method returns false and leaves every property as it was, with InfoId still
			// holding the requested key.
			if (reader.Read())
			{
				// Passes this instance as the target for the row's values, so a successful Read
				// updates the caller's object in place.
				DataProvider.GetItemFromReader<ClsCaldetixMobileInfo>(this, reader);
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

			// Sends the key as input only, so InfoId must already identify an existing row.
			return DataProvider.ExecuteNonQuery("CaldetixMobileInfo_Update",
				CommandType.StoredProcedure, parameters.ToArray());
		}

		public IEnumerable<ClsCaldetixMobileInfo> GetListByUser(int UserId)
		{
			// Overwrites this instance's UserId as a side effect before the query runs.
			this.UserId = UserId;
			return GetListByUser();
		}

		public IEnumerable<ClsCaldetixMobileInfo> GetListByUser()
		{
			List<IDbDataParameter> parameters = new List<IDbDataParameter>();
			// The current UserId is the only filter; no other property is read.
			parameters.Add(DataProvider.GetIDbParameter("@UserId", UserId, ParameterDirection.Input));

			return DataProvider.ExecuteEnumeration<ClsCaldetixMobileInfo>("CaldetixMobileInfo_GetList_ByUser",
				CommandType.StoredProcedure, CommandBehavior.CloseConnection, parameters.ToArray());
		}

		public IEnumerable<ClsCaldetixMobileInfo> GetTemplateList()
		{
			// Takes no parameters, so the result does not depend on any property of this instance.
			return DataProvider.ExecuteEnumeration<ClsCaldetixMobileInfo>("CaldetixMobileInfo_GetList_Template",
				CommandType.StoredProcedure, CommandBehavior.CloseConnection);
		}
		#endregion
	}
}
