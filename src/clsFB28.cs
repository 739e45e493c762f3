/*
 * Runs two fixed stored procedures in backprocdb through a DBActivity. One saves three XML
 * documents; the other loads a dialog's rows and names a lock table. Both methods ignore
 * LiMethodID and bind their inputs by position. The property id comes from the connection. The
 * save reports failure through the output parameter at index 1. The load hands the DataSet to
 * ReNameLockTable with one table name.
 */
#region NameSpaces

using System;
using System.Data;
using BELVANO.WISHCommonFunction;
using BELVANO.WISHDB;

#endregion NameSpaces

namespace BELVANO.FNBDAL
{
    public class clsFB28 : IDAL
    {
        #region Global Variables

        private clsCommonFunctions FobjCommon = null;

        #endregion Global Variables

        public clsFB28(object[] LobjLogParam)
        {
            this.FobjCommon = new clsCommonFunctions(LobjLogParam, "FNBDAL.clsFB28.cs");
        }

        public System.Data.DataSet LoadBrwData(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID, ref string LsErrorCode, ref string LsErrorMsg)
        {
            return null;
        }

        public bool SaveXMLData(DBActivity LobjCon, int LiMethodID, string LsXmlData, int LiRowCount, string LsTaxXML, ref string LsStatusMsg)
        {
            return false;
        }

        /// <summary>
        /// LsXmlData needs three elements: the data XML, the lock XML and the transaction log XML,
        /// at indexes 0 to 2.
        /// </summary>
        public DataSet SaveXMLData(DBActivity LobjCon, int LiMethodID, string[] LsXmlData, ref string LsStatusMsg)
        {
            DataSet dsResult = null;
            try
            {
                FobjCommon.WriteLog("SaveXMLData()");
                dsResult = new DataSet();

                LobjCon.CommandType = CommandType.StoredProcedure;

                LobjCon.SpName = "backprocdb..fb28_Save";
                FobjCommon.AddParameters(ref LobjCon, "@xmldata", LsXmlData[0], SqlDbType.NText);
                FobjCommon.AddParameters(ref LobjCon, "@xmllock", LsXmlData[1], SqlDbType.NText);
                FobjCommon.AddParameters(ref LobjCon, "@xmltranslog", LsXmlData[2], SqlDbType.NText);
                // This output parameter is named @status rather than @errorCode. On a non-zero
                // ReturnStatus, its value becomes LsStatusMsg.
                FobjCommon.AddParameters(ref LobjCon, "@status", "", ParameterDirection.Output, SqlDbType.VarChar);

                FobjCommon.Execute(ref LobjCon, ref dsResult);
                // On success LsStatusMsg is not touched, so the caller's value comes back
                // unchanged.
                if (LobjCon.ReturnStatus != 0)
                {
                    LsStatusMsg = LobjCon.OutputParameters[1].Value.ToString();
                }
                dsResult = FobjCommon.ReNameLockTable(dsResult);
            }
            catch (Exception ex)
            {
                FobjCommon.WriteLog("SaveXMLData()", ex.Source.ToString(), ex.Message.ToString());
                throw (ex);
            }
            finally
            {
                LobjCon = null;
            }
            return dsResult;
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

        /// <summary>
        /// Needs five LobjParam elements: production date, store id, department id, processed flag
        /// and an optional lock XML at index 4.
        /// </summary>
        public System.Data.DataSet LoadDlgData(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID, ref string LsErrorCode, ref string LsErrorMsg)
        {
            // The only lock-table name this class hands to ReNameLockTable.
            String[] saLockTables = new String[1] { "SemiFinishItem" };
            DataSet dsResult = null;
            try
            {
                FobjCommon.WriteLog("LoadDlgData()");

                dsResult = new DataSet();

                LobjCon.CommandType = CommandType.StoredProcedure;

                LobjCon.SpName = "backprocdb..fb28_LoadDlg";
                FobjCommon.AddParameters(ref LobjCon, "@prod_date", LobjParam[0], SqlDbType.DateTime);
                FobjCommon.AddParameters(ref LobjCon, "@store_id", LobjParam[1], SqlDbType.Char);
                FobjCommon.AddParameters(ref LobjCon, "@dept_id", LobjParam[2], SqlDbType.Char);
                FobjCommon.AddParameters(ref LobjCon, "@processed_flag", LobjParam[3], SqlDbType.Char);
                // Unlike the other classes, this check does not trim. Only the exact empty string
                // skips the lock XML; text made of spaces is still sent.
                if (LobjParam[4].ToString() != "")
                    FobjCommon.AddParameters(ref LobjCon, "@xmllock", LobjParam[4], SqlDbType.NText);
                FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, SqlDbType.Char);

                FobjCommon.Execute(ref LobjCon, ref dsResult);

                dsResult = FobjCommon.ReNameLockTable(dsResult, saLockTables);
            }
            catch (Exception ex)
            {
                FobjCommon.WriteLog("LoadDlgData()", ex.Source.ToString(), ex.Message.ToString());
                throw (ex);
            }
            finally
            {
                LobjCon = null;
            }
            return dsResult;
        }
    }
}
