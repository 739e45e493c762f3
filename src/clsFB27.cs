/*
 * Binds and runs stored procedures in backprocdb through a DBActivity for two IDAL methods: saving
 * XML data and loading dialog data. LiMethodID picks the procedure, and LobjParam or LsXmlData
 * elements are bound by position. The property id is taken from the connection's PropertyId, not
 * from log parameters. SaveXMLData formats its status text one way for method 0 and another way
 * for method 1. LoadDlgData maps a non-zero ReturnStatus into LsErrorCode.
 */
#region NameSpaces

using System;
using System.Data;
using BELVANO.WISHCommonFunction;
using BELVANO.WISHDB;

#endregion NameSpaces

namespace BELVANO.FNBDAL
{
    public class clsFB27 : IDAL
    {
        #region Global Variables

        /// <summary>
        /// Created in the constructor and used by both working methods to log, bind parameters,
        /// execute and post-process the DataSet.
        /// </summary>
        private clsCommonFunctions FobjCommon = null;

        #endregion Global Variables

        public clsFB27(object[] LobjLogParam)
        {
            this.FobjCommon = new clsCommonFunctions(LobjLogParam, "FNBDAL.clsFB27.cs");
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
        /// Method 0 needs two XML strings, header and detail. Method 1 needs a third, the
        /// transaction log XML at index 2.
        /// </summary>
        public DataSet SaveXMLData(DBActivity LobjCon, int LiMethodID, string[] LsXmlData, ref string LsStatusMsg)
        {
            DataSet dsResult = null;
            try
            {
                FobjCommon.WriteLog("SaveXMLData()");
                dsResult = new DataSet();

                LobjCon.CommandType = CommandType.StoredProcedure;

                switch (LiMethodID)
                {
                    case 0:
                        LobjCon.SpName = "backprocdb..fb27_Save";
                        FobjCommon.AddParameters(ref LobjCon, "@xmlHeaderData", LsXmlData[0], SqlDbType.NText);
                        FobjCommon.AddParameters(ref LobjCon, "@xmlData", LsXmlData[1], SqlDbType.NText);
                        FobjCommon.AddParameters(ref LobjCon, "@errorCode", "", ParameterDirection.Output, SqlDbType.VarChar);
                        break;
                    case 1:
                        LobjCon.SpName = "backprocdb..fb27_postadjustment";
                        FobjCommon.AddParameters(ref LobjCon, "@xmlHeaderData", LsXmlData[0], SqlDbType.NText);
                        FobjCommon.AddParameters(ref LobjCon, "@xmlData", LsXmlData[1], SqlDbType.NText);
                        FobjCommon.AddParameters(ref LobjCon, "@xmltranslog", LsXmlData[2], SqlDbType.NText);
                        FobjCommon.AddParameters(ref LobjCon, "@errorCode", "", ParameterDirection.Output, SqlDbType.VarChar);
                        break;
                    default:
                        break;
                }

                FobjCommon.Execute(ref LobjCon, ref dsResult);

                // For method 0, LsStatusMsg is always rebuilt. On success it is "true|" plus the
                // output value. On failure it is "false|" plus the output value in lower case. For
                // example, "R01" on success gives "true|R01", and "ERR_A" on failure gives
                // "false|err_a". With no output parameters it is just "true|" or "false".
                if (LiMethodID == 0)
                {
                    if (LobjCon.ReturnStatus == 0)
                        LsStatusMsg = "true|";
                    else
                        LsStatusMsg = "false";

                    if (LobjCon.OutputParameters.Count > 0)
                    {
                        if (LobjCon.ReturnStatus == 0)
                            LsStatusMsg += LobjCon.OutputParameters[1].Value.ToString();
                        else
                            LsStatusMsg += "|" + LobjCon.OutputParameters[1].Value.ToString().ToLower();
                    }
                }
                else
                {
                    // For method 1, only a failure writes LsStatusMsg, from the output parameter
                    // at index 1. On success the caller's value is kept.
                    if (LobjCon.ReturnStatus != 0)
                    {
                        LsStatusMsg = LobjCon.OutputParameters[1].Value.ToString();
                    }
                }
                // Both methods pass the result through ReNameLockTable without a lock-table list.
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
        /// Three method ids each load a dialog's data. Their element counts differ, so the caller
        /// must match LobjParam to the id it passes.
        /// </summary>
        public System.Data.DataSet LoadDlgData(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID, ref string LsErrorCode, ref string LsErrorMsg)
        {
            String[] saLockTables = null;
            DataSet dsResult = null;
            try
            {
                FobjCommon.WriteLog("LoadDlgData()");

                dsResult = new DataSet();

                LobjCon.CommandType = CommandType.StoredProcedure;

                switch (LiMethodID)
                {
                    // Method 0 needs two elements: a process flag at index 0 and a user id at
                    // index 1. Both are bound as NText.
                    case 0:
                        LobjCon.SpName = "backprocdb..fb27_loaddata";
                        FobjCommon.AddParameters(ref LobjCon, "@process_flag", LobjParam[0], SqlDbType.NText);
                        // Here and in the other cases, the property id comes from the connection
                        // itself and not from the logging parameters.
                        FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@user_id", LobjParam[1], SqlDbType.NText);
                        break;
                    // Method 1 needs thirteen elements, indexes 0 to 12. None of them is optional,
                    // and the lock XML at index 9 is always sent.
                    case 1:
                        LobjCon.SpName = "backprocdb..fb27_LoadDlg";
                        FobjCommon.AddParameters(ref LobjCon, "@till_date", LobjParam[0], SqlDbType.DateTime);
                        FobjCommon.AddParameters(ref LobjCon, "@rest_code", LobjParam[1], SqlDbType.Char);
                        FobjCommon.AddParameters(ref LobjCon, "@fbt_ind", LobjParam[2], SqlDbType.Char);
                        FobjCommon.AddParameters(ref LobjCon, "@store_id", LobjParam[3], SqlDbType.Char);
                        FobjCommon.AddParameters(ref LobjCon, "@dept_id", LobjParam[4], SqlDbType.Char);
                        FobjCommon.AddParameters(ref LobjCon, "@user_id", LobjParam[5], SqlDbType.Char);
                        FobjCommon.AddParameters(ref LobjCon, "@auto_post_flag", LobjParam[6], SqlDbType.Char);
                        FobjCommon.AddParameters(ref LobjCon, "@process_flag", LobjParam[7], SqlDbType.Char);
                        FobjCommon.AddParameters(ref LobjCon, "@select_for_rpt", LobjParam[8], SqlDbType.Char);
                        FobjCommon.AddParameters(ref LobjCon, "@xmllock", LobjParam[9], SqlDbType.NText);
                        FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, SqlDbType.NVarChar);
                        // The error-code output is registered between inputs, and the three inputs
                        // after it still bind from indexes 10 to 12.
                        FobjCommon.AddParameters(ref LobjCon, "@errorCode", "", ParameterDirection.Output, SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@show_summery", LobjParam[10], SqlDbType.Char);
                        FobjCommon.AddParameters(ref LobjCon, "@include_zero_qty_items", LobjParam[11], SqlDbType.Char);
                        FobjCommon.AddParameters(ref LobjCon, "@qty_ind", LobjParam[12], SqlDbType.Char);
                        break;
                    // Method 2 needs seven elements, ending with the page value at index 6, which
                    // is bound as NVarChar.
                    case 2:
                        LobjCon.SpName = "backprocdb..fb27_LoadDlg_saledate_wise_depleted_qty";
                        FobjCommon.AddParameters(ref LobjCon, "@sale_date", LobjParam[0], SqlDbType.DateTime);
                        FobjCommon.AddParameters(ref LobjCon, "@processed_flag", LobjParam[1], SqlDbType.Char);
                        FobjCommon.AddParameters(ref LobjCon, "@pos_outlet_id", LobjParam[2], SqlDbType.Char);
                        FobjCommon.AddParameters(ref LobjCon, "@store_id", LobjParam[3], SqlDbType.Char);
                        FobjCommon.AddParameters(ref LobjCon, "@dept_id", LobjParam[4], SqlDbType.Char);
                        FobjCommon.AddParameters(ref LobjCon, "@item_id", LobjParam[5], SqlDbType.Char);
                        FobjCommon.AddParameters(ref LobjCon, "@page", LobjParam[6], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, SqlDbType.NVarChar);
                        break;
                    default:
                        break;
                }

                FobjCommon.Execute(ref LobjCon, ref dsResult);
                // Methods 0 and 2 register no output, so their failure code is the return status.
                if (LobjCon.ReturnStatus != 0)
                    LsErrorCode = LobjCon.OutputParameters.Count > 1 ? LobjCon.OutputParameters[1].Value.ToString() : LobjCon.ReturnStatus.ToString();
                // saLockTables stays null, so ReNameLockTable receives no table names here.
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
