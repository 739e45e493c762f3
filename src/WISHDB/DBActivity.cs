using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace BELVANO.WISHDB
{
    /// <summary>
    /// One connection to a back-office database, named in the application's connectionStrings.
    /// The DAL sets SpName and CommandType, clsCommonFunctions adds the parameters and runs it,
    /// and the caller reads ReturnStatus and OutputParameters after each run.
    /// </summary>
    public class DBActivity
    {
        #region private class members
        private DbProviderFactory FobjFactory = null;
        private string FsConnectionString = null;
        private List<SqlParameter> FlstParameters = new List<SqlParameter>();
        #endregion

        #region public members
        public string SpName = null;
        public CommandType CommandType = CommandType.StoredProcedure;
        public string PropertyId = null;
        public string UserId = null;

        /// <summary>The return value of the last run.</summary>
        public int ReturnStatus = 0;

        /// <summary>
        /// The return value at index 0, then each output parameter of the last run in the order
        /// it was added.
        /// </summary>
        public SqlParameterCollection OutputParameters = new SqlCommand().Parameters;
        #endregion

        #region class constructor
        public DBActivity(string LsConnectionName)
        {
            ConnectionStringSettings LobjSettings = ConfigurationManager.ConnectionStrings[LsConnectionName];
            // The provider comes from the entry's providerName: System.Data.SqlClient for the
            // back-office SQL Server.
            FobjFactory = DbProviderFactories.GetFactory(LobjSettings.ProviderName);
            FsConnectionString = LobjSettings.ConnectionString;
        }
        #endregion

        #region run
        public void AddParameter(SqlParameter LobjParam)
        {
            FlstParameters.Add(LobjParam);
        }

        /// <summary>
        /// Runs SpName with the parameters added since the last run, and fills LdsResult with every
        /// result set; with LdsResult null it reads no result sets. The parameters are cleared
        /// afterwards, so the next run starts with none.
        /// </summary>
        public void Execute(DataSet LdsResult)
        {
            DbConnection LobjConnection = null;
            SqlParameter LobjReturn = new SqlParameter("@RETURN_VALUE", SqlDbType.Int);
            try
            {
                LobjReturn.Direction = ParameterDirection.ReturnValue;
                LobjConnection = FobjFactory.CreateConnection();
                LobjConnection.ConnectionString = FsConnectionString;
                DbCommand LobjCommand = LobjConnection.CreateCommand();
                LobjCommand.CommandText = SpName;
                LobjCommand.CommandType = CommandType;
                LobjCommand.Parameters.Add(LobjReturn);
                foreach (SqlParameter LobjParam in FlstParameters)
                {
                    LobjCommand.Parameters.Add(LobjParam);
                }
                LobjConnection.Open();
                if (LdsResult == null)
                {
                    LobjCommand.ExecuteNonQuery();
                }
                else
                {
                    DbDataAdapter LobjAdapter = FobjFactory.CreateDataAdapter();
                    LobjAdapter.SelectCommand = LobjCommand;
                    LobjAdapter.Fill(LdsResult);
                }

                // A parameter belongs to one collection at a time.
                LobjCommand.Parameters.Clear();
                OutputParameters = new SqlCommand().Parameters;
                OutputParameters.Add(LobjReturn);
                foreach (SqlParameter LobjParam in FlstParameters)
                {
                    if (LobjParam.Direction != ParameterDirection.Input)
                    {
                        OutputParameters.Add(LobjParam);
                    }
                }
                ReturnStatus = Convert.ToInt32(LobjReturn.Value);
            }
            finally
            {
                FlstParameters.Clear();
                if (LobjConnection != null)
                {
                    LobjConnection.Close();
                }
            }
        }
        #endregion
    }
}
