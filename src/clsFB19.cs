/*
 * Calls stored procedures for the form that posts open items on POS, through the IDAL contract.
 * LoadBrwData pages through items with an optional sale date filter, and LoadDlgData reads one
 * item by sequence number. SaveXMLData runs one of two procedures chosen by LiMethodID: an XML
 * save, or a call keyed by sequence number and user. Every working method fills the caller's
 * DBActivity through FobjCommon, calls Execute and passes the result through ReNameLockTable.
 * FobjCommon, created in the constructor, is the only shared state, and the stub overloads return
 * false or null.
 */
using System;
using System.Linq;
using BELVANO.WISHDB;
using System.Data;
using BELVANO.WISHCommonFunction;


namespace BELVANO.FNBDAL
{
    public class clsFB19 : IDAL
    {
        #region "FB19 Posting of Open Items on POS"

        /*
         * ****************************************************
         * This class is used to call backend procedures to load, save and delete data
         * in front end "Posting of Open Items on POS" form.
         * ****************************************************
         */

        #region "Constructor"

        clsCommonFunctions FobjCommon = null;

        /// <summary>
        /// The helper built here carries the log parameters and this class's tag, and every method
        /// depends on it.
        /// </summary>
        public clsFB19(object[] LobjLogParam)
        {
            try
            {
                FobjCommon = new clsCommonFunctions(LobjLogParam, "FNBDAL.clsFB19.cs");
            }
            catch (Exception LobjException)
            {
                throw LobjException;
            }
            finally
            {
            }
        }

        #endregion

        #region "Load Data Browse"
        /// <summary>
        /// This function is used to retrieve data to display in browse
        /// </summary>
        public DataSet LoadBrwData(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID,
                                        ref string LsErrorCode, ref string LsErrorMsg)
        {

            try
            {

                FobjCommon.WriteLog("LoadBrwData()");
                DataSet LDSBrwDataSet = new DataSet();
                string[] LSTables = null;

                LobjCon.CommandType = CommandType.StoredProcedure;
                // Parameter names here are lower case, and position 6 carries a sale date rather
                // than lock XML.
                LobjCon.SpName = "backprocdb..fb19_LoadBrw";

                // LobjParam must have at least seven elements. Positions 0 to 5 are page index,
                // page size, condition field, page condition, sort field and sort order.
                FobjCommon.AddParameters(ref LobjCon, "@pageindex", LobjParam[0], System.Data.SqlDbType.Int);
                FobjCommon.AddParameters(ref LobjCon, "@pagesize", LobjParam[1], System.Data.SqlDbType.Int);
                FobjCommon.AddParameters(ref LobjCon, "@conditionfield", LobjParam[2], System.Data.SqlDbType.VarChar);
                FobjCommon.AddParameters(ref LobjCon, "@pagecondition", LobjParam[3], System.Data.SqlDbType.VarChar);
                FobjCommon.AddParameters(ref LobjCon, "@sortcondition", LobjParam[4], System.Data.SqlDbType.VarChar);
                FobjCommon.AddParameters(ref LobjCon, "@sortorder", LobjParam[5], System.Data.SqlDbType.VarChar);
                FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, System.Data.SqlDbType.Char);


                // An empty string skips the sale date filter. Element 6 must be non-null because
                // ToString is called on it.
                if (LobjParam[6].ToString() != "")
                    FobjCommon.AddParameters(ref LobjCon, "@sale_date", LobjParam[6], System.Data.SqlDbType.DateTime);

                FobjCommon.Execute(ref LobjCon, ref LDSBrwDataSet);

                // Only the first two results are named. The last two slots are null, where the
                // transaction types browse names them "DlgData" and "LOCKROW".
                LSTables = new string[4] { "BrwData", "NoOfRecord", null, null };
                LDSBrwDataSet = FobjCommon.ReNameLockTable(LDSBrwDataSet, LSTables);

                return LDSBrwDataSet;
            }
            catch (Exception LobjException)
            {
                // No log entry is written before this rethrow.
                throw LobjException;
            }
            finally
            {
                // Only the local reference is cleared; the instance can browse again.
                LobjCon = null;
            }
        }

        #endregion

        #region "Save XML Data"

        /// <summary>
        /// Returns false without a database call. The string-array overload does the work.
        /// </summary>
        public bool SaveXMLData(DBActivity LobjCon, int LiMethodID, string LsXmlData, int LiRowCount, string LsTaxXML, ref string LsStatusMsg)
        {
            return false;
        }

