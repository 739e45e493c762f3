using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using BELVANO.WISHDB;

namespace BELVANO.WISHCommonFunction
{
    /// <summary>
    /// Helpers shared by the DAL classes: the log, parameter binding, running the procedure and
    /// naming the result tables.
    /// </summary>
    public class clsCommonFunctions
    {
        #region private class members
        private const string FsLockTable = "LOCKROW";
        private object[] FobjLogParam = null;
        private string FsFileName = null;
        #endregion

        #region class constructor
        ///<param name="LobjLogParam">The log parameters of the other layer: user, property id, ...</param>
        ///<param name="LsFileName">The DAL file that writes the log lines</param>
        public clsCommonFunctions(object[] LobjLogParam, string LsFileName)
        {
            FobjLogParam = LobjLogParam;
            FsFileName = LsFileName;
        }
        #endregion

        /// <summary>The log parameters given to the constructor; element 1 is the property id.</summary>
        public object LogParameters
        {
            get { return FobjLogParam; }
        }

        #region Log
        public void WriteLog(string LsMethod)
        {
            Trace.WriteLine(FsFileName + " : " + LsMethod);
        }

        public void WriteLog(string LsMethod, string LsSource, string LsMessage)
        {
            Trace.WriteLine(FsFileName + " : " + LsMethod + " : " + LsSource + " : " + LsMessage);
        }
        #endregion

        #region Parameters
        public void AddParameters(ref DBActivity LobjCon, string LsName, object LobjValue, SqlDbType LeType)
        {
            AddParameters(ref LobjCon, LsName, LobjValue, ParameterDirection.Input, LeType);
        }

        public void AddParameters(ref DBActivity LobjCon, string LsName, object LobjValue, ParameterDirection LeDirection, SqlDbType LeType)
        {
            SqlParameter LobjParam = new SqlParameter(LsName, LeType);
            LobjParam.Direction = LeDirection;
            // A blank date goes to the procedure as NULL; SqlClient cannot convert "" to a date.
            if (LeType == SqlDbType.DateTime && LobjValue is string && ((string)LobjValue).Trim() == "")
            {
                LobjValue = DBNull.Value;
            }
            LobjParam.Value = LobjValue;
            // SqlClient refuses a variable-length output parameter without a size.
            if (LeDirection != ParameterDirection.Input)
            {
                LobjParam.Size = 4000;
            }
            LobjCon.AddParameter(LobjParam);
        }
        #endregion

        #region Execute
        public bool Execute(ref DBActivity LobjCon, ref DataSet LdsResult)
        {
            LobjCon.Execute(LdsResult);
            return true;
        }

        public bool Execute(ref DBActivity LobjCon)
        {
            LobjCon.Execute(null);
            return true;
        }
        #endregion

        #region Table names
        /// <summary>
        /// Names ds.Tables[i] after each non-null LsTableNames[i]. The procedures return the lock
        /// row last, so a last table that the list does not name becomes LOCKROW.
        /// </summary>
        public DataSet ReNameLockTable(DataSet LdsResult, string[] LsTableNames)
        {
            int LiLast = LdsResult.Tables.Count - 1;
            for (int LiIndex = 0; LsTableNames != null && LiIndex < LsTableNames.Length && LiIndex <= LiLast; LiIndex++)
            {
                if (LsTableNames[LiIndex] != null)
                {
                    LdsResult.Tables[LiIndex].TableName = LsTableNames[LiIndex];
                }
            }
            if (LiLast >= 0 && (LsTableNames == null || LsTableNames.Length <= LiLast || LsTableNames[LiLast] == null))
            {
                LdsResult.Tables[LiLast].TableName = FsLockTable;
            }
            return LdsResult;
        }

        public DataSet ReNameLockTable(DataSet LdsResult)
        {
            return ReNameLockTable(LdsResult, null);
        }
        #endregion
    }
}
