/*
 * Maps one post row, which ties an info (InfoId) to a message, recipient, user and MSISDN with
 * send and completion dates, to the database through the CaldetixMobileInfoPost_* stored
 * procedures. There are two parameter builders: AddParameters serves Create, Read and
 * CreateForGroup, while Update uses UpdateParameters, which leaves out SendDate. CreateForGroup
 * and UpdatePostDate add or rename parameters on top of these sets, and UpdatePostDate identifies
 * its target by InfoId and MSISDN rather than by PostId. The parent info is loaded lazily from
 * InfoId on first access.
 */
using System;
using System.Collections.Generic;
using System.Data;

using GARMENIA.CommonLibrary.Data;

namespace GARMENIA.DAL.RalrovanMobileInfo
{
	public class ClsCaldetixMobileInfoPost : DalBase
	{
		[DbField("PostId")]
		public int PostId { get; set; }

		[DbField("MessageId")]
		public int MessageId { get; set; }

		[DbField("RecipientId")]
		public int RecipientId { get; set; }

		[DbField("InfoId")]
		public int InfoId { get; set; }

		[DbField("UserId")]
		public int UserId { get; set; }

		/// <summary>
		/// The property is named Msisdn, but both the column and the parameter are MSISDN.
		/// </summary>
		[DbField("MSISDN")]
		public string Msisdn { get; set; }

		[DbField("SendDate")]
		public DateTime SendDate { get; set; }

		[DbField("CompleteDate")]
		public DateTime? CompleteDate { get; set; }

		/// <summary>
		/// Cache for MobileInfo, filled on first access.
		/// </summary>
		ClsCaldetixMobileInfo mobileInfo;
		public ClsCaldetixMobileInfo MobileInfo
		{
			get
			{
				// Built with the parameterless constructor and read by InfoId without checking the
				// result, so a missing info still leaves a cached object that holds the InfoId.
				if (mobileInfo == null)
				{
					mobileInfo = new ClsCaldetixMobileInfo();
					mobileInfo.Read(InfoId);
				}
				return mobileInfo;
			}
		}

		#region	========== Constructors ==========
		/// <summary>
		/// Constructor
		/// </summary>
		public ClsCaldetixMobileInfoPost()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dataProvider">Data Provider</param>
		public ClsCaldetixMobileInfoPost(IDataProvider dataProvider)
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

			// Create sends @PostId as InputOutput; read and update send it as input only.
			if (addParam == DalAddParameters.AllForIntoPrimaryKeys)
			{
				parameters.Add(DataProvider.GetIDbParameter("@PostId", PostId,
					ParameterDirection.InputOutput));
			}
			else if (addParam == DalAddParameters.OnlyPrimaryKeysForRead ||
					 addParam == DalAddParameters.AllForUpdate)
			{
				parameters.Add(DataProvider.GetIDbParameter("@PostId", PostId,
					ParameterDirection.Input));
			}

			// The full set holds 8 parameters (@PostId plus seven fields), and it includes
			// @SendDate.
			if (addParam == DalAddParameters.AllForUpdate ||
				addParam == DalAddParameters.AllForIntoPrimaryKeys)
			{
				parameters.Add(DataProvider.GetIDbParameter("@MessageId", MessageId, ParameterDirection.Input));
				parameters.Add(DataProvider.GetIDbParameter("@RecipientId", RecipientId, ParameterDirection.Input));
				parameters.Add(DataProvider.GetIDbParameter("@InfoId", InfoId, ParameterDirection.Input));
				parameters.Add(DataProvider.GetIDbParameter("@UserId", UserId, ParameterDirection.Input));
				parameters.Add(DataProvider.GetIDbParameter("@MSISDN", Msisdn, ParameterDirection.Input));
				parameters.Add(DataProvider.GetIDbParameter("@SendDate", SendDate, ParameterDirection.Input));
				parameters.Add(DataProvider.GetIDbParameter("@CompleteDate", CompleteDate, ParameterDirection.Input));
			}

			return parameters;
		}

