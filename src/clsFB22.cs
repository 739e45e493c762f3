/*
 * Calls stored procedures in the backprocdb database through a DBActivity connection, as the IDAL
 * methods for browsing, loading dialog data, saving XML data and deleting records. Each working
 * method picks a procedure by LiMethodID and binds the elements of LobjParam to named parameters
 * by position. It then adds the property id and usually an @errorCode output, and runs the command
 * through the shared clsCommonFunctions helper. Before binding, LoadBrwData, DeleteRecord and
 * LoadDlgData reload FsPropertyID from element 1 of the helper's LogParameters. After the call,
 * the connection's ReturnStatus and output parameters are turned into error or status text for the
 * caller.
 */
#region NameSpaces

using System;
using System.Data;
using BELVANO.WISHCommonFunction;
using BELVANO.WISHDB;

#endregion NameSpaces

namespace BELVANO.FNBDAL
{
    /// <summary>
    /// Each working method follows the same order: write a log entry, set the command type, choose
    /// the procedure and bind its parameters, execute, then read ReturnStatus.
    /// </summary>
    public class clsFB22 : IDAL
    {
        #region Global Variables

        /// <summary>
        /// Written in front of each output error code that DeleteRecord appends to LsErrorCode, so
        /// that several codes in one string stay apart.
        /// </summary>
        private const char FcDivider = '|';
        /// <summary>
        /// Built once in the constructor from the caller's log parameters. Every method uses it to
        /// log, bind parameters and execute.
        /// </summary>
        private clsCommonFunctions FobjCommon = null;
        /// <summary>
        /// Shared by the methods, but each method that binds it first overwrites it from the log
        /// parameters. A value from an earlier call is therefore never sent.
        /// </summary>
        private string FsPropertyID = null;

        #endregion Global Variables

        public clsFB22(object[] LobjLogParam)
        {
            // The file tag passed here is how log entries written by this class are identified.
            this.FobjCommon = new clsCommonFunctions(LobjLogParam, "FNBDAL.clsFB22.cs");
        }

