/*
 * Calls stored procedures that load and save the single control-data record of the F&B control
 * form, through the IDAL contract. LoadDlgData reads the control settings with a lock request, and
 * SaveXMLData writes data, lock and transaction-log XML back. Both methods set CommandType and
 * SpName on the caller's DBActivity, add parameters through FobjCommon, call Execute, then pass
 * the DataSet through ReNameLockTable. FobjCommon, created in the constructor, is the only shared
 * state. The other IDAL members, including LoadBrwData, return null or false without a database
 * call.
 */
using System;
using System.Linq;
using BELVANO.WISHDB;
using System.Data;
using BELVANO.WISHCommonFunction;


namespace BELVANO.FNBDAL
{
    public class clsFB13Control : IDAL
    {
        #region "Control data"

        /*
         * ****************************************************
         * This class is used to call backend procedures to load and save data
         * in front end "Control data" form.
         * ****************************************************
         */

        #region "Constructor"

        clsCommonFunctions FobjCommon = null;

        /// <summary>
        /// Every method goes through FobjCommon, so the object has no use if this construction
        /// fails.
        /// </summary>
        public clsFB13Control(object[] LobjLogParam)
        {
            try
            {
                FobjCommon = new clsCommonFunctions(LobjLogParam, "FNBDAL.clsFB13Control.cs");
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
        /// Returns null with no procedure call, so a caller asking this class for browse data must
        /// handle a null DataSet.
        /// </summary>
        public DataSet LoadBrwData(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID,
                                        ref string LsErrorCode, ref string LsErrorMsg)
        {
            return null;
        }

        #endregion

        #region "Save XML Data"

        /// <summary>
        /// Returns false and does nothing. The string-array overload performs the save.
        /// </summary>
        public bool SaveXMLData(DBActivity LobjCon, int LiMethodID, string LsXmlData, int LiRowCount, string LsTaxXML, ref string LsStatusMsg)
        {
            return false;
        }

        /// <summary>
        /// This function is used to Save Control XML data in database.
        /// </summary>
        public DataSet SaveXMLData(DBActivity LobjCon, int LiMethodID, string[] LsXmlData, ref string LsStatusMsg)
        {
            DataSet LDSResult = null;
            try
            {
                FobjCommon.WriteLog("SaveXMLData()");
                LDSResult = new DataSet();
                LobjCon.CommandType = System.Data.CommandType.StoredProcedure;
                LobjCon.SpName = "backprocdb..fb13q_02_Save";

                // LsXmlData needs three elements, in this order: record XML, lock XML, transaction
                // log XML.
                FobjCommon.AddParameters(ref LobjCon, "@xmldata", LsXmlData[0], SqlDbType.NText);
                FobjCommon.AddParameters(ref LobjCon, "@xmllock", LsXmlData[1], SqlDbType.NText);
                FobjCommon.AddParameters(ref LobjCon, "@xmltranslog", LsXmlData[2], SqlDbType.NText);

                // This procedure's status output is named @status_msg, not @status as in the
                // transaction types save.
                FobjCommon.AddParameters(ref LobjCon, "@status_msg", "", ParameterDirection.Output, SqlDbType.VarChar);
                FobjCommon.AddParameters(ref LobjCon, "@return_code", "", ParameterDirection.Output, SqlDbType.VarChar);

                FobjCommon.Execute(ref LobjCon, ref LDSResult);

                // On ReturnStatus 1, output positions 1 and 2 are joined as "status|code", for
                // example "X" and "Y" give "X|Y". Otherwise the caller's LsStatusMsg is left as it
                // was.
                if (LobjCon.ReturnStatus == 1)
                {
                    LsStatusMsg = LobjCon.OutputParameters[1].Value.ToString();
                    LsStatusMsg = LsStatusMsg + "|" + LobjCon.OutputParameters[2].Value.ToString();
                }

                // No name list is supplied for the save result.
                LDSResult = FobjCommon.ReNameLockTable(LDSResult, null);

            }
            catch (Exception LobjException)
            {
                // The failure is logged before being rethrown to the caller.
                FobjCommon.WriteLog("SaveXMLData()", LobjException.Source.ToString(), LobjException.Message.ToString());
                throw LobjException;
            }
            finally
            {
                // This clears only the local parameter, because LobjCon is not passed by ref.
                LobjCon = null;
            }
            return LDSResult;
        }
        #endregion

        #region "Save Record"

        /// <summary>
        /// Both SaveRecord and both DeleteRecord overloads return fixed values and run no
        /// procedure.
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

                // Four names are supplied in the order listed for the control record, the last
                // sale date, the POS setting and the outlet-wise last sale dates.
                LsTables = new string[4];
                LsTables[0] = "FNBControl";
                LsTables[1] = "LastSaleDate";
                LsTables[2] = "Which_POS";
                LsTables[3] = "LastSaleDate_Outletwise";
                LDSDataSet = new DataSet();
                LobjCon.CommandType = System.Data.CommandType.StoredProcedure;
                LobjCon.SpName = "backprocdb..fb13q_01_LoadDlg";

                // Only element 0 is read, as the lock XML. ToString requires that element to be
                // non-null.
                FobjCommon.AddParameters(ref LobjCon, "@xmllock", LobjParam[0].ToString(), System.Data.SqlDbType.NText);
                // Here the property id is sent as NVarChar, where the other procedures in these
                // classes use Char.
                FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, System.Data.SqlDbType.NVarChar);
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
                // Clears the local reference only, and the caller keeps its connection object.
                LobjCon = null;
            }
            return LDSDataSet;
        }

        #endregion
        #endregion
    }
}