		public List<IDbDataParameter> UpdateParameters(DalAddParameters addParam)
		{
			List<IDbDataParameter> parameters = new List<IDbDataParameter>();

			// Follows the same key direction rules as AddParameters.
			if (addParam == DalAddParameters.AllForIntoPrimaryKeys)
			{
				parameters.Add(DataProvider.GetIDbParameter("@PostId", PostId,
					ParameterDirection.InputOutput));
			}
			else if (addParam == DalAddParameters.OnlyPrimaryKeysForRead ||
				addParam == DalAddParameters.AllForUpdate)
			{
				parameters.Add(DataProvider.GetIDbParameter("@PostId", PostId,
					ParameterDirection.Input));
			}

			if (addParam == DalAddParameters.AllForUpdate ||
				addParam == DalAddParameters.AllForIntoPrimaryKeys)
			{
				parameters.Add(DataProvider.GetIDbParameter("@MessageId", MessageId, ParameterDirection.Input));
				parameters.Add(DataProvider.GetIDbParameter("@RecipientId", RecipientId, ParameterDirection.Input));
				parameters.Add(DataProvider.GetIDbParameter("@InfoId", InfoId, ParameterDirection.Input));
				parameters.Add(DataProvider.GetIDbParameter("@UserId", UserId, ParameterDirection.Input));
				parameters.Add(DataProvider.GetIDbParameter("@MSISDN", Msisdn, ParameterDirection.Input));
				parameters.Add(DataProvider.GetIDbParameter("@CompleteDate", CompleteDate, ParameterDirection.Input));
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

			// The instance is passed along with the parameters.
			return DataProvider.ExecuteNonQuery("CaldetixMobileInfoPost_Create",
				CommandType.StoredProcedure, this, parameters.ToArray());
		}

		/// <summary>
		/// Read
		/// </summary>
		/// <param name="postId">postId</param>
		/// <returns>read row success status</returns>
		public bool Read(int postId)
		{
			// Sets the key first, because the parameterless Read takes its parameter from PostId.
			PostId = postId;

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

			using IDataReader reader = DataProvider.ExecuteReader("CaldetixMobileInfoPost_Read",
				CommandType.StoredProcedure, CommandBehavior.CloseConnection, parameters.ToArray());

			// Maps only the first row. With no row the method returns false and the properties
			// stay unchanged.
			if (reader.Read())
			{
				DataProvider.GetItemFromReader<ClsCaldetixMobileInfoPost>(this, reader);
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
			// Uses UpdateParameters, so changes to SendDate on this instance are not sent.
			List<IDbDataParameter> parameters =
				UpdateParameters(DalAddParameters.AllForUpdate);

			return DataProvider.ExecuteNonQuery("CaldetixMobileInfoPost_Update",
				CommandType.StoredProcedure, parameters.ToArray());
		}

		public IEnumerable<ClsCaldetixMobileInfoPost> GetListByInfoId(int infoId)
		{
			// Filters by the argument, not by this instance's InfoId.
			List<IDbDataParameter> parameters = new List<IDbDataParameter>
			{
				DataProvider.GetIDbParameter("@InfoId", infoId, ParameterDirection.Input)
			};

			return DataProvider.ExecuteEnumeration<ClsCaldetixMobileInfoPost>("CaldetixMobileInfoPost_GetList_ByInfoId",
				CommandType.StoredProcedure, CommandBehavior.CloseConnection, parameters.ToArray());
		}

		public int CreateForGroup(int GroupId)
		{
			// Starts from the AllForUpdate set, so @PostId is sent as plain input rather than
			// InputOutput as in Create. It then appends @GroupId for 9 parameters in all and
			// passes the instance along, as Create does.
			List<IDbDataParameter> parameters = AddParameters(DalAddParameters.AllForUpdate);
			parameters.Add(DataProvider.GetIDbParameter("@GroupId", GroupId, ParameterDirection.Input));

			return DataProvider.ExecuteNonQuery("CaldetixMobileInfoPost_CreateForGroup",
				CommandType.StoredProcedure, this, parameters.ToArray());
		}

		public int UpdatePostDate()
		{
			List<IDbDataParameter> parameters = new List<IDbDataParameter>();
			// The only identifying values sent are InfoId and MSISDN; there is no @PostId, so both
			// must be set.
			parameters.Add(DataProvider.GetIDbParameter("@InfoId", InfoId, ParameterDirection.Input));
			parameters.Add(DataProvider.GetIDbParameter("@MSISDN", Msisdn, ParameterDirection.Input));
			// CompleteDate is sent under the parameter name @PostDate, and null is allowed because
			// the property is nullable.
			parameters.Add(DataProvider.GetIDbParameter("@PostDate", CompleteDate, ParameterDirection.Input));

			return DataProvider.ExecuteNonQuery("CaldetixMobileInfoPost_Update_CompleteDate",
				CommandType.StoredProcedure, parameters.ToArray());
		}
		#endregion
	}
}
