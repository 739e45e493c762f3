/*
 * Saves data, lock and transaction-log XML through fb32_Save and loads one labelled dialog result
 * through fb32_LoadDlg. Both calls run through the clsCommonFunctions helper made in the
 * constructor. After each call, the returned DataSet goes through the helper's lock-table step.
 * The save reports its outcome in LsStatusMsg only for one return status, and the load reports the
 * raw return status in LsErrorCode.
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
    /// File Name : clsFB32.cs
    /// Creation Date : 12 Mar, 2012
    /// Description : This class is used convert data into xml format and fetch details based various conditions
    /// </summary>
    #endregion

    public class clsFB32 : IDAL
    {
        /// <summary>
        /// Helper for logging, adding parameters and executing. Only the constructor sets it.
        /// </summary>
        private clsCommonFunctions FobjCommon = null;
        /// <summary>
        /// Passes the log parameters and this file's name to the helper, and rethrows any failure.
        /// </summary>
        public clsFB32(object[] LobjLogParam)
        {
            try
            {
                FobjCommon = new clsCommonFunctions(LobjLogParam, "FNBDAL.clsFB32.cs");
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
                LobjCon.SpName = "backprocdb..fb32_Save";
                // Indexes 0 to 2 carry data, lock and transaction-log XML, all sent as NText.
                // Unlike the other save procedures in these files, no property id or user is
                // passed.
                FobjCommon.AddParameters(ref LobjCon, "@xmldata", LsXmlData[0], SqlDbType.NText);
                FobjCommon.AddParameters(ref LobjCon, "@xmllock", LsXmlData[1], SqlDbType.NText);

                FobjCommon.AddParameters(ref LobjCon, "@xmltranslog", LsXmlData[2], SqlDbType.NText);
                // Two output parameters are registered in order, each starting empty, and are read
                // back as output slots 1 and 2.
                FobjCommon.AddParameters(ref LobjCon, "@status", "", ParameterDirection.Output, SqlDbType.VarChar);
                FobjCommon.AddParameters(ref LobjCon, "@return_code", "", ParameterDirection.Output, SqlDbType.VarChar);

                FobjCommon.Execute(ref LobjCon, ref LobjDS);
                // The status message is written only when the return status is exactly 1. For any
                // other status, LsStatusMsg keeps whatever value the caller passed in.
                if (LobjCon.ReturnStatus == 1)
                {
                    LsStatusMsg = LobjCon.OutputParameters[1].Value.ToString();
                    // Output values "ok" and "7" give "ok|7"; the return status itself is not part
                    // of this message.
                    LsStatusMsg = LsStatusMsg + "|" + LobjCon.OutputParameters[2].Value.ToString();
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

                // A single label, SeqNum, is handed with the result set to ReNameLockTable.
                lstable = new string[1];
                lstable[0] = "SeqNum";

                LobjDS = new DataSet();
                LobjCon.CommandType = CommandType.StoredProcedure;
                LobjCon.SpName = "backprocdb..fb32_LoadDlg";
                // Only LobjParam[0], the lock XML, is read. Here the property id is sent as Char
                // rather than NVarChar.
                FobjCommon.AddParameters(ref LobjCon, "@xmllock", LobjParam[0], SqlDbType.NText);
                FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, SqlDbType.Char);
                FobjCommon.Execute(ref LobjCon, ref LobjDS);
                // The return status is passed back as text in LsErrorCode; LsErrorMsg is left
                // untouched.
                LsErrorCode = LobjCon.ReturnStatus.ToString();
                LobjDS = FobjCommon.ReNameLockTable(LobjDS, lstable);
                
                return LobjDS;
            }
            catch (Exception LobjException)
            {
                // Logs the failure with source and message and rethrows it.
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
