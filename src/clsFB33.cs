/*
 * Saves header, detail and transaction-log XML through fb33_Save. Its load reads item rows from
 * fb33_LoadDlg, filtered by transaction date, store, department, processed flag and item type.
 * Both methods build their parameters through the clsCommonFunctions helper made in the
 * constructor. Each executes, then passes the DataSet through the helper's lock-table step before
 * returning it. The save selects its procedure by method ID and reports an output value only for a
 * non-zero return status. The load reports no status at all.
 */
#region Using Directives
using System;
using System.Data;
using BELVANO.WISHCommonFunction;
using BELVANO.WISHDB;
#endregion

namespace BELVANO.FNBDAL
{
    #region Class Header
    /// <summary>
    /// File Name : clsFB33.cs
    /// Creation Date : 12 Mar, 2013
    /// Description : This class is used convert data into xml format and fetch details based various conditions
    /// </summary>
    #endregion

    public class clsFB33 : IDAL
    {
        /// <summary>
        /// Shared helper for logging, adding parameters and executing. Only the constructor assigns
        /// it.
        /// </summary>
        private clsCommonFunctions FobjCommon = null;
        /// <summary>
        /// Creates the helper from the log parameters and this file's name, and rethrows any
        /// failure.
        /// </summary>
        public clsFB33(object[] LobjLogParam)
        {
            try
            {
                FobjCommon = new clsCommonFunctions(LobjLogParam, "FNBDAL.clsFB33.cs");
            }
            catch (Exception LobjException)
            {
                throw LobjException;
            }
            finally
            {
            }
        }
        public DataSet LoadBrwData(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID, ref string LsErrorCode, ref string LsErrorMsg)
        {
            return null;
        }

        public Boolean SaveXMLData(DBActivity LobjCon, int LiMethodID, string LsXmlData, int LiRowCount, string LsTaxXML, ref string LsStatusMsg)
        {
            return false;
        }
        public DataSet SaveXMLData(DBActivity LobjCon, int LiMethodID, string[] LsXmlData, ref string LsStatusMsg)
        {
            DataSet LobjDS = null;
            try
            {
                FobjCommon.WriteLog("SaveXMLData()");
                LobjDS = new DataSet();
                LobjCon.CommandType = CommandType.StoredProcedure;

                // Only method ID 1 selects fb33_Save. For any other ID, SpName is left as the
                // connection already holds it, and the same parameters are still added and
                // executed.
                switch (LiMethodID)
                {
                    case 1:
                        LobjCon.SpName = "backprocdb..fb33_Save";
                        break;
                    
                }
                // Indexes 0 to 2 are read, so the array needs at least three entries. All three
                // are sent as NText.
                FobjCommon.AddParameters(ref LobjCon, "@xmlHeaderdata", LsXmlData[0], SqlDbType.NText);
                FobjCommon.AddParameters(ref LobjCon, "@xmldata", LsXmlData[1], SqlDbType.NText);
                FobjCommon.AddParameters(ref LobjCon, "@xmltranslog", LsXmlData[2], SqlDbType.NText);

                FobjCommon.AddParameters(ref LobjCon, "@status", "", ParameterDirection.Output, SqlDbType.VarChar);

                FobjCommon.Execute(ref LobjCon, ref LobjDS);

                // Any non-zero return status copies output slot 1 into LsStatusMsg. A zero status
                // leaves the caller's message as it was.
                if (LobjCon.ReturnStatus != 0)
                {
                    LsStatusMsg = LobjCon.OutputParameters[1].Value.ToString();
                }
                LobjDS = FobjCommon.ReNameLockTable(LobjDS);
            }
            catch (Exception LobjException)
            {
                FobjCommon.WriteLog("SaveXMLData()", LobjException.Source.ToString(), LobjException.Message.ToString());
                throw LobjException;
            }
            finally
            {
                LobjCon = null;
            }
            return LobjDS;
        }

        #region Save-Old
        public Boolean SaveRecord(DBActivity con, DataSet ds, string SaveMode, ref string StatusMsg)
        {

            return false;
        }
        #endregion
        public DataSet SaveRecord(DBActivity LobjCon, ref object[] LobjParam, string SaveMode, ref string StatusMsg)
        {
            return null;
        }
        public Boolean DeleteRecord(DBActivity con, string keys, ref string StatusMsg)
        {
            return false;
        }
        public Boolean DeleteRecord(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID, ref string LsErrorCode, ref string LsErrorMsg)
        {
            return false;
        }
        public System.Data.DataSet LoadDlgData(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID, ref string LsErrorCode, ref string LsErrorMsg)
        {
            string[] lstable = null;
            DataSet LobjDS = null;
            try
            {
                FobjCommon.WriteLog("LoadDlgData()");
                // A single label, Item, is passed with the result set to ReNameLockTable.
                lstable = new string[1];
                lstable[0] = "Item";

                LobjDS = new DataSet();
                LobjCon.CommandType = CommandType.StoredProcedure;
                LobjCon.SpName = "backprocdb..fb33_LoadDlg";
                // Indexes 0 to 7 are read, so LobjParam needs at least eight entries. Most values
                // are sent as Char.
                FobjCommon.AddParameters(ref LobjCon, "@tran_date", LobjParam[0], SqlDbType.DateTime);
                FobjCommon.AddParameters(ref LobjCon, "@store_id", LobjParam[1], SqlDbType.Char);
                FobjCommon.AddParameters(ref LobjCon, "@dept_id", LobjParam[2], SqlDbType.Char);
                FobjCommon.AddParameters(ref LobjCon, "@processed_flag", LobjParam[3], SqlDbType.Char);
                // The lock XML is added only when index 4 converts to a non-empty string. The text
                // is not trimmed, so a lone space is still sent.
                if (LobjParam[4].ToString() != "")
                    FobjCommon.AddParameters(ref LobjCon, "@xmllock", LobjParam[4], SqlDbType.NText);
                FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, SqlDbType.Char);
                FobjCommon.AddParameters(ref LobjCon, "@item_type", LobjParam[5], SqlDbType.Char);
                FobjCommon.AddParameters(ref LobjCon, "@yes", LobjParam[6], SqlDbType.Char);
                FobjCommon.AddParameters(ref LobjCon, "@no", LobjParam[7], SqlDbType.Char);
                // No return status is copied to LsErrorCode or LsErrorMsg here, so both keep the
                // caller's values.
                FobjCommon.Execute(ref LobjCon, ref LobjDS);
                LobjDS = FobjCommon.ReNameLockTable(LobjDS, lstable);
                
                return LobjDS;
            }
            catch (Exception LobjException)
            {
                // Logs method name, source and message, then rethrows to the caller.
                FobjCommon.WriteLog("LoadDlgData()", LobjException.Source.ToString(), LobjException.Message.ToString());
                throw LobjException;
            }
            finally
            {
                LobjCon = null;
            }
        }
    }
}
