/*
 * Loads the dialog data for POS item pricing by running the stored procedure
 * backprocdb..fb09q_LoadDlg through the clsCommonFunctions helper built in the constructor.
 * LoadDlgData is the one member here that reaches the database: it logs, binds the positional
 * LobjParam entries and LiMethodID as procedure parameters, executes, and then renames the
 * returned tables.
 */
using System;
using System.Data;
using System.Web;
using BELVANO.WISHDB;
using System.Data.SqlClient;
using System.Web.Configuration;
using BELVANO.WISHCommonFunction;

namespace BELVANO.FNBDAL
{
    public class clsFB09POSItemPricing : IDAL
    {
        /// <summary>
        /// Helper for logging, parameter binding, execution and table renaming; it is created once
        /// per instance in the constructor and used by LoadDlgData.
        /// </summary>
        private clsCommonFunctions FobjCommon = null;

        public clsFB09POSItemPricing(object[] LobjLogParam)
        {
            try
            {
                // LobjLogParam and this file's label go to the helper, and the WriteLog calls
                // below are made through it.
                FobjCommon = new clsCommonFunctions(LobjLogParam, "FNBDAL.clsFB09POSItemPricing.cs");
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        public DataSet LoadBrwData(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID, ref string LsErrorCode, ref string LsErrorMsg)
        {
            return null;
        }

        public bool SaveXMLData(DBActivity LobjCon, int LiMethodID, string LsXmlData, int LiRowCount, string LsTaxXML, ref string LsStatusMsg)
        {
            return false;
        }

        public DataSet SaveXMLData(DBActivity LobjCon, int LiMethodID, string[] LsXmlData, ref string LsStatusMsg)
        {
            return null;
        }

        public bool SaveRecord(DBActivity con, DataSet ds, string SaveMode, ref string StatusMsg)
        {
            return false;
        }

        public DataSet SaveRecord(DBActivity LobjCon, ref object[] LobjParam, string SaveMode, ref string StatusMsg)
        {
            return null;
        }

        public bool DeleteRecord(DBActivity con, string keys, ref string StatusMsg)
        {
            return false;
        }

        public bool DeleteRecord(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID, ref string LsErrorCode, ref string LsErrorMsg)
        {
            return false;
        }

        public DataSet LoadDlgData(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID, ref string LsErrorCode, ref string LsErrorMsg)
        {
            DataSet ds = null;
            string[] sTableNames = null;

            try
            {
                FobjCommon.WriteLog("LoadDlgData()");
                // Method IDs below 2 get the two tree-menu tables ahead of the four item and
                // transaction tables; for example, LiMethodID 1 yields six names and LiMethodID 5
                // yields four.
                if (LiMethodID < 2)
                {
                    sTableNames = new string[] { "TreeMenuID", "TreeMenuGroup", "POSItemDetails", "POSItemDetailsCount", "TransData", "TransDataCount" };

                }
                else
                {
                    sTableNames = new string[] { "POSItemDetails", "POSItemDetailsCount", "TransData", "TransDataCount" };
                }

                ds = new DataSet();
                LobjCon.CommandType = CommandType.StoredProcedure;
                // The procedure name is database-qualified, so the call does not depend on the
                // connection's default database.
                LobjCon.SpName = "backprocdb..fb09q_LoadDlg";


                // LobjParam is read by position and must hold at least 16 entries because index 15
                // is read; a shorter array throws IndexOutOfRangeException, which the catch logs
                // and rethrows.
                FobjCommon.AddParameters(ref LobjCon, "@pageindex", LobjParam[0], SqlDbType.Int);
                FobjCommon.AddParameters(ref LobjCon, "@pagesize", LobjParam[1], SqlDbType.Int);
                FobjCommon.AddParameters(ref LobjCon, "@conditionfield", LobjParam[2], SqlDbType.NVarChar);
                FobjCommon.AddParameters(ref LobjCon, "@pagecondition", LobjParam[3], SqlDbType.NVarChar);
                FobjCommon.AddParameters(ref LobjCon, "@sortcondition", LobjParam[4], SqlDbType.NVarChar);
                FobjCommon.AddParameters(ref LobjCon, "@sortorder", LobjParam[5], SqlDbType.NVarChar);
                FobjCommon.AddParameters(ref LobjCon, "@pagesize_trans", LobjParam[6], SqlDbType.Int);
                FobjCommon.AddParameters(ref LobjCon, "@rest_code", LobjParam[7], SqlDbType.NVarChar);
                FobjCommon.AddParameters(ref LobjCon, "@menu_id", LobjParam[8], SqlDbType.NVarChar);
                FobjCommon.AddParameters(ref LobjCon, "@pos_group", LobjParam[9], SqlDbType.NVarChar);
                FobjCommon.AddParameters(ref LobjCon, "@item_code", LobjParam[10], SqlDbType.NVarChar);
                FobjCommon.AddParameters(ref LobjCon, "@target_cost_perc", LobjParam[11], SqlDbType.Float);
                FobjCommon.AddParameters(ref LobjCon, "@calltype", LobjParam[12], SqlDbType.NVarChar);                
                FobjCommon.AddParameters(ref LobjCon, "@user_id", LobjParam[15], SqlDbType.Char);
                // LiMethodID both picks the table names above and is sent to the procedure as a
                // parameter.
                FobjCommon.AddParameters(ref LobjCon, "@propgram_id", LiMethodID, SqlDbType.Int);
                // The property comes from the connection object, not from LobjParam.
                FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, SqlDbType.NVarChar);

                FobjCommon.Execute(ref LobjCon, ref ds);
                // The procedure's return status reaches the caller as text through LsErrorCode;
                // the result set is returned whatever that value is.
                LsErrorCode = Convert.ToString(LobjCon.ReturnStatus);
                ds = FobjCommon.ReNameLockTable(ds, sTableNames);
            }
            catch (Exception exp)
            {
                // Failures are logged with their source and message before they are rethrown to
                // the caller.
                FobjCommon.WriteLog("LoadDlgData()", exp.Source.ToString(), exp.Message.ToString());
                throw exp;
            }
            finally
            {
                LobjCon = null;
            }
            return ds;
        }

    }
}
