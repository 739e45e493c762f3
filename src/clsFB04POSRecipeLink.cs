/*
 * Links a point-of-sale item to a recipe through two stored procedures in backprocdb. SaveXMLData
 * copies entries of a string array, by position, into named parameters of fb04q_Save. It runs the
 * procedure through the shared clsCommonFunctions helper and reports the return status and an
 * output value as one pipe-separated string. LoadDlgData maps a fourteen-entry object array onto
 * paging, sorting, filter and lock parameters of fb04q_LoadDlg and labels the five result tables.
 * Both methods use the helper made in the constructor, and both take the property id from the
 * connection, not from the caller's array.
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
    /// File Name : clsFB04POSRecipeLink.cs
    /// Creation Date : 24 Dec 2015
    /// Description : This class is used convert data into xml format and Update into Tables
    /// </summary>
    #endregion

    public class clsFB04POSRecipeLink : IDAL
    {
        /// <summary>
        /// Shared helper for logging, adding parameters and executing. Only the constructor sets
        /// it, so every database method relies on construction having succeeded.
        /// </summary>
        private clsCommonFunctions FobjCommon = null;
        /// <summary>
        /// Hands the caller's log parameters and this file's name to the helper. Any failure is
        /// rethrown, so no instance exists without a helper.
        /// </summary>
        public clsFB04POSRecipeLink(object[] LobjLogParam)
        {
            try
            {
                FobjCommon = new clsCommonFunctions(LobjLogParam, "FNBDAL.clsFB04POSRecipeLink.cs");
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
        public System.Boolean SaveXMLData(DBActivity LobjCon, int LiMethodID, string LsXmlData, int LiRowCount, string LsTaxXML, ref string LsStatusMsg)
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
                LobjCon.SpName = "backprocdb..fb04q_Save";
                // Entries are read by position: indexes 0 to 6 and 8 are used and index 7 is
                // skipped. The array therefore needs at least nine entries, or an
                // IndexOutOfRangeException is raised before the procedure runs.
                FobjCommon.AddParameters(ref LobjCon, "@pos_item_code", LsXmlData[0], SqlDbType.NVarChar);
                FobjCommon.AddParameters(ref LobjCon, "@recipe_id", LsXmlData[1], SqlDbType.NVarChar);
                FobjCommon.AddParameters(ref LobjCon, "@user_id", LsXmlData[2], SqlDbType.NVarChar);
                FobjCommon.AddParameters(ref LobjCon, "@date_business", LsXmlData[3], SqlDbType.DateTime);
                FobjCommon.AddParameters(ref LobjCon, "@xmllock", LsXmlData[4], SqlDbType.NText);
                FobjCommon.AddParameters(ref LobjCon, "@xmltranslog", LsXmlData[5], SqlDbType.NText);
                FobjCommon.AddParameters(ref LobjCon, "@mode", LsXmlData[6], SqlDbType.NVarChar);
                // The property id comes from the connection, so whatever the caller places at
                // index 7 never reaches the procedure.
                FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, SqlDbType.NVarChar);
                FobjCommon.AddParameters(ref LobjCon, "@xmldata", LsXmlData[8], SqlDbType.NText);

                // The output parameter starts as an empty string and is filled by the procedure;
                // its value is read back after execution.
                FobjCommon.AddParameters(ref LobjCon, "@status", "", ParameterDirection.Output, SqlDbType.VarChar);
                
                FobjCommon.Execute(ref LobjCon, ref LobjDS);

                // For a return status of 1 and an output value of "done", the message becomes
                // "1|done". Convert.ToString turns a null output into an empty string, which gives
                // "1|".
                LsStatusMsg = Convert.ToString(LobjCon.ReturnStatus) + "|" + Convert.ToString(LobjCon.OutputParameters[1].Value);

                // The one-argument overload of ReNameLockTable is used here, so no table labels
                // are supplied for the save result.
                LobjDS = FobjCommon.ReNameLockTable(LobjDS);
            }
            catch (Exception LobjException)
            {
                // Logs the method name with the exception's source and message, then rethrows to
                // the caller.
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
        public System.Boolean SaveRecord(DBActivity con, DataSet ds, string SaveMode, ref string StatusMsg)
        {

            return false;
        }
        #endregion
        public DataSet SaveRecord(DBActivity LobjCon, ref object[] LobjParam, string SaveMode, ref string StatusMsg)
        {
            return null;
        }
        public System.Boolean DeleteRecord(DBActivity con, string keys, ref string StatusMsg)
        {
            return false;
        }
        public System.Boolean DeleteRecord(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID, ref string LsErrorCode, ref string LsErrorMsg)
        {
            return false;
        }
        public DataSet LoadDlgData(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID, ref string LsErrorCode, ref string LsErrorMsg)
        {
            DataSet LobjDS = null;
            string[] lstable = null;
            try
            {
                FobjCommon.WriteLog("LoadDlgData()");

                // Five labels, in the order POS, POSCount, Recipe, Ingredients, Direction, are
                // passed with the result set to ReNameLockTable below.
                lstable = new string[5];
                lstable[0] = "POS";
                lstable[1] = "POSCount";
                lstable[2] = "Recipe";
                lstable[3] = "Ingredients";
                lstable[4] = "Direction";
                

                LobjDS = new DataSet();
                LobjCon.CommandType = CommandType.StoredProcedure;
                LobjCon.SpName = "backprocdb..fb04q_LoadDlg";
                // Indexes 0 to 13 are read in order, so LobjParam must hold at least fourteen
                // entries. Index 13 carries lock XML sent as NText.
                FobjCommon.AddParameters(ref LobjCon, "@pageindex", LobjParam[0], SqlDbType.Int);
                FobjCommon.AddParameters(ref LobjCon, "@pagesize", LobjParam[1], SqlDbType.Int);
                FobjCommon.AddParameters(ref LobjCon, "@conditionfield", LobjParam[2], SqlDbType.NVarChar);
                FobjCommon.AddParameters(ref LobjCon, "@pagecondition", LobjParam[3], SqlDbType.NVarChar);
                FobjCommon.AddParameters(ref LobjCon, "@sortcondition", LobjParam[4], SqlDbType.NVarChar);
                FobjCommon.AddParameters(ref LobjCon, "@sortorder", LobjParam[5], SqlDbType.NVarChar);
                FobjCommon.AddParameters(ref LobjCon, "@rest_code", LobjParam[6], SqlDbType.NVarChar);
                FobjCommon.AddParameters(ref LobjCon, "@pos_item_desc", LobjParam[7], SqlDbType.NVarChar);
                FobjCommon.AddParameters(ref LobjCon, "@menu_id", LobjParam[8], SqlDbType.NVarChar);
                FobjCommon.AddParameters(ref LobjCon, "@pos_group", LobjParam[9], SqlDbType.NVarChar);
                FobjCommon.AddParameters(ref LobjCon, "@item_code", LobjParam[10], SqlDbType.NVarChar);
                FobjCommon.AddParameters(ref LobjCon, "@fbt_flag", LobjParam[11], SqlDbType.NVarChar);
                FobjCommon.AddParameters(ref LobjCon, "@recipe_id", LobjParam[12], SqlDbType.NVarChar);
                FobjCommon.AddParameters(ref LobjCon, "@xmllock", LobjParam[13], SqlDbType.NText);
                FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, SqlDbType.NVarChar);
                FobjCommon.Execute(ref LobjCon, ref LobjDS);
                // Only the return status is reported back, through LsErrorCode. LsErrorMsg is not
                // assigned on this path.
                LsErrorCode = LobjCon.ReturnStatus.ToString();
                LobjDS = FobjCommon.ReNameLockTable(LobjDS, lstable);
                return LobjDS;
            }
            catch (Exception LobjException)
            {
                // Logs the failure with its source and message before rethrowing, so the caller
                // still sees the exception.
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
