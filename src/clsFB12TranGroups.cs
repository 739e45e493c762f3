#region NameSpaces
using System;
using System.Data;
using BELVANO.WISHDB;
using BELVANO.WISHCommonFunction;
#endregion
namespace BELVANO.FNBDAL
{
    /// <summary>
    /// Class Defination
    /// </summary>
    public class clsFB12TranGroups : IDAL
    {
        #region Custom Defined Variables
        /// <summary>
        /// Logging helper for every call in this class; it is created once in the constructor.
        /// </summary>
        clsCommonFunctions FobjCommon = null;
        #endregion
        #region Constructor
        public clsFB12TranGroups(object[] LobjLogParam)
        {
            try
            {
                // The file tag passed here is what the log lines carry.
                FobjCommon = new clsCommonFunctions(LobjLogParam, "FNBDAL.clsFB12TranGroups.cs");
            }
            catch (Exception e) { throw e; }
            finally { }
        }
        #endregion
        #region LoadBrwData
        /// <summary>
        /// Function is used to Get the Search Grid Data according to Given Search Parameters
        /// </summary>
        /// <param name="LobjCon">DBCon Class Object</param>
        /// <param name="LobjParam">Object Array contains Search Related parameters</param>
        /// <param name="LiMethodID">Integer Value 0 for Alter mode and 1 for View And -1 for Undeclared Mode</param>
        /// <param name="LsErrorCode">String to Store Error Code</param>
        /// <param name="LsErrorMsg">String to store Error Message</param>
        /// <returns>Data set contains browse grid data </returns>
        public DataSet LoadBrwData(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID, ref string LsErrorCode, ref string LsErrorMsg)
        {
            // IDAL stub that always returns null; callers must check for it.
            return null;
        }
        #endregion 
        #region
        #region SaveXMLData
        /// <summary>
        /// Single-string overload required by IDAL. It always returns false.
        /// </summary>
        public bool SaveXMLData(DBActivity LobjCon, int LiMethodID, string LsXmlData, int LiRowCount, string LsTaxXML, ref string LsStatusMsg)
        {
            return false;
        }
        #endregion
        #region SaveXMLData
        /// <summary>
        /// it will save the information in database, 
        /// </summary>
        /// <param name="LobjCon">DBActivity class Object</param>        
        /// <param name="LiMethodID">Mehod ID show saving mode either add, cancel or modify</param>
        /// <param name="LsXmlData">xml Data for band one</param>
        /// <returns>Dataset returned by the save procedure</returns>
        public DataSet SaveXMLData(DBActivity LobjCon, int LiMethodID, string[] LsXmlData, ref string LsStatusMsg)
        {
            // Saves a transaction group. LsXmlData needs at least three entries: data, lock and
            // transaction log. LsStatusMsg is written only when ReturnStatus is 1.
            DataSet DSaveXMLData = null;
            try
            {
                FobjCommon.WriteLog("SaveXMLData()");
                DSaveXMLData = new DataSet();
                
                
                LobjCon.CommandType = CommandType.StoredProcedure;
                LobjCon.SpName = "backprocdb..fb12q_14_Save";

                // Positions 0, 1 and 2 of LsXmlData map to @xmldata, @xmllock and @xmltranslog, in
                // that order.
                FobjCommon.AddParameters(ref LobjCon, "@xmldata", LsXmlData[0], SqlDbType.NText);
                FobjCommon.AddParameters(ref LobjCon, "@xmllock", LsXmlData[1], SqlDbType.NText);
                FobjCommon.AddParameters(ref LobjCon, "@xmltranslog", LsXmlData[2], SqlDbType.NText);

                // Adding order fixes the indexes read below: [1] is status and [2] is return code.
                FobjCommon.AddParameters(ref LobjCon, "@status", "", ParameterDirection.Output, SqlDbType.VarChar);
                FobjCommon.AddParameters(ref LobjCon, "@return_code", "", ParameterDirection.Output, SqlDbType.VarChar);





                FobjCommon.Execute(ref LobjCon, ref DSaveXMLData);
                if (LobjCon.ReturnStatus == 1)
                {
                    // Builds "status|return code". For example, "Saved" and "0" give "Saved|0".
                    // Callers split on "|".
                    LsStatusMsg = LobjCon.OutputParameters[1].Value.ToString();
                    LsStatusMsg = LsStatusMsg + "|" + LobjCon.OutputParameters[2].Value.ToString();
                }
                // Passing null means no fixed table names are applied to the save result.
                DSaveXMLData = FobjCommon.ReNameLockTable(DSaveXMLData, null);
            }
            catch (Exception e)
            {
                FobjCommon.WriteLog("SaveXMLData()", e.Source.ToString(), e.Message.ToString());
                throw e;
            }
            finally { LobjCon = null; }
            return DSaveXMLData;
        }