        /// <summary>
        /// Only method id 1 binds anything here. It needs at least ten LobjParam elements: page
        /// index and size, condition field, page condition, sort condition, sort order, the recipe
        /// item flag, the item code, the POS recipe selector and the user id.
        /// </summary>
        public System.Data.DataSet LoadBrwData(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID, ref string LsErrorCode, ref string LsErrorMsg)
        {
            DataSet dsResult = null;
            try
            {
                FobjCommon.WriteLog("LoadBrwData()");

                dsResult = new DataSet();

                // LogParameters must be an object[] with at least two elements, or the cast or the
                // index throws. The exception is then logged and rethrown below.
                FsPropertyID = ((object[])FobjCommon.LogParameters)[1].ToString();

                // The command type is set before the switch, so every branch runs as a stored
                // procedure.
                LobjCon.CommandType = CommandType.StoredProcedure;
                switch (LiMethodID)
                {
                    case 1:
                        LobjCon.SpName = "backprocdb..fb22_LoadBrw";
                        FobjCommon.AddParameters(ref LobjCon, "@pageindex", LobjParam[0], SqlDbType.Int);
                        FobjCommon.AddParameters(ref LobjCon, "@pagesize", LobjParam[1], SqlDbType.Int);
                        FobjCommon.AddParameters(ref LobjCon, "@conditionfield", LobjParam[2], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@pagecondition", LobjParam[3], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@sortcondition", LobjParam[4], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@sortorder", LobjParam[5], SqlDbType.NVarChar);
                        // If the flag's text is empty or all blanks, the parameter is not added
                        // and the procedure gets no value for it. A null element throws here
                        // instead, because ToString is called on it.
                        if (LobjParam[6].ToString().Trim() != "")
                            FobjCommon.AddParameters(ref LobjCon, "@recipe_item_flag", LobjParam[6], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@item_code", LobjParam[7], SqlDbType.NChar);
                        // Same rule as the recipe item flag: blank text means the parameter is
                        // left out.
                        if (LobjParam[8].ToString().Trim() != "")
                            FobjCommon.AddParameters(ref LobjCon, "@select_pos_recipe", LobjParam[8], SqlDbType.NChar);
                        FobjCommon.AddParameters(ref LobjCon, "@user_id", LobjParam[9], SqlDbType.Char);
                        FobjCommon.AddParameters(ref LobjCon, "@property_id", FsPropertyID, SqlDbType.NVarChar);
                        // This output parameter is registered after all the inputs, and the
                        // procedure fills it.
                        FobjCommon.AddParameters(ref LobjCon, "@errorCode", "", ParameterDirection.Output, SqlDbType.VarChar);
                        break;
                    default:
                        break;
                }
                // The DataSet is returned as Execute filled it. LsErrorCode and LsErrorMsg keep
                // the values the caller passed in.
                FobjCommon.Execute(ref LobjCon, ref dsResult);

            }
            catch (Exception ex)
            {
                // The source and message are logged, and then the same exception goes back to the
                // caller.
                FobjCommon.WriteLog("LoadBrwData()", ex.Source.ToString(), ex.Message.ToString());
                throw (ex);
            }
            finally { }
            return dsResult;
        }

        public bool SaveXMLData(DBActivity LobjCon, int LiMethodID, string LsXmlData, int LiRowCount, string LsTaxXML, ref string LsStatusMsg)
        {
            return false;
        }

        /// <summary>
        /// LiMethodID is not used here: FB22_Save always runs. LsXmlData needs at least two
        /// elements, the header XML at index 0 and the detail XML at index 1.
        /// </summary>
        public DataSet SaveXMLData(DBActivity LobjCon, int LiMethodID, string[] LsXmlData, ref string LsStatusMsg)
        {
            DataSet dsResult = null;
            try
            {
                FobjCommon.WriteLog("SaveXMLData()");
                dsResult = new DataSet();
                LobjCon.CommandType = CommandType.StoredProcedure;

                LobjCon.SpName = "backprocdb..FB22_Save";
                FobjCommon.AddParameters(ref LobjCon, "@xmlHeaderData", LsXmlData[0], SqlDbType.NText);
                FobjCommon.AddParameters(ref LobjCon, "@xmlData", LsXmlData[1], SqlDbType.NText);
                FobjCommon.AddParameters(ref LobjCon, "@errorCode", "", ParameterDirection.Output, SqlDbType.VarChar);
                FobjCommon.Execute(ref LobjCon, ref dsResult);
                // On a non-zero ReturnStatus, the message comes from the output parameter at index
                // 1. On zero, LsStatusMsg is left as the caller passed it.
                if (LobjCon.ReturnStatus != 0)
                {
                    LsStatusMsg = LobjCon.OutputParameters[1].Value.ToString();
                }
                // ReNameLockTable gets no lock-table list here, unlike the LoadDlgData methods.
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

        /// <summary>
        /// Only method id 0 binds parameters. It needs three LobjParam elements: the recipe id, the
        /// user id and a business date that can be bound as DateTime.
        /// </summary>
        public bool DeleteRecord(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID, ref string LsErrorCode, ref string LsErrorMsg)
        {
            bool blnResult = false;
            try
            {
                FobjCommon.WriteLog("DeleteRecord()");

                LobjCon.CommandType = CommandType.StoredProcedure;

                // The property id is reloaded here, because DeleteRecord can be called without any
                // earlier load.
                FsPropertyID = ((object[])FobjCommon.LogParameters)[1].ToString();

                switch (LiMethodID)
                {
                    case 0:
                        LobjCon.SpName = "backprocdb..FB22_Delete";
                        FobjCommon.AddParameters(ref LobjCon, "@recipe_id", LobjParam[0], SqlDbType.Char);
                        FobjCommon.AddParameters(ref LobjCon, "@user_id", LobjParam[1], SqlDbType.Char);
                        FobjCommon.AddParameters(ref LobjCon, "@date_bussiness", LobjParam[2], SqlDbType.DateTime);
                        FobjCommon.AddParameters(ref LobjCon, "@property_id", FsPropertyID, SqlDbType.Char);
                        FobjCommon.AddParameters(ref LobjCon, "@errorCode", "", ParameterDirection.Output, SqlDbType.VarChar);
                        break;
                    default:
                        break;
                }

                // The boolean from Execute is replaced just below, so only ReturnStatus decides
                // the result.
                blnResult = FobjCommon.Execute(ref LobjCon);

                // Only a positive ReturnStatus counts as a failure. Zero or a negative value
                // returns true.
                if (LobjCon.ReturnStatus > 0)
                {
                    blnResult = false;
                    if (LobjCon.OutputParameters.Count > 0)
                    {
                        // Appends rather than overwrites. For example, if LsErrorCode is "E1" and
                        // the output value is "X", the result is "E1|X"; the char plus string
                        // gives "|X".
                        LsErrorCode += FcDivider + LobjCon.OutputParameters[1].Value.ToString();
                    }
                }
                else
                {
                    blnResult = true;
                }
            }
            catch (Exception ex)
            {
                FobjCommon.WriteLog("DeleteRecord()", ex.Source.ToString(), ex.Message.ToString());
                throw (ex);
            }
            finally { }
            return blnResult;
        }

        /// <summary>
        /// Method ids 0 to 4 each pick a different procedure and set of parameters. After the call,
        /// a non-zero ReturnStatus is mapped into LsErrorCode.
        /// </summary>
        public System.Data.DataSet LoadDlgData(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID, ref string LsErrorCode, ref string LsErrorMsg)
        {
            String[] saLockTables = null;
            DataSet dsResult = null;
            try
            {
                FobjCommon.WriteLog("LoadDlgData()");

                dsResult = new DataSet();

                FsPropertyID = ((object[])FobjCommon.LogParameters)[1].ToString();
                LobjCon.CommandType = CommandType.StoredProcedure;

                switch (LiMethodID)
                {
                    case 0:
                        LobjCon.SpName = "backprocdb..FB22_LoadDlg";
                        // When the recipe id or the lock XML is blank, it is not sent. This lets
                        // the same procedure run with or without a recipe and lock data.
                        if (LobjParam[0].ToString().Trim() != "")
                            FobjCommon.AddParameters(ref LobjCon, "@recipe_id", LobjParam[0], SqlDbType.Char);
                        if (LobjParam[1].ToString().Trim() != "")
                            FobjCommon.AddParameters(ref LobjCon, "@xmllock", LobjParam[1], SqlDbType.NText);
                        FobjCommon.AddParameters(ref LobjCon, "@actionmode", LobjParam[2], SqlDbType.Char);
                        FobjCommon.AddParameters(ref LobjCon, "@property_id", FsPropertyID, SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@errorCode", "", ParameterDirection.Output, SqlDbType.NVarChar);
                        break;
                    // Method 1 needs two elements: an option and a program code.
                    case 1:
                        LobjCon.SpName = "backprocdb..FB22_AddRecipeItem";
                        FobjCommon.AddParameters(ref LobjCon, "@option", LobjParam[0], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@program_code", LobjParam[1], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@property_id", FsPropertyID, SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@errorCode", "", ParameterDirection.Output, SqlDbType.NVarChar);
                        break;
                    // Method 2 needs twelve elements. The item code at index 6 and the pack id at
                    // index 11 are left out when blank; every other element is always bound.
                    case 2:
                        LobjCon.SpName = "backprocdb..fb20_LoadDlg";
                        FobjCommon.AddParameters(ref LobjCon, "@PageIndex", LobjParam[0], SqlDbType.Int);
                        FobjCommon.AddParameters(ref LobjCon, "@PageSize", LobjParam[1], SqlDbType.Int);
                        FobjCommon.AddParameters(ref LobjCon, "@ConditionField", LobjParam[2], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@PageCondition", LobjParam[3], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@SortCondition", LobjParam[4], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@SortOrder", LobjParam[5], SqlDbType.NVarChar);
                        if (LobjParam[6].ToString().Trim() != "")
                            FobjCommon.AddParameters(ref LobjCon, "@item_code", LobjParam[6], SqlDbType.Char);
                        FobjCommon.AddParameters(ref LobjCon, "@item_desc", LobjParam[7], SqlDbType.Char);
                        FobjCommon.AddParameters(ref LobjCon, "@fbt_flag", LobjParam[8], SqlDbType.Char);
                        FobjCommon.AddParameters(ref LobjCon, "@option", LobjParam[9], SqlDbType.Char);
                        FobjCommon.AddParameters(ref LobjCon, "@browser", LobjParam[10], SqlDbType.Char);
                        if (LobjParam[11].ToString().Trim() != "")
                            FobjCommon.AddParameters(ref LobjCon, "@pack_id", LobjParam[11], SqlDbType.Char);
                        FobjCommon.AddParameters(ref LobjCon, "@property_id", FsPropertyID, SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@errorCode", "", ParameterDirection.Output, SqlDbType.NVarChar);
                        break;
                    // Method 3 takes the same six paging and sorting elements as method 2, then an
                    // optional recipe id at index 6.
                    case 3:
                        LobjCon.SpName = "backprocdb..fb20_Loadrecipedtls";
                        FobjCommon.AddParameters(ref LobjCon, "@PageIndex", LobjParam[0], SqlDbType.Int);
                        FobjCommon.AddParameters(ref LobjCon, "@PageSize", LobjParam[1], SqlDbType.Int);
                        FobjCommon.AddParameters(ref LobjCon, "@ConditionField", LobjParam[2], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@PageCondition", LobjParam[3], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@SortCondition", LobjParam[4], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@SortOrder", LobjParam[5], SqlDbType.NVarChar);
                        if (LobjParam[6].ToString().Trim() != "")
                            FobjCommon.AddParameters(ref LobjCon, "@recipe_id", LobjParam[6], SqlDbType.Char);
                        FobjCommon.AddParameters(ref LobjCon, "@property_id", FsPropertyID, SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@errorCode", "", ParameterDirection.Output, SqlDbType.NVarChar);
                        break;
                    // Method 4 takes the six paging and sorting elements, an optional start date
                    // at index 6 and a required recipe id at index 7. It adds no @errorCode
                    // output.
                    case 4:
                        LobjCon.SpName = "backprocdb..fb08q_02_Load";
                        FobjCommon.AddParameters(ref LobjCon, "@PageIndex", LobjParam[0], SqlDbType.Int);
                        FobjCommon.AddParameters(ref LobjCon, "@PageSize", LobjParam[1], SqlDbType.Int);
                        FobjCommon.AddParameters(ref LobjCon, "@ConditionField", LobjParam[2], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@PageCondition", LobjParam[3], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@SortCondition", LobjParam[4], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@SortOrder", LobjParam[5], SqlDbType.NVarChar);
                        if (LobjParam[6].ToString().Trim() != "")
                            FobjCommon.AddParameters(ref LobjCon, "@start_date", LobjParam[6], SqlDbType.DateTime);
                        FobjCommon.AddParameters(ref LobjCon, "@recipe_id", LobjParam[7], SqlDbType.Char);
                        FobjCommon.AddParameters(ref LobjCon, "@property_id", FsPropertyID, SqlDbType.NVarChar);
                        break;
                    default:
                        break;
                }
                FobjCommon.Execute(ref LobjCon, ref dsResult);
                // On a non-zero ReturnStatus the error code is output parameter 1, or the return
                // status itself for method 4, which registers no output.
                if (LobjCon.ReturnStatus != 0)
                {
                    LsErrorCode = LobjCon.OutputParameters.Count > 1 ? LobjCon.OutputParameters[1].Value.ToString() : LobjCon.ReturnStatus.ToString();
                }
                // saLockTables is still null at this point, so ReNameLockTable gets no table names
                // from this class.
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
