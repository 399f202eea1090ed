/*
 * Maps one user row to properties marked with DbField, each backed by a private m_ field. It runs
 * the user stored procedures through the inherited DataProvider. AddParameters builds the
 * parameter set for each operation: Create and Update send the key and all 28 data columns, while
 * Read and Delete send only UserId. Read copies the first returned row into this same instance.
 * GetList yields ClsUsers items mapped from the rows User_GetList returns.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GARMENIA.CommonLibrary.Data;
using System.Data;

namespace GARMENIA.DAL.RalrovanMobileInfo
{
	public class ClsUsers : DalBase
    {
		/// <summary>
		/// Backing fields for the properties below. Each property's getter and setter only read and
		/// write its own field, with no checks or conversion.
		/// </summary>
		private int m_UserId;
		private string m_UserName;
		private string m_Password;
		private bool m_IsClearPassword;
		private string m_PublicSystemKey;
		private string m_PublicResellerKey;
		private string m_PublicField;
		private int m_AccountType;
		private string m_UserGroup;
		private string m_Name;
		private string m_Surname;
		private string m_Company;
		private int m_ParentId;
		private int m_ResellerId;
		private int m_TimeZoneId;
		private string m_Culture;
		private string m_CountryCode;
		private int m_Gender;
		private string m_Email;
		private string m_Telephone;
		private int m_SecretQuestion;
		private string m_SecretAnswer;
		/// <summary>
		/// These dates are nullable, so a date that was never set is held as null. The other
		/// value-type fields start at 0 or false instead.
		/// </summary>
		private DateTime? m_BirthDate;
		private DateTime? m_CreateDate;
		private DateTime? m_ExpireDate;
		private DateTime? m_SuspendDate;
		private DateTime? m_LastLoginDate;
		private bool m_IsActive;
		private string m_Notice;
     
        /// <summary>
        /// The key used by Read, Update and Delete. Create sends it as InputOutput.
        /// </summary>
        [DbField("UserId")]
        public int UserId
        {
            get { return m_UserId; }
            set { m_UserId = value; }
        }
        [DbField("UserName")]
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }
        [DbField("Password")]
        public string Password
        {
            get { return m_Password; }
            set { m_Password = value; }
        }
        [DbField("IsClearPassword")]
        public bool IsClearPassword
        {
            get { return m_IsClearPassword; }
            set { m_IsClearPassword = value; }
        }
        [DbField("PublicSystemKey")]
        public string PublicSystemKey
        {
            get { return m_PublicSystemKey; }
            set { m_PublicSystemKey = value; }
        }
        [DbField("PublicResellerKey")]
        public string PublicResellerKey
        {
            get { return m_PublicResellerKey; }
            set { m_PublicResellerKey = value; }
        }
        [DbField("PublicField")]
        public string PublicField
        {
            get { return m_PublicField; }
            set { m_PublicField = value; }
        }
        [DbField("AccountType")]
        public int AccountType
        {
            get { return m_AccountType; }
            set { m_AccountType = value; }
        }
        [DbField("UserGroup")]
        public string UserGroup
        {
            get { return m_UserGroup; }
            set { m_UserGroup = value; }
        }
        [DbField("Name")]
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        [DbField("Surname")]
        public string Surname
        {
            get { return m_Surname; }
            set { m_Surname = value; }
        }
        [DbField("Company")]
        public string Company
        {
            get { return m_Company; }
            set { m_Company = value; }
        }
        [DbField("ParentId")]
        public int ParentId
        {
            get { return m_ParentId; }
            set { m_ParentId = value; }
        }
        [DbField("ResellerId")]
        public int ResellerId
        {
            get { return m_ResellerId; }
            set { m_ResellerId = value; }
        }
        [DbField("TimeZoneId")]
        public int TimeZoneId
        {
            get { return m_TimeZoneId; }
            set { m_TimeZoneId = value; }
        }
        [DbField("Culture")]
        public string Culture
        {
            get { return m_Culture; }
            set { m_Culture = value; }
        }
        [DbField("CountryCode")]
        public string CountryCode
        {
            get { return m_CountryCode; }
            set { m_CountryCode = value; }
        }
        [DbField("Gender")]
        public int Gender
        {
            get { return m_Gender; }
            set { m_Gender = value; }
        }
        [DbField("Email")]
        public string Email
        {
            get { return m_Email; }
            set { m_Email = value; }
        }
        [DbField("Telephone")]
        public string Telephone
        {
            get { return m_Telephone; }
            set { m_Telephone = value; }
        }
        [DbField("SecretQuestion")]
        public int SecretQuestion
        {
            get { return m_SecretQuestion; }
            set { m_SecretQuestion = value; }
        }
        [DbField("SecretAnswer")]
        public string SecretAnswer
        {
            get { return m_SecretAnswer; }
            set { m_SecretAnswer = value; }
        }
        [DbField("BirthDate")]
        public DateTime? BirthDate
        {
            get { return m_BirthDate; }
            set { m_BirthDate = value; }
        }
        [DbField("CreateDate")]
        public DateTime? CreateDate
        {
            get { return m_CreateDate; }
            set { m_CreateDate = value; }
        }
        [DbField("ExpireDate")]
        public DateTime? ExpireDate
        {
            get { return m_ExpireDate; }
            set { m_ExpireDate = value; }
        }
        [DbField("SuspendDate")]
        public DateTime? SuspendDate
        {
            get { return m_SuspendDate; }
            set { m_SuspendDate = value; }
        }
        [DbField("LastLoginDate")]
        public DateTime? LastLoginDate
        {
            get { return m_LastLoginDate; }
            set { m_LastLoginDate = value; }
        }
        [DbField("IsActive")]
        public bool IsActive
        {
            get { return m_IsActive; }
            set { m_IsActive = value; }
        }
        [DbField("Notice")]
        public string Notice
        {
            get { return m_Notice; }
            set { m_Notice = value; }
        }

		//Contructors - Default contructors
		public ClsUsers() { }
		/// <summary>
		/// Hands the provider to DalBase, which exposes it as DataProvider. Every method below
		/// depends on it.
		/// </summary>
		public ClsUsers(IDataProvider dataProvider) : base(dataProvider) {}

		// Methods
		public List<IDbDataParameter> AddParameters(DalAddParameters addParam)
        {
            // For Create this gives 29 parameters: UserId as InputOutput plus the 28 data columns.
            // Update gives the same 29 with UserId as Input, and Read gives UserId alone. Any
            // other value gives an empty list. Delete reuses the Read branch.
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
     
            // Only Create marks UserId InputOutput, so the procedure can pass a key value back
            // through it. Every other operation only passes the key in.
            if (addParam == DalAddParameters.Create)
                parameters.Add(DataProvider.GetIDbParameter("@" + "UserId", UserId, ParameterDirection.InputOutput));
            else if (addParam == DalAddParameters.Update || addParam == DalAddParameters.Read)
                parameters.Add(DataProvider.GetIDbParameter("@" + "UserId", UserId, ParameterDirection.Input));


            // The data columns are sent only for Update and Create. Read and Delete never read
            // these properties.
            if (addParam == DalAddParameters.Update || addParam == DalAddParameters.Create)
            {
        		parameters.Add(DataProvider.GetIDbParameter("@" + "UserName", UserName, ParameterDirection.Input));
        		parameters.Add(DataProvider.GetIDbParameter("@" + "Password", Password, ParameterDirection.Input));
        		parameters.Add(DataProvider.GetIDbParameter("@" + "IsClearPassword", IsClearPassword, ParameterDirection.Input));
        		parameters.Add(DataProvider.GetIDbParameter("@" + "PublicSystemKey", PublicSystemKey, ParameterDirection.Input));
        		parameters.Add(DataProvider.GetIDbParameter("@" + "PublicResellerKey", PublicResellerKey, ParameterDirection.Input));
        		parameters.Add(DataProvider.GetIDbParameter("@" + "PublicField", PublicField, ParameterDirection.Input));
        		parameters.Add(DataProvider.GetIDbParameter("@" + "AccountType", AccountType, ParameterDirection.Input));
        		parameters.Add(DataProvider.GetIDbParameter("@" + "UserGroup", UserGroup, ParameterDirection.Input));
        		parameters.Add(DataProvider.GetIDbParameter("@" + "Name", Name, ParameterDirection.Input));
        		parameters.Add(DataProvider.GetIDbParameter("@" + "Surname", Surname, ParameterDirection.Input));
        		parameters.Add(DataProvider.GetIDbParameter("@" + "Company", Company, ParameterDirection.Input));
        		parameters.Add(DataProvider.GetIDbParameter("@" + "ParentId", ParentId, ParameterDirection.Input));
        		parameters.Add(DataProvider.GetIDbParameter("@" + "ResellerId", ResellerId, ParameterDirection.Input));
        		parameters.Add(DataProvider.GetIDbParameter("@" + "TimeZoneId", TimeZoneId, ParameterDirection.Input));
        		parameters.Add(DataProvider.GetIDbParameter("@" + "Culture", Culture, ParameterDirection.Input));
        		parameters.Add(DataProvider.GetIDbParameter("@" + "CountryCode", CountryCode, ParameterDirection.Input));
        		parameters.Add(DataProvider.GetIDbParameter("@" + "Gender", Gender, ParameterDirection.Input));
        		parameters.Add(DataProvider.GetIDbParameter("@" + "Email", Email, ParameterDirection.Input));
        		parameters.Add(DataProvider.GetIDbParameter("@" + "Telephone", Telephone, ParameterDirection.Input));
        		parameters.Add(DataProvider.GetIDbParameter("@" + "SecretQuestion", SecretQuestion, ParameterDirection.Input));
        		parameters.Add(DataProvider.GetIDbParameter("@" + "SecretAnswer", SecretAnswer, ParameterDirection.Input));
        		// The five dates are passed as DateTime? values. A date left unset reaches
        		// GetIDbParameter as a null value rather than as a default date.
        		parameters.Add(DataProvider.GetIDbParameter("@" + "BirthDate", BirthDate, ParameterDirection.Input));
        		parameters.Add(DataProvider.GetIDbParameter("@" + "CreateDate", CreateDate, ParameterDirection.Input));
        		parameters.Add(DataProvider.GetIDbParameter("@" + "ExpireDate", ExpireDate, ParameterDirection.Input));
        		parameters.Add(DataProvider.GetIDbParameter("@" + "SuspendDate", SuspendDate, ParameterDirection.Input));
        		parameters.Add(DataProvider.GetIDbParameter("@" + "LastLoginDate", LastLoginDate, ParameterDirection.Input));
        		parameters.Add(DataProvider.GetIDbParameter("@" + "IsActive", IsActive, ParameterDirection.Input));
        		parameters.Add(DataProvider.GetIDbParameter("@" + "Notice", Notice, ParameterDirection.Input));
            }
     
            return parameters;
        }
     
        public int Create()
        {
            List<IDbDataParameter> parameters = AddParameters(DalAddParameters.Create);
     
            // Passes this instance to ExecuteNonQuery together with the parameters, which Update
            // and Delete do not. The int result is returned unchanged.
            return DataProvider.ExecuteNonQuery("User_Create", CommandType.StoredProcedure, this, parameters.ToArray());
        }
     
        public bool Read(int userId)
        {
            // The key is set first because the parameterless Read builds its only parameter from
            // UserId.
            UserId = userId;
            return Read();
        }
     
        public bool Read()
        {
            // Builds the single UserId parameter. The reader below is disposed when the method
            // ends, and CommandBehavior.CloseConnection closes its connection with it.
            List<IDbDataParameter> parameters = AddParameters(DalAddParameters.Read);
     
            using System.Data.Common.DbDataReader dr = DataProvider.ExecuteReader("Users_Read", CommandType.StoredProcedure, CommandBehavior.CloseConnection, parameters.ToArray());
     
            // Only the first row is mapped into this instance. With no row the method returns
            // false and the fields keep the values they had before the call.
            if (dr.Read())
            {
            	DataProvider.GetItemFromReader<ClsUsers>(this, dr);
                return true;
            }
            else
            {
                return false;
            }
        }
     
        public int Update()
        {
            // All 28 data columns are sent from the current fields. A field never set on this
            // instance goes out as null, 0 or false, as its type allows.
            List<IDbDataParameter> parameters = AddParameters(DalAddParameters.Update);
            
            return DataProvider.ExecuteNonQuery("User_Update", CommandType.StoredProcedure, parameters.ToArray());
        }
     
        public int Delete()
        {
            // Uses the Read set, so the only parameter is UserId as Input. UserId must be set
            // before calling, either by Read(userId) or through the property.
            List<IDbDataParameter> parameters = AddParameters(DalAddParameters.Read);
     
            return DataProvider.ExecuteNonQuery("User_Delete", CommandType.StoredProcedure, parameters.ToArray());
        }
     
        public IEnumerable<ClsUsers> GetList()
        {
            // Takes no parameters and passes null in their place. The instance fields play no
            // part, and each item returned is a ClsUsers mapped from a row.
            return DataProvider.ExecuteEnumeration<ClsUsers>("User_GetList", CommandType.StoredProcedure, CommandBehavior.CloseConnection, null);
        }
    }
}
