/*
 * Data-access class for a refresh-cost screen that hands requests to two stored procedures.
 * LoadDlgData runs fb06q_LoadDlg with seventeen caller values plus the connection's property id,
 * then names the returned tables. The string-array SaveXMLData runs fb06q_Save with twelve values
 * and packs the outcome into a pipe-separated status string. Both methods follow one pattern
 * through the shared helper: set stored-procedure mode, add parameters, call Execute, read the
 * return status, then pass the DataSet through ReNameLockTable. The remaining IDAL members return
 * null or false without running any command.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using BELVANO.WISHDB;
using BELVANO.WISHCommonFunction;
namespace BELVANO.FNBDAL
{
    public class clsFB06RefreshCost:IDAL
    {
    
       /// <summary>
       /// Shared helper created once in the constructor. Every logging, parameter and execute call
       /// in this class goes through it, so the methods rely on construction having succeeded.
       /// </summary>
       clsCommonFunctions FobjCommon=null;
        public clsFB06RefreshCost(object[] LobjLogParam)
		{
			try
			{
				// The second argument labels this class in log entries written through the helper.
				FobjCommon = new clsCommonFunctions(LobjLogParam, "FNBDAL.clsFB06RefreshCost.cs");
			}
			catch (Exception Ex)
			{
				// A construction failure propagates to the caller, so no instance exists with a
				// null helper.
				throw Ex;
			}
			finally
			{
			}
		}

        /// <summary>
        /// Not used by this screen. It returns null and leaves the ref error values as the caller
        /// passed them.
        /// </summary>
        public DataSet LoadBrwData(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID, ref string LsErrorCode, ref string LsErrorMsg)
        {
            return null;
        }

        /// <summary>
        /// Single-string save overload. It returns false without building or executing a command.
        /// </summary>
        public bool SaveXMLData(DBActivity LobjCon, int LiMethodID, string LsXmlData, int LiRowCount, string LsTaxXML,ref string LsStatusMsg)
        {
            return false;
        }

        /// <summary>
        /// Saves through fb06q_Save. LsXmlData must hold at least twelve entries in the fixed order
        /// bound below; a shorter array throws IndexOutOfRangeException before Execute runs.
        /// LiMethodID is not read. On success LsStatusMsg gets a three-part status and the renamed
        /// DataSet is returned. On failure the error is logged and rethrown.
        /// </summary>
        public DataSet SaveXMLData(DBActivity LobjCon, int LiMethodID, string[] LsXmlData,ref string LsStatusMsg)
        {
             DataSet LdsResult = null;
            try
            {
                FobjCommon.WriteLog("SaveXMLData()");
                LdsResult = new DataSet();
                // This marks SpName as a procedure name rather than command text, so it must be
                // set before Execute.
                LobjCon.CommandType = CommandType.StoredProcedure;
                         

                LobjCon.SpName = "backprocdb..fb06q_Save";
                    // Array positions map one-to-one to parameter names. Reordering or inserting
                    // an element on the caller's side means this list must change with it.
                    FobjCommon.AddParameters(ref LobjCon, "@recipe_group", LsXmlData[0], SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@recipe_id", LsXmlData[1], SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@fbt_flag", LsXmlData[2], SqlDbType.NVarChar);                 
                    FobjCommon.AddParameters(ref LobjCon, "@process", LsXmlData[3], SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@comment", LsXmlData[4], SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@item_code", LsXmlData[5], SqlDbType.NVarChar);                
                    FobjCommon.AddParameters(ref LobjCon, "@recipe_item_flag", LsXmlData[6], SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@select_pos_recipe", LsXmlData[7], SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@user_id", LsXmlData[8], SqlDbType.NVarChar);
                    // Index 9 arrives as a string but is bound with a DateTime type, so its text
                    // must be convertible to a date.
                    FobjCommon.AddParameters(ref LobjCon, "@date_business", LsXmlData[9], SqlDbType.DateTime);
                    FobjCommon.AddParameters(ref LobjCon, "@xmltranslog", LsXmlData[10], SqlDbType.NText);
                    FobjCommon.AddParameters(ref LobjCon, "@ingredient_update", LsXmlData[11], SqlDbType.NVarChar);
                    // The property id comes from the connection object, not from the caller's
                    // array. This scopes every save to the connection's property.
                    FobjCommon.AddParameters(ref LobjCon,"@property_id",LobjCon.PropertyId,SqlDbType.NVarChar);
                    // Both output parameters start empty and are read back from the connection
                    // after Execute.
                    FobjCommon.AddParameters(ref LobjCon, "@status", "", ParameterDirection.Output, SqlDbType.VarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@return_code", "", ParameterDirection.Output, SqlDbType.VarChar);

                    FobjCommon.Execute(ref LobjCon, ref LdsResult);
                    // The status is built from three pipe-separated parts: the return status, then
                    // positions 1 and 2 of the connection's output-parameter list. For example,
                    // status 0 with outputs 'OK' and '5' gives '0|OK|5'.
                    LsStatusMsg = Convert.ToString(LobjCon.ReturnStatus)+"|"+
                                  Convert.ToString(LobjCon.OutputParameters[1].Value)
                                    +"|"+ Convert.ToString(LobjCon.OutputParameters[2].Value) ;
                    // No table-name list is supplied here, unlike LoadDlgData, which passes three
                    // names.
                    LdsResult = FobjCommon.ReNameLockTable(LdsResult, null);
                
            }
            catch (Exception Ex)
            {
                // The method name, source and message are logged before the rethrow, so a failure
                // is both recorded and surfaced to the caller.
                FobjCommon.WriteLog("SaveXMLData()", Ex.Source.ToString(), Ex.Message.ToString());
                throw Ex;
            }
            finally
            {
                // This only clears the local parameter; the caller's DBActivity reference is
                // unaffected.
                LobjCon = null;
            }
            return LdsResult;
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
        /// Loads the dialog grid through fb06q_LoadDlg. LobjParam needs at least seventeen entries
        /// (0 to 16): 0 and 1 are paging values, 2 to 5 are filter and sort text, and 13 is lock
        /// XML. LiMethodID and LsErrorMsg are not used. LsErrorCode receives only the return
        /// status.
        /// </summary>
        public DataSet LoadDlgData(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID, ref string LsErrorCode, ref string LsErrorMsg)
        {
            DataSet LdsResult = null;
            string[] LsTableNameList=null;

            try
            {
                FobjCommon.WriteLog("LoadDlgData()");

                // These are the names handed to ReNameLockTable for the procedure's result tables,
                // in this order.
                LsTableNameList =new string[3];
                LsTableNameList[0] = "Details";
                LsTableNameList[1] = "DetailsCount";
                LsTableNameList[2] = "Permission";
             
            LdsResult = new DataSet();
                LobjCon.CommandType = CommandType.StoredProcedure;
               
                    LobjCon.SpName = "backprocdb..fb06q_LoadDlg";
                    FobjCommon.AddParameters(ref LobjCon, "@pageindex", LobjParam[0], SqlDbType.Int);
                    FobjCommon.AddParameters(ref LobjCon, "@pagesize", LobjParam[1], SqlDbType.Int);
                    FobjCommon.AddParameters(ref LobjCon, "@conditionfield", LobjParam[2], SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@pagecondition", LobjParam[3], SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@sortcondition", LobjParam[4], SqlDbType.NVarChar);                 
                    FobjCommon.AddParameters(ref LobjCon, "@sortorder", LobjParam[5], SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@show_refresh_cost", LobjParam[6], SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@recipe_group", LobjParam[7], SqlDbType.NVarChar);                
                    FobjCommon.AddParameters(ref LobjCon, "@recipe_id", LobjParam[8], SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@fbt_flag", LobjParam[9], SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@user_id", LobjParam[10], SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@vo_project", LobjParam[11], SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@vo_form", LobjParam[12], SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@xmllock", LobjParam[13], SqlDbType.NText);
                    FobjCommon.AddParameters(ref LobjCon, "@item_code", LobjParam[14], SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@recipe_item_flag", LobjParam[15], SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@select_pos_recipe", LobjParam[16], SqlDbType.NVarChar);
                                     
               
                    // This is added last and taken from the connection, the same as in
                    // SaveXMLData.
                    FobjCommon.AddParameters(ref LobjCon,"@property_id",LobjCon.PropertyId,SqlDbType.NVarChar);
                    FobjCommon.Execute(ref LobjCon, ref LdsResult);
                    // Only the return status is reported, because this call declares no output
                    // parameters.
                    LsErrorCode = Convert.ToString(LobjCon.ReturnStatus);
                    LdsResult = FobjCommon.ReNameLockTable(LdsResult, LsTableNameList);
                
            }
            catch (Exception Ex)
            {
                FobjCommon.WriteLog("LoadDlgData()", Ex.Source.ToString(), Ex.Message.ToString());
                throw Ex;
            }
            finally
            {
                LobjCon = null;
            }
            return LdsResult;
        }
    }
}
