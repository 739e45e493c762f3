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
    public class clsFB12ItemsSetUp : IDAL
    {
        #region Custom Defined Variables
        /// <summary>
        /// Logging helper for every call in this class; it is created once in the constructor.
        /// </summary>
        clsCommonFunctions FobjCommon = null;
        #endregion
        #region Constructor
        public clsFB12ItemsSetUp(object[] LobjLogParam)
        {
            try
            {
                // The file tag passed here is what the log lines carry.
                FobjCommon = new clsCommonFunctions(LobjLogParam, "FNBDAL.clsFB12ItemsSetUp.cs");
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
            // Pages the item browse grid. LobjParam needs at least seven entries: page index, page
            // size, condition field, page condition, sort condition, sort order and lock XML, in
            // that order. Indexes 0 and 1 go out as Int, so they must convert to integers.
            try
            {
                FobjCommon.WriteLog("LoadBrwData()");
                //Created Instance to DataSet
                DataSet DSLoadBrwData = new DataSet();
                string[] LsTableNames = null;

                //Created stored Procedure ready to Execute
                LobjCon.CommandType = CommandType.StoredProcedure;
                LobjCon.SpName = "backprocdb..fb12q_11_LoadBrw";

                FobjCommon.AddParameters(ref LobjCon, "@PageIndex", LobjParam[0], System.Data.SqlDbType.Int);
                FobjCommon.AddParameters(ref LobjCon, "@PageSize", LobjParam[1], System.Data.SqlDbType.Int);
                FobjCommon.AddParameters(ref LobjCon, "@ConditionField", LobjParam[2], System.Data.SqlDbType.VarChar);
                FobjCommon.AddParameters(ref LobjCon, "@PageCondition", LobjParam[3], System.Data.SqlDbType.VarChar);
                FobjCommon.AddParameters(ref LobjCon, "@SortCondition", LobjParam[4], System.Data.SqlDbType.VarChar);
                FobjCommon.AddParameters(ref LobjCon, "@SortOrder", LobjParam[5], System.Data.SqlDbType.VarChar);

                // The property comes from the connection object, not from LobjParam.
                FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, System.Data.SqlDbType.Char);

                // @status is the only output parameter in this call, and it is read back below as
                // OutputParameters[1]. Adding another output parameter before it changes that
                // index.
                FobjCommon.AddParameters(ref LobjCon, "@status", "", ParameterDirection.Output, SqlDbType.VarChar);

                // The lock parameter is added only when index 6 is non-empty, so a plain browse
                // can run without taking a lock. A null at index 6 throws here, because ToString
                // is called on it; pass "" instead.
                if (LobjParam[6].ToString() != "") FobjCommon.AddParameters(ref LobjCon, "@xmllock", LobjParam[6], System.Data.SqlDbType.NText);
                
                //Executing the Stored Procedure
                FobjCommon.Execute(ref LobjCon, ref DSLoadBrwData);
                // There are four names because the procedure returns browse rows, the record
                // count, dialog data and the lock row, in that order. The order must match the
                // procedure's result sets, or callers read the wrong table.
                LsTableNames = new string[4];
                LsTableNames[0] = "BrwData";
                LsTableNames[1] = "NoOfRecord";
                LsTableNames[2] = "DlgData";
                LsTableNames[3] = "LOCKROW";

                // LsErrorCode is overwritten only when the procedure returns a non-empty status.
                // Otherwise the caller's value is kept, so clear it before calling if a stale code
                // matters.
                if (LobjCon.OutputParameters[1].Value.ToString() != "")
                {
                    LsErrorCode = LobjCon.OutputParameters[1].Value.ToString();
                }
                DSLoadBrwData = FobjCommon.ReNameLockTable(DSLoadBrwData, LsTableNames);
                return DSLoadBrwData;

            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                LobjCon = null;
            }
        }
        #endregion 
        #region
        #region SaveXMLData
        /// <summary>
        /// Single-string overload required by IDAL. It always returns false and saves nothing.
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
            // Saves an item setup. LsXmlData must hold at least three entries in this order: data,
            // lock and transaction log. LsStatusMsg changes only when ReturnStatus is 1.
            DataSet DSaveXMLData = null;
            try
            {
                FobjCommon.WriteLog("SaveXMLData()");
                DSaveXMLData = new DataSet();
                
                
                LobjCon.CommandType = CommandType.StoredProcedure;
                LobjCon.SpName = "backprocdb..fb12q_12_Save";

                // Positions 0, 1 and 2 of LsXmlData map to @xmldata, @xmllock and @xmltranslog, in
                // that order.
                FobjCommon.AddParameters(ref LobjCon, "@xmldata", LsXmlData[0], SqlDbType.NText);
                FobjCommon.AddParameters(ref LobjCon, "@xmllock", LsXmlData[1], SqlDbType.NText);
                FobjCommon.AddParameters(ref LobjCon, "@xmltranslog", LsXmlData[2], SqlDbType.NText);

                // Adding order decides the indexes read below: [1] is status and [2] is return
                // code.
                FobjCommon.AddParameters(ref LobjCon, "@status", "", ParameterDirection.Output, SqlDbType.VarChar);
                FobjCommon.AddParameters(ref LobjCon, "@return_code", "", ParameterDirection.Output, SqlDbType.VarChar);

                FobjCommon.Execute(ref LobjCon, ref DSaveXMLData);
                if (LobjCon.ReturnStatus == 1)
                {
                    // The result is "status|return code". For example, "Saved" and "0" give
                    // "Saved|0". Callers split on "|".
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
            // IDAL stub that always returns false; nothing is deleted.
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
            // IDAL stub that always returns false; nothing is deleted.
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
            // Loads one item for the dialog. LobjParam[0] is the item id and [1] is the lock XML,
            // so at least two entries are needed. Unlike the other dialog loads, this one also
            // returns a status code.
            string[] LsTableNames = null;
            DataSet DSLoadDlgData = null;
            try
            {
                FobjCommon.WriteLog("LoadDlgData()");
                //Name The Tables
                LsTableNames = new string[1];

                // Callers look up the first result table as "ItemSetUp".
                LsTableNames[0] = "ItemSetUp";

                DSLoadDlgData = new DataSet();

                LobjCon.CommandType = CommandType.StoredProcedure;
                LobjCon.SpName = "backprocdb..fb12q_11_LoadDlg";

                FobjCommon.AddParameters(ref LobjCon, "@item_id", LobjParam[0], SqlDbType.Char);
                FobjCommon.AddParameters(ref LobjCon, "@xmllock", LobjParam[1], SqlDbType.NText);
                FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, SqlDbType.Char);

                // This is the only output parameter here, so it is read back as
                // OutputParameters[1]. Keep it the last parameter added.
                FobjCommon.AddParameters(ref LobjCon, "@status", "", ParameterDirection.Output, SqlDbType.VarChar);

                FobjCommon.Execute(ref LobjCon, ref DSLoadDlgData);

                // The error code is set only when the status is non-empty; otherwise the caller's
                // value stays.
                if (LobjCon.OutputParameters[1].Value.ToString() != "")
                {
                    LsErrorCode = LobjCon.OutputParameters[1].Value.ToString();
                }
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
