/*
 * Sends a date range, user, business date, confirm status, lock XML and an action type to the
 * fb15q_Save stored procedure. It turns the return status and two output values into one
 * pipe-separated status string. SaveXMLData is the only member that reaches the database. It
 * relies on the clsCommonFunctions helper made in the constructor for logging, adding parameters
 * and executing, and returns the result set after the helper's lock-table step.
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
    /// File Name : clsFB15BOM.cs
    /// Creation Date : 25 Dec 2014,
    /// Description : This class is used convert data into xml format and Update into Tables
    /// </summary>
    #endregion

    public class clsFB15BOM : IDAL
    {
        /// <summary>
        /// Helper shared by all database work in this class. Only the constructor sets it.
        /// </summary>
        private clsCommonFunctions FobjCommon = null;
        /// <summary>
        /// Builds the helper from the caller's log parameters and this file's name, and rethrows
        /// any failure.
        /// </summary>
        public clsFB15BOM(object[] LobjLogParam)
        {
            try
            {
                FobjCommon = new clsCommonFunctions(LobjLogParam, "FNBDAL.clsFB15BOM.cs");
            }
            catch (Exception LobjException)
            {
                throw LobjException;
            }
            finally
            {
            }
        }
        public System.Data.DataSet LoadBrwData(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID, ref string LsErrorCode, ref string LsErrorMsg)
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
                LobjCon.SpName = "backprocdb..fb15q_Save";
                // Indexes 0 to 5 and 7 are read and index 6 is skipped, so the array needs at
                // least eight entries. The property id is taken from the connection.
                FobjCommon.AddParameters(ref LobjCon, "@start_date", LsXmlData[0], SqlDbType.DateTime);
                FobjCommon.AddParameters(ref LobjCon, "@end_date", LsXmlData[1], SqlDbType.DateTime);
                FobjCommon.AddParameters(ref LobjCon, "@user_id", LsXmlData[2], SqlDbType.NVarChar);
                FobjCommon.AddParameters(ref LobjCon, "@date_business", LsXmlData[3], SqlDbType.DateTime);
                FobjCommon.AddParameters(ref LobjCon, "@confirm_status", LsXmlData[4], SqlDbType.NVarChar);
                FobjCommon.AddParameters(ref LobjCon, "@xmllock", LsXmlData[5], SqlDbType.NText);
                FobjCommon.AddParameters(ref LobjCon, "@action_type", LsXmlData[7], SqlDbType.NVarChar);
                FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, SqlDbType.NVarChar);



                // Two output parameters are registered in this order, and both start empty. The
                // code below reads output slots 1 and 2.
                FobjCommon.AddParameters(ref LobjCon, "@status", "", ParameterDirection.Output, SqlDbType.VarChar);
                FobjCommon.AddParameters(ref LobjCon, "@return_code", "", ParameterDirection.Output, SqlDbType.VarChar);
                
                FobjCommon.Execute(ref LobjCon, ref LobjDS);

                LsStatusMsg = Convert.ToString(LobjCon.ReturnStatus) + "|" + Convert.ToString(LobjCon.OutputParameters[1].Value);
                // Convert.ToString yields an empty string for a null value, so a null or blank
                // second output leaves the message as return status and first output only.
                if (Convert.ToString(LobjCon.OutputParameters[2].Value).Trim() != "")
                {
                    // With return status 1, first output "done" and second output "E12", the
                    // message becomes "1|done|Failed to Process|**********E12|**********".
                    LsStatusMsg = LsStatusMsg + "|" + "Failed to Process" + "|" + "**********" + Convert.ToString(LobjCon.OutputParameters[2].Value) + "|" + "**********";
                }
                LobjDS = FobjCommon.ReNameLockTable(LobjDS);
            }
            catch (Exception LobjException)
            {
                // Logs the method name, the exception source and the message, then rethrows.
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
            return null;
        }
    }
}