        #endregion
        #endregion
        #region
        #region SaveRecord
        /// <summary>
        /// Saves the Business rules Data
        /// </summary>
        /// <param name="LobjCon">DBCon Object </param>
        /// <param name="LobjParam">Object Array contains Data to Save Business rule data in database</param>
        /// <param name="SaveMode">String Value "add" for Adding and "edit" for Editing</param>
        /// <param name="StatusMsg">String to store Error Message</param>
        /// <returns>Bool value indicating the commit transaction status</returns>
        public bool SaveRecord(DBActivity con, DataSet ds, string SaveMode, ref string StatusMsg)
        {
            // IDAL stub that always returns false.
            return false;
        }
        /// <summary>
        /// IDAL stub that always returns null.
        /// </summary>
        public DataSet SaveRecord(DBActivity LobjCon, ref object[] LobjParam, string SaveMode, ref string StatusMsg)
        {

            return null;
        }
        #endregion
        #region DeleteRecord
        /// <summary>
        /// To delete the Data from Database for specific Key
        /// </summary>
        /// <param name="keys">String Value contains Keys sepearated by "|"</param>
        /// <param name="StatusMsg">String To store Error Message</param>
        /// <returns>bool Value indicating Database Delete Status</returns>
        public bool DeleteRecord(DBActivity con, string keys, ref string StatusMsg)
        {
            // IDAL stub that always returns false.
            return false;
        }
        #endregion 
        #region DeleteRecord
        /// <summary>
        /// To delete the Data from Database for specific Key
        /// </summary>
        /// <param name="keys">Object Array contains Keys </param>
        /// <param name="StatusMsg">String To store Error Message</param>
        /// <returns>bool Value indicating Database Delete Status</returns>
        public bool DeleteRecord(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID, ref string LsErrorCode, ref string LsErrorMsg)
        {
            // IDAL stub that always returns false.
            return false;
        }
        #endregion 
        #endregion
        #region LoadDlgData
        ///<summary>
        ///method to load the Dialog data
        ///</summary>
        ///<param name="LobjCon">DBActivity class Object</param>
        ///<param name="LobjParam">Object contains the record key and the lock xml</param>
        ///<param name="LsErrorCode">String  contains error code </param>
        ///<param name="LsErrorMsg">String contains the error message</param>
        ///<returns>Dataset contains header and grid information</returns>
        public DataSet LoadDlgData(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID, ref string LsErrorCode, ref string LsErrorMsg)
        {
            // Loads one transaction group. LobjParam[0] is the transaction group id and [1] is the
            // lock XML. No error code is set.
            string[] LsTableNames = null;
            DataSet DSLoadDlgData = null;



            try
            {
                FobjCommon.WriteLog("LoadDlgData()");
                //Name The Tables
                LsTableNames = new string[1];

                // Callers read the first result table by the name "TranGroup".
                LsTableNames[0] = "TranGroup";

                DSLoadDlgData = new DataSet();

                LobjCon.CommandType = CommandType.StoredProcedure;
                LobjCon.SpName = "backprocdb..fb12q_13_LoadDlg";

                FobjCommon.AddParameters(ref LobjCon, "@tran_group_id", LobjParam[0], SqlDbType.Char);
                FobjCommon.AddParameters(ref LobjCon, "@xmllock", LobjParam[1], SqlDbType.NText);
                // The property comes from the connection object, not from LobjParam.
                FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, SqlDbType.Char);

                
                FobjCommon.Execute(ref LobjCon, ref DSLoadDlgData);
                // Only the first returned table is given a fixed name.
                DSLoadDlgData = FobjCommon.ReNameLockTable(DSLoadDlgData, LsTableNames);
            }
            catch (Exception e)
            {
                FobjCommon.WriteLog("LoadDlgData()", e.Source.ToString(), e.Message.ToString());
                throw e;
            }
            finally { LobjCon = null; }
            return DSLoadDlgData;

        }
        #endregion
    }
}