        /// <summary>
        /// This function is used to Save or delete Posting of Open Items on POS data in database.
        /// </summary>
        public DataSet SaveXMLData(DBActivity LobjCon, int LiMethodID, string[] LsXmlData, ref string LsStatusMsg)
        {
            DataSet LDSResult = null;
            try
            {
                FobjCommon.WriteLog("SaveXMLData()");

                LDSResult = new DataSet();
                LobjCon.CommandType = System.Data.CommandType.StoredProcedure;
                // Only 0 and 1 set a procedure and parameters. Any other value adds nothing here,
                // and Execute then runs with whatever SpName the connection already held.
                switch (LiMethodID)
                {
                    case 0:
                        // Method 0 needs three XML elements, in this order: data, lock,
                        // transaction log. It also registers two empty output parameters.
                        LobjCon.SpName = "backprocdb..fb19_Save";
                        FobjCommon.AddParameters(ref LobjCon, "@xmldata", LsXmlData[0], SqlDbType.NText);
                        FobjCommon.AddParameters(ref LobjCon, "@xmllock", LsXmlData[1], SqlDbType.NText);
                        FobjCommon.AddParameters(ref LobjCon, "@xmltranslog", LsXmlData[2], SqlDbType.NText);
                        FobjCommon.AddParameters(ref LobjCon, "@status_msg", "", ParameterDirection.Output, SqlDbType.VarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@return_code", "", ParameterDirection.Output, SqlDbType.VarChar);
                        break;
                    case 1:
                        // Method 1 reads element 0 as the sequence number and element 1 as the
                        // user id. The property id comes from the connection.
                        LobjCon.SpName = "backprocdb..fb19q_04";
                        // The sequence number arrives as a string and is added with an Int type,
                        // so it must hold a whole number.
                        FobjCommon.AddParameters(ref LobjCon, "@seq_no", LsXmlData[0], SqlDbType.Int);
                        FobjCommon.AddParameters(ref LobjCon, "@user_id", LsXmlData[1], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, SqlDbType.Char);
                        break;
                }

                FobjCommon.Execute(ref LobjCon, ref LDSResult);

                // Only method 0 registered output parameters, so only that method reads positions
                // 1 and 2 and joins them as "status|code".
                if (LobjCon.ReturnStatus == 1)
                {
                    if (LiMethodID == 0)
                    {
                        LsStatusMsg = LobjCon.OutputParameters[1].Value.ToString();
                        LsStatusMsg = LsStatusMsg + "|" + LobjCon.OutputParameters[2].Value.ToString();
                    }
                    else
                    {
                        // Method 1 has no outputs to read, so a status of 1 produces this fixed
                        // code string instead.
                        LsStatusMsg = "error3512";
                    }
                }

                // No name list is given for the result.
                LDSResult = FobjCommon.ReNameLockTable(LDSResult, null);
            }
            catch (Exception LobjException)
            {
                // Logs the source and message, then rethrows.
                FobjCommon.WriteLog("SaveXMLData()", LobjException.Source.ToString(), LobjException.Message.ToString());
                throw LobjException;
            }
            finally
            {
                // Only this method's copy of the connection reference is cleared.
                LobjCon = null;
            }
            return LDSResult;
        }
        #endregion

        #region "Save Record"

        /// <summary>
        /// Both SaveRecord and both DeleteRecord overloads return fixed values without any
        /// procedure call.
        /// </summary>
        public bool SaveRecord(DBActivity con, DataSet ds, string SaveMode, ref string StatusMsg)
        {
            return false;
        }

        public DataSet SaveRecord(DBActivity LobjCon, ref object[] LobjParam, string SaveMode, ref string StatusMsg)
        {
            return null;
        }

        #endregion

        #region "Delete Record"

        public bool DeleteRecord(DBActivity con, string keys, ref string StatusMsg)
        {
            return false;
        }

        public bool DeleteRecord(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID,
                                    ref string LsErrorCode, ref string LsErrorMsg)
        {
            return false;
        }
        #endregion

        #region "Load Detail from Reference Document"

        /// <summary>
        /// This function is used to get detail data from reference document in database.
        /// </summary>
        public DataSet LoadDlgData(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID, ref string LsErrorCode, ref string LsErrorMsg)
        {
            string[] LsTables = null;
            DataSet LDSDataSet = null;
            try
            {
                FobjCommon.WriteLog("LoadDlgData()");

                // The single result is named "POSOpenItem".
                LsTables = new string[1];
                LsTables[0] = "POSOpenItem";
                LobjCon.CommandType = CommandType.StoredProcedure;
                LDSDataSet = new DataSet();
                LobjCon.SpName = "backprocdb..fb19_LoadDlg";
                // Element 0 is the sequence number, converted to a string and then added as Int,
                // so it must be non-null and numeric.
                FobjCommon.AddParameters(ref LobjCon, "@seq_no", LobjParam[0].ToString(), System.Data.SqlDbType.Int);
                // A null lock element leaves @xmllock out of the call, where the transaction types
                // dialog load always sends it.
                if (LobjParam[1] != null)
                    FobjCommon.AddParameters(ref LobjCon, "@xmllock", LobjParam[1].ToString(), System.Data.SqlDbType.NText);
                FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, System.Data.SqlDbType.Char);
                FobjCommon.Execute(ref LobjCon, ref LDSDataSet);
                // The named DataSet goes back to the caller, or the exception is logged and
                // rethrown.
                LDSDataSet = FobjCommon.ReNameLockTable(LDSDataSet, LsTables);
            }
            catch (Exception LobjException)
            {
                FobjCommon.WriteLog("LoadDlgData()", LobjException.Source.ToString(), LobjException.Message.ToString());
                throw LobjException;
            }
            finally
            {
                LobjCon = null;
            }
            return LDSDataSet;
        }

        #endregion
        #endregion
    }
}
