/*
 * Stores one capability query record (user, operation, parameter, result and query time) through a
 * stored procedure. Create gets the full parameter set from AddParameters and passes it, with this
 * instance, to the data provider. Create is the class's only database call, so it inserts records
 * but never reads or updates them.
 */
namespace GARMENIA.MelriRex.CaldetixSmart
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using GARMENIA.CommonLibrary.Data;

    [Serializable]
    public class ClsCaldetixSmartCapabilities : DalBase
    {
        // Database Fields
        [DbField("Id")]
        public int Id { get; set; }

        [DbField("UserId")]
        public int UserId { get; set; }

        [DbField("Operation")]
        public string Operation { get; set; }

        [DbField("Parameter")]
        public string Parameter { get; set; }

        [DbField("Result")]
        public string Result { get; set; }

        [DbField("QueryDate")]
        public DateTime QueryDate { get; set; }


        // Constructor
        public ClsCaldetixSmartCapabilities() { }
        public ClsCaldetixSmartCapabilities(IDataProvider dataProvider) : base(dataProvider) { }

        public List<IDbDataParameter> AddParameters(DalAddParameters addParam)
        {
            var dbparams = new List<IDbDataParameter>();

            if (addParam == DalAddParameters.Full)
            {
                dbparams.Add(DataProvider.GetIDbParameter("@Id", this.Id, ParameterDirection.InputOutput));
            }
            else if (addParam == DalAddParameters.FullWithOutPrimary || addParam == DalAddParameters.Primary)
            {
                dbparams.Add(DataProvider.GetIDbParameter("@Id", this.Id, ParameterDirection.Input));
            }

            if (addParam == DalAddParameters.FullWithOutPrimary || addParam == DalAddParameters.Full)
            {
                dbparams.Add(DataProvider.GetIDbParameter("@UserId", this.UserId, ParameterDirection.Input));
                dbparams.Add(DataProvider.GetIDbParameter("@Operation", this.Operation, ParameterDirection.Input));
                dbparams.Add(DataProvider.GetIDbParameter("@Parameter", this.Parameter, ParameterDirection.Input));
                dbparams.Add(DataProvider.GetIDbParameter("@Result", this.Result, ParameterDirection.Input));
                dbparams.Add(DataProvider.GetIDbParameter("@QueryDate", this.QueryDate, ParameterDirection.Input));
            }
            return dbparams;
        }

        public int Create()
        {
            List<IDbDataParameter> dbparams = AddParameters(DalAddParameters.Full);
            // The instance itself is passed to ExecuteNonQuery along with the parameters, and the
            // int returned is whatever the provider reports for the procedure.
            return this.DataProvider.ExecuteNonQuery("CaldetixSmartCapabilities_Create", CommandType.StoredProcedure, this, dbparams.ToArray());
        }

    }
}
