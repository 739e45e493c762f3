/*
 * Calls stored procedures for the interface transaction types form through the IDAL contract.
 * LoadBrwData fetches a paged, sorted list, LoadDlgData fetches one transaction type, and
 * SaveXMLData sends three XML strings for saving. Each working method follows the same sequence on
 * the DBActivity passed in: set CommandType and SpName, add parameters through FobjCommon, call
 * Execute, then pass the DataSet through ReNameLockTable. FobjCommon is the only state shared
 * between calls, and the constructor creates it. The remaining IDAL overloads return false or null
 * without touching the database.
 */
using System;
using System.Linq;
using BELVANO.WISHDB;
using System.Data;
using BELVANO.WISHCommonFunction;


namespace BELVANO.FNBDAL
{
    public class clsFB12TranTypes : IDAL
    {
        #region "FnB Interface Transaction Type"

        /*
         * ****************************************************
         * This class is used to call backend procedures to load and save data
         * in front end "Interface Transaction Types" form.
         * ****************************************************
         */

        #region "Constructor"

        clsCommonFunctions FobjCommon = null;

        /// <summary>
        /// Builds the helper that every method uses for logging and database calls, so a failure
        /// here leaves the object unusable and the exception goes back to the caller.
        /// </summary>
        public clsFB12TranTypes(object[] LobjLogParam)
        {
            try
            {
                
                // The second argument is a fixed tag naming this class for the helper.
                FobjCommon = new clsCommonFunctions(LobjLogParam, "FNBDAL.clsFB12TranTypes.cs");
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
                LobjCon.SpName = "backprocdb..fb12q_03_LoadBrw";

                // LobjParam must hold at least seven elements. Positions 0 to 5 are page index,
                // page size, condition field, page condition, sort field and sort order, and
                // position 6 is the lock XML.
                FobjCommon.AddParameters(ref LobjCon, "@PageIndex", LobjParam[0], System.Data.SqlDbType.Int);
                FobjCommon.AddParameters(ref LobjCon, "@PageSize", LobjParam[1], System.Data.SqlDbType.Int);
                FobjCommon.AddParameters(ref LobjCon, "@ConditionField", LobjParam[2], System.Data.SqlDbType.VarChar);
                FobjCommon.AddParameters(ref LobjCon, "@PageCondition", LobjParam[3], System.Data.SqlDbType.VarChar);
                FobjCommon.AddParameters(ref LobjCon, "@SortCondition", LobjParam[4], System.Data.SqlDbType.VarChar);
                FobjCommon.AddParameters(ref LobjCon, "@SortOrder", LobjParam[5], System.Data.SqlDbType.VarChar);
                // The property id comes from the connection object, not from LobjParam, so the
                // caller cannot choose it through the parameter array.
                FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, System.Data.SqlDbType.Char);


                // ToString is called on element 6, so that element must not be null. An empty
                // string leaves @xmllock out and the procedure runs without it.
                if (LobjParam[6].ToString() != "")
                    FobjCommon.AddParameters(ref LobjCon, "@xmllock", LobjParam[6], System.Data.SqlDbType.NText);

                FobjCommon.Execute(ref LobjCon, ref LDSBrwDataSet);

                // Four names are passed in the order listed: browse rows, record count, dialog
                // data and lock row.
                LSTables = new string[4] { "BrwData", "NoOfRecord", "DlgData", "LOCKROW" };
                LDSBrwDataSet = FobjCommon.ReNameLockTable(LDSBrwDataSet, LSTables);

                return LDSBrwDataSet;
            }
            catch (Exception LobjException)
            {
                // Unlike the other methods in this class, this path writes no error log entry
                // before rethrowing.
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
        /// Returns false without any database call. The string-array overload below does the
        /// saving.
        /// </summary>
        public bool SaveXMLData(DBActivity LobjCon, int LiMethodID, string LsXmlData, int LiRowCount, string LsTaxXML, ref string LsStatusMsg)
        {
            return false;
        }

        /// <summary>
        /// This function is used to Save Transaction Types XML data in database.
        /// </summary>
        public DataSet SaveXMLData(DBActivity LobjCon, int LiMethodID, string[] LsXmlData, ref string LsStatusMsg)
        {
            DataSet LDSResult = null;
            try
            {
                FobjCommon.WriteLog("SaveXMLData()");

                LDSResult = new DataSet();
                LobjCon.CommandType = System.Data.CommandType.StoredProcedure;
                LobjCon.SpName = "backprocdb..fb12q_04_Save";

                // LsXmlData must hold at least three elements, in this order: record XML, lock
                // XML, transaction log XML.
                FobjCommon.AddParameters(ref LobjCon, "@xmldata", LsXmlData[0], SqlDbType.NText);
                FobjCommon.AddParameters(ref LobjCon, "@xmllock", LsXmlData[1], SqlDbType.NText);
                FobjCommon.AddParameters(ref LobjCon, "@xmltranslog", LsXmlData[2], SqlDbType.NText);

                // Both output parameters start as empty strings, and the procedure fills them in.
                FobjCommon.AddParameters(ref LobjCon, "@status", "", ParameterDirection.Output, SqlDbType.VarChar);
                FobjCommon.AddParameters(ref LobjCon, "@return_code", "", ParameterDirection.Output, SqlDbType.VarChar);

                FobjCommon.Execute(ref LobjCon, ref LDSResult);

                // When ReturnStatus is 1, output positions 1 and 2 are joined with a pipe, so "A"
                // and "B" give "A|B". For any other status, LsStatusMsg keeps the value the caller
                // passed in.
                if (LobjCon.ReturnStatus == 1)
                {
                    LsStatusMsg = LobjCon.OutputParameters[1].Value.ToString();
                    LsStatusMsg = LsStatusMsg + "|" + LobjCon.OutputParameters[2].Value.ToString();
                }

                // Null is passed instead of a name list, unlike the load methods.
                LDSResult = FobjCommon.ReNameLockTable(LDSResult, null);
            }
            catch (Exception LobjException)
            {
                // The failure is logged with its source and message before being rethrown.
                FobjCommon.WriteLog("SaveXMLData()", LobjException.Source.ToString(), LobjException.Message.ToString());
                throw LobjException;
            }
            finally
            {
                // LobjCon is passed by value, so only this method's copy of the reference is
                // cleared and the caller's connection object is untouched.
                LobjCon = null;
            }
            return LDSResult;
        }
        #endregion

        #region "Save Record"

        /// <summary>
        /// Both SaveRecord overloads return a fixed false or null and run no procedure.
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

        /// <summary>
        /// Both DeleteRecord overloads return false without any database call.
        /// </summary>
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

                // The dialog procedure's result gets the single name "TranType".
                LsTables = new string[1];
                LsTables[0] = "TranType";

                LDSDataSet = new DataSet();
                LobjCon.CommandType = System.Data.CommandType.StoredProcedure;
                LobjCon.SpName = "backprocdb..fb12q_03_LoadDlg";

                // Element 0 is the transaction type and element 1 is the lock XML. ToString is
                // called on both without a null check, and an empty lock string is still sent,
                // unlike in LoadBrwData.
                FobjCommon.AddParameters(ref LobjCon, "@transaction_typ", LobjParam[0].ToString(), System.Data.SqlDbType.Char);
                FobjCommon.AddParameters(ref LobjCon, "@xmllock", LobjParam[1].ToString(), System.Data.SqlDbType.NText);
                FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, System.Data.SqlDbType.Char);
                FobjCommon.Execute(ref LobjCon, ref LDSDataSet);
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
