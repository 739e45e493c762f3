/*
 * Data-access class for a cost-statistics view. Its only working member, LoadDlgData, calls
 * fb07q_LoadDlg and labels the returned tables. The caller's parameter array, LiMethodID and the
 * connection's property id become procedure parameters. After Execute, the return status goes to
 * LsErrorCode and the DataSet passes through ReNameLockTable with a name list chosen by
 * LiMethodID. Every other IDAL member returns null or false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using BELVANO.WISHDB;
using BELVANO.WISHCommonFunction;
namespace BELVANO.FNBDAL
{
    public class clsFB07CostStatistics:IDAL
    {
        /// <summary>
        /// Shared helper set by the constructor. Every logging, parameter and execute call in
        /// LoadDlgData goes through it.
        /// </summary>
        clsCommonFunctions FobjCommon=null;
        
        public clsFB07CostStatistics(object[] LobjLogParam)
		{
			try
			{
				FobjCommon = new clsCommonFunctions(LobjLogParam, "FNBDAL.clsFB07CostStatistics.cs");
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

        public bool SaveXMLData(DBActivity LobjCon, int LiMethodID, string LsXmlData, int LiRowCount, string LsTaxXML,ref string LsStatusMsg)
        {
            return false;


        }

        /// <summary>
        /// Array save overload. It returns null, so this class performs no saves.
        /// </summary>
        public DataSet SaveXMLData(DBActivity LobjCon, int LiMethodID, string[] LsXmlData,ref string LsStatusMsg)
        {
            return null;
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
            string[] LsTableNameList = null;

            try
            {
                FobjCommon.WriteLog("LoadDlgData()");
                // IDs below 2 (for example 0 or 1) get seven names; 2 and above get five. The two
                // lists differ only by the leading TreeMenuID and TreeMenuGroup entries, so the
                // short list matches a result without the tree-menu tables.
                if (LiMethodID < 2)
                {
                    LsTableNameList = new string[7];
                    LsTableNameList[0] = "TreeMenuID";
                    LsTableNameList[1] = "TreeMenuGroup";
                    LsTableNameList[2] = "POSItemDetails";
                    LsTableNameList[3] = "POSItemDetailsCount";
                    LsTableNameList[4] = "TransData";
                    LsTableNameList[5] = "TransDataCount";
                    LsTableNameList[6] = "Chart";
                }
                else
                {
                    LsTableNameList = new string[5];
                    LsTableNameList[0] = "POSItemDetails";
                    LsTableNameList[1] = "POSItemDetailsCount";
                    LsTableNameList[2] = "TransData";
                    LsTableNameList[3] = "TransDataCount";
                    LsTableNameList[4] = "Chart";
                }
                LdsResult = new DataSet();
                LobjCon.CommandType = CommandType.StoredProcedure;
               
                LobjCon.SpName = "backprocdb..fb07q_LoadDlg";
                // Every parameter here is added by name in one fixed sequence for both ID ranges;
                // only the name list depends on LiMethodID.
                FobjCommon.AddParameters(ref LobjCon, "@pageindex", LobjParam[0], SqlDbType.Int);
                FobjCommon.AddParameters(ref LobjCon, "@pagesize", LobjParam[1], SqlDbType.Int);
                FobjCommon.AddParameters(ref LobjCon, "@conditionfield", LobjParam[2], SqlDbType.NVarChar);
                FobjCommon.AddParameters(ref LobjCon, "@pagecondition", LobjParam[3], SqlDbType.NVarChar);
                FobjCommon.AddParameters(ref LobjCon, "@sortcondition", LobjParam[4], SqlDbType.NVarChar);
                FobjCommon.AddParameters(ref LobjCon, "@sortorder", LobjParam[5], SqlDbType.NVarChar);
                // This is a second page size for the transaction data, separate from @pagesize at
                // index 1.
                FobjCommon.AddParameters(ref LobjCon, "@pagesize_trans", LobjParam[6], SqlDbType.Int);
                FobjCommon.AddParameters(ref LobjCon, "@start_date", LobjParam[7], SqlDbType.DateTime);
                FobjCommon.AddParameters(ref LobjCon, "@rest_code", LobjParam[8], SqlDbType.NVarChar);
                FobjCommon.AddParameters(ref LobjCon, "@menu_id", LobjParam[9], SqlDbType.NVarChar);
                FobjCommon.AddParameters(ref LobjCon, "@pos_group", LobjParam[10], SqlDbType.NVarChar);
                FobjCommon.AddParameters(ref LobjCon, "@item_code", LobjParam[11], SqlDbType.NVarChar);
                // The target cost percentage is bound as Float, so index 12 must hold a numeric
                // value.
                FobjCommon.AddParameters(ref LobjCon, "@target_cost_perc", LobjParam[12], SqlDbType.Float);
                FobjCommon.AddParameters(ref LobjCon, "@date_business", LobjParam[13], SqlDbType.DateTime);                
                FobjCommon.AddParameters(ref LobjCon, "@calltype", LobjParam[14], SqlDbType.NVarChar);
                // The user id comes from index 17, skipping 15 and 16, and is bound as Char rather
                // than NVarChar.
                FobjCommon.AddParameters(ref LobjCon, "@user_id", LobjParam[17], SqlDbType.Char);
                // The method ID is forwarded under this parameter name, so the procedure receives
                // the same value that chose the name list above.
                FobjCommon.AddParameters(ref LobjCon, "@propgram_id", LiMethodID, SqlDbType.Int);
                FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, SqlDbType.NVarChar);
                FobjCommon.Execute(ref LobjCon, ref LdsResult);
                // Only the return status is reported; no output parameters are declared.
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
