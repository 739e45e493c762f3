/*
 * Data-access class that serves two screens through the same methods, switching on LiMethodID. A
 * value of 0 routes to the fb31q procedures, which take a single sale date and outlet. Any other
 * value routes to the fb30q procedures, which take a date range, business date and user.
 * LoadDlgData runs the matching Load procedure with a one-name table list. SaveXMLData runs the
 * matching Save procedure and returns a 'status|output' string. Both build the call in the same
 * order: stored-procedure mode, branch parameters, property id, Execute, ReNameLockTable.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using BELVANO.WISHDB;
using BELVANO.WISHCommonFunction;
namespace BELVANO.FNBDAL
{
    public class clsFB31POSSalesForecast:IDAL
    {
        /// <summary>
        /// Shared helper set by the constructor and used by both working methods.
        /// </summary>
        clsCommonFunctions FobjCommon=null;
        public clsFB31POSSalesForecast(object[] LobjLogParam)
		{
			try
			{
				FobjCommon = new clsCommonFunctions(LobjLogParam, "FNBDAL.clsFB31POSSalesForecast.cs");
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

        public DataSet SaveXMLData(DBActivity LobjCon, int LiMethodID, string[] LsXmlData,ref string LsStatusMsg)
        {
            DataSet LdsResult = null;
            try
            {
                FobjCommon.WriteLog("SaveXMLData()");
                LdsResult = new DataSet();
                LobjCon.CommandType = CommandType.StoredProcedure;
                         

                  // Only exactly 0 selects the single-date save. For example, 1 or -1 both take
                  // the date-range branch.
                  if(LiMethodID==0)
                    {
                    LobjCon.SpName = "backprocdb..fb31q_Save";
                    FobjCommon.AddParameters(ref LobjCon, "@sale_date", LsXmlData[0], SqlDbType.DateTime);
                    FobjCommon.AddParameters(ref LobjCon, "@pos_outlet_id", LsXmlData[1], SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@xmldata", LsXmlData[2], SqlDbType.NText);
                    FobjCommon.AddParameters(ref LobjCon, "@xmltranslog", LsXmlData[3], SqlDbType.NText);
                    }
                    else
                    {
                    // Array positions differ per branch: the outlet is at index 2 here but index 1
                    // above.
                    LobjCon.SpName = "backprocdb..fb30q_Save";
                    FobjCommon.AddParameters(ref LobjCon, "@start_date", LsXmlData[0], SqlDbType.DateTime);
                    FobjCommon.AddParameters(ref LobjCon, "@end_date", LsXmlData[1], SqlDbType.DateTime);
                    FobjCommon.AddParameters(ref LobjCon, "@pos_outlet_id", LsXmlData[2], SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@date_business", LsXmlData[3], SqlDbType.DateTime);                
                    FobjCommon.AddParameters(ref LobjCon, "@user_id", LsXmlData[4], SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@rq_type", LsXmlData[5], SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@xmldata", LsXmlData[6], SqlDbType.NText);
                     }
                    // Added after the branch so both procedures receive it, and before @status so
                    // the output declaration comes last.
                    FobjCommon.AddParameters(ref LobjCon,"@property_id",LobjCon.PropertyId,SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@status", "", ParameterDirection.Output, SqlDbType.VarChar);

                    FobjCommon.Execute(ref LobjCon, ref LdsResult);
                    // For example, return status 0 and output 'Saved' give '0|Saved'.
                    LsStatusMsg = Convert.ToString(LobjCon.ReturnStatus)+"|"+
                                  Convert.ToString(LobjCon.OutputParameters[1].Value);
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


                // Both branches share this single-name list, so each procedure's result is
                // labelled Details.
                LsTableNameList =new string[1];
                LsTableNameList[0] = "Details";
             
             

                 LdsResult = new DataSet();
                LobjCon.CommandType = CommandType.StoredProcedure;
                if(LiMethodID==0)
                {
                    LobjCon.SpName = "backprocdb..fb31q_Load";
                    FobjCommon.AddParameters(ref LobjCon, "@sale_date", LobjParam[0], SqlDbType.DateTime);
                    FobjCommon.AddParameters(ref LobjCon, "@pos_outlet_id", LobjParam[1], SqlDbType.NVarChar);
                    // Lock XML is sent only in the single-date branch; the date-range branch
                    // passes no lock value.
                    FobjCommon.AddParameters(ref LobjCon, "@xmllock", LobjParam[2], SqlDbType.NText);
               
                } 
                else
                {
                LobjCon.SpName = "backprocdb..fb30q_Load";
                    FobjCommon.AddParameters(ref LobjCon, "@start_date", LobjParam[0], SqlDbType.DateTime);
                    FobjCommon.AddParameters(ref LobjCon, "@end_date", LobjParam[1], SqlDbType.DateTime);
                    FobjCommon.AddParameters(ref LobjCon, "@pos_outlet_id", LobjParam[2], SqlDbType.NVarChar);                 
                    FobjCommon.AddParameters(ref LobjCon, "@date_business", LobjParam[3], SqlDbType.DateTime);
                    FobjCommon.AddParameters(ref LobjCon, "@user_id",LobjParam[4], SqlDbType.NVarChar);
                    // This output is declared only in this branch, so the read of it below must
                    // stay under the same condition.
                    FobjCommon.AddParameters(ref LobjCon, "@status", "", ParameterDirection.Output, SqlDbType.VarChar);


                }
                    FobjCommon.AddParameters(ref LobjCon,"@property_id",LobjCon.PropertyId,SqlDbType.NVarChar);
                    FobjCommon.Execute(ref LobjCon, ref LdsResult);
                    // This repeats the earlier test. For 0 no output was added, so only the return
                    // status is used.
                    if(LiMethodID==0)
                    {
                    LsErrorCode = Convert.ToString(LobjCon.ReturnStatus);
                    }
                    else
                    {
                    // For example, status 0 and output 'OK' give '0|OK', matching the format
                    // SaveXMLData produces.
                    LsErrorCode =Convert.ToString(LobjCon.ReturnStatus)+"|"+ 
                                Convert.ToString(LobjCon.OutputParameters[1].Value);
                    }
                    // Runs for both branches with the same one-name list.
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
