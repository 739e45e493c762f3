/*
 * Data-access class for a POS sale screen in which one stored procedure, fb24q_LoadSave, serves
 * both reading and saving. The @select_flag value separates the two. LoadDlgData sends 'S' with
 * the sale date, menu, outlet, meal type and lock XML, then names four returned tables. The array
 * SaveXMLData sends 'U' with the same key values plus data and transaction-log XML, then returns a
 * two-part status. Both go through the shared helper in the same order: stored-procedure mode,
 * parameters, Execute, status, table renaming. The other IDAL members return null or false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using BELVANO.WISHDB;
using BELVANO.WISHCommonFunction;
namespace BELVANO.FNBDAL
{
    public class clsFB24POSSale:IDAL
    {
        /// <summary>
        /// Shared helper set by the constructor and used by both working methods.
        /// </summary>
        clsCommonFunctions FobjCommon=null;
        public clsFB24POSSale(object[] LobjLogParam)
		{
			try
			{
				FobjCommon = new clsCommonFunctions(LobjLogParam, "FNBDAL.clsFB24POSSale.cs");
			}
			catch (Exception Ex)
			{
				throw Ex;
			}
			finally
			{
			}
		}

        public DataSet LoadBrwData(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID, ref string LsErrorCode, ref string LsErrorMsg)
        {
            return null;
        }

        /// <summary>
        /// Single-string save overload. It returns false without running a command.
        /// </summary>
        public bool SaveXMLData(DBActivity LobjCon, int LiMethodID, string LsXmlData, int LiRowCount, string LsTaxXML,ref string LsStatusMsg)
        {
           
            return false;
        }

        /// <summary>
        /// LsXmlData needs at least six entries, with XML bodies at indexes 4 and 5. LiMethodID is
        /// not read. On failure the error is logged and rethrown.
        /// </summary>
        public DataSet SaveXMLData(DBActivity LobjCon, int LiMethodID, string[] LsXmlData,ref string LsStatusMsg)
        {
            DataSet LdsResult = null;
            try
            {
                FobjCommon.WriteLog("SaveXMLData()");
                LdsResult = new DataSet();
                LobjCon.CommandType = CommandType.StoredProcedure;
                         

                    LobjCon.SpName = "backprocdb..fb24q_LoadSave";
                    // Indexes 0 to 3 line up with LoadDlgData's LobjParam 0 to 3, so both paths
                    // address the same sale by the same keys.
                    FobjCommon.AddParameters(ref LobjCon, "@sale_date", LsXmlData[0], SqlDbType.DateTime);
                    FobjCommon.AddParameters(ref LobjCon, "@menu_id", LsXmlData[1], SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@pos_outlet_id", LsXmlData[2], SqlDbType.NVarChar);                 
                    FobjCommon.AddParameters(ref LobjCon, "@meal_type", LsXmlData[3], SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@xmldata", LsXmlData[4], SqlDbType.NText);                
                    FobjCommon.AddParameters(ref LobjCon, "@xmltranslog", LsXmlData[5], SqlDbType.NText);
                    // The fixed 'U' is the only value distinguishing this call from LoadDlgData's,
                    // which sends 'S' to the same procedure.
                    FobjCommon.AddParameters(ref LobjCon, "@select_flag", "U", SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon,"@property_id",LobjCon.PropertyId,SqlDbType.NVarChar);
                    // This is the single output parameter here, read back after Execute.
                    FobjCommon.AddParameters(ref LobjCon, "@status", "", ParameterDirection.Output, SqlDbType.VarChar);

                    FobjCommon.Execute(ref LobjCon, ref LdsResult);
                    // Two pipe-separated parts: for example, return status 0 and output 'OK' give
                    // '0|OK'. There is no third part as in fb06q_Save's status.
                    LsStatusMsg = Convert.ToString(LobjCon.ReturnStatus)+"|"+
                                  Convert.ToString(LobjCon.OutputParameters[1].Value);
                    // No name list is passed here, unlike the four names used when loading.
                    LdsResult = FobjCommon.ReNameLockTable(LdsResult, null);
                
            }
            catch (Exception Ex)
            {
                FobjCommon.WriteLog("SaveXMLData()", Ex.Source.ToString(), Ex.Message.ToString());
                throw Ex;
            }
            finally
            {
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

        public DataSet LoadDlgData(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID, ref string LsErrorCode, ref string LsErrorMsg)
        {
            DataSet LdsResult = null;
            string[] LsTableNameList=null;

            try
            {
                FobjCommon.WriteLog("LoadDlgData()");


                // Names for ReNameLockTable in result order: three lookup lists come before
                // Details.
                LsTableNameList =new string[4];
                LsTableNameList[0] = "rest_code";
                LsTableNameList[1] = "menu_id";
                LsTableNameList[2] = "meal_type";
                LsTableNameList[3] = "Details";
             

                 LdsResult = new DataSet();
                LobjCon.CommandType = CommandType.StoredProcedure;
               
                    LobjCon.SpName = "backprocdb..fb24q_LoadSave";
                    FobjCommon.AddParameters(ref LobjCon, "@sale_date", LobjParam[0], SqlDbType.DateTime);
                    FobjCommon.AddParameters(ref LobjCon, "@menu_id", LobjParam[1], SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@pos_outlet_id", LobjParam[2], SqlDbType.NVarChar);                 
                    FobjCommon.AddParameters(ref LobjCon, "@meal_type", LobjParam[3], SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@xmllock", LobjParam[4], SqlDbType.NText);
                
                   // The 'S' flag marks this as the read path of the shared procedure.
                   FobjCommon.AddParameters(ref LobjCon, "@select_flag", "S", SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon,"@property_id",LobjCon.PropertyId,SqlDbType.NVarChar);
                    FobjCommon.Execute(ref LobjCon, ref LdsResult);
                    // LsErrorCode carries only the return status, with no pipe-separated part.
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
