/*
 * Fetches a paged, sorted list of group recipes through fb_Get_Group_Recipe for a browse screen.
 * LoadBrwData reads the property id from the helper's log parameters and caches it in a field. It
 * then sends six fixed paging and sort values plus up to five optional filters that are included
 * only when non-blank. The result is returned exactly as the helper's Execute filled it. The other
 * members make no database call.
 */
#region Using Directives
using System;
using System.Data;
using BELVANO.WISHCommonFunction;
using BELVANO.WISHDB;
#endregion

namespace BELVANO.FNBDAL
{
    public class clsFBGroupRecipe : IDAL
    {
        /// <summary>
        /// Helper for logging, adding parameters and executing, set once by the constructor.
        /// </summary>
        private clsCommonFunctions FobjCommon = null;
        /// <summary>
        /// Property id cached by LoadBrwData. It stays null until the first call and is overwritten
        /// on every call.
        /// </summary>
        string FsPropertyID = null;
        /// <summary>
        /// Builds the helper from the log parameters and this file's name, and rethrows any
        /// failure.
        /// </summary>
        public clsFBGroupRecipe(object[] LobjLogParam)
        {
            try
            {
                FobjCommon = new clsCommonFunctions(LobjLogParam, "FNBDAL.clsFBGroupRecipe.cs");

            }
            catch (Exception LobjException)
            {
                throw LobjException;
            }
            finally
            {
            }
        }
        /// <summary>
        /// This Function will Return Data to the Group Recipe Browse 
        /// </summary>
        /// <param name="LobjCon">This Connection is used to connect with the Database</param>
        /// <param name="LobjParam">Search parameter data is stored in this Array</param>
        /// <param name="LiMethodID">Method identifier, 1. Load the group recipe page </param>
        /// <returns>This function will return Dataset</returns>

        public DataSet LoadBrwData(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID, ref string LsErrorCode, ref string LsErrorMsg)
        {

            DataSet LobjDsBrowse = null;
            try
            {
                FobjCommon.WriteLog("LoadBrwData()");

                LobjDsBrowse = new DataSet();
                // The property id comes from position 1 of the helper's log parameter array, not
                // from LobjCon.PropertyId. LogParameters must be an object array with at least two
                // entries, or the cast or index throws.
                FsPropertyID = ((object[])FobjCommon.LogParameters)[1].ToString();

                LobjCon.CommandType = CommandType.StoredProcedure;
                // Only method ID 1 configures the call. For any other ID, no procedure name or
                // parameter is set, yet Execute below still runs on the connection as it stands.
                switch (LiMethodID)
                {
                    
                    case 1:
                        LobjCon.SpName = "backprocdb..fb_Get_Group_Recipe";
                        // Indexes 0 to 5 are always sent. The array needs at least eleven entries,
                        // because indexes 6 to 10 are always inspected.
                        FobjCommon.AddParameters(ref LobjCon, "@PageIndex", LobjParam[0], SqlDbType.Int);
                        FobjCommon.AddParameters(ref LobjCon, "@PageSize", LobjParam[1], SqlDbType.Int);
                        FobjCommon.AddParameters(ref LobjCon, "@ConditionField", LobjParam[2], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@PageCondition", LobjParam[3], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@SortCondition", LobjParam[4], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@SortOrder", LobjParam[5], SqlDbType.NVarChar);
                        // Each optional filter is added only when its trimmed text is non-empty,
                        // so a value of "  " is left out and the procedure is called without that
                        // parameter.
                        if (LobjParam[6].ToString().Trim() != "") FobjCommon.AddParameters(ref LobjCon, "@program_id", LobjParam[6], SqlDbType.Int);
                        if (LobjParam[7].ToString().Trim() != "") FobjCommon.AddParameters(ref LobjCon, "@program_code", LobjParam[7], SqlDbType.NVarChar);
                        if (LobjParam[8].ToString().Trim() != "") FobjCommon.AddParameters(ref LobjCon, "@parameter1", LobjParam[8], SqlDbType.NVarChar);
                        if (LobjParam[9].ToString().Trim() != "") FobjCommon.AddParameters(ref LobjCon, "@parameter2", LobjParam[9], SqlDbType.NVarChar);
                        if (LobjParam[10].ToString().Trim() != "") FobjCommon.AddParameters(ref LobjCon, "@parameter3", LobjParam[10], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@property_id", FsPropertyID, SqlDbType.NVarChar);

                        break;
                    
                        
                }

                // The data set is returned as Execute filled it. There is no lock-table step, and
                // LsErrorCode and LsErrorMsg are not assigned.
                FobjCommon.Execute(ref LobjCon, ref LobjDsBrowse);
                return LobjDsBrowse;
            }
            catch (Exception LobjException)
            {
                // Logs the method name, source and message, then rethrows.
                FobjCommon.WriteLog("LoadBrwData()", LobjException.Source.ToString(), LobjException.Message.ToString());
                throw LobjException;
            }
            finally
            {
            }
           
        }

        public System.Boolean SaveXMLData(DBActivity LobjCon, int LiMethodID, string LsXmlData, int LiRowCount, string LsTaxXML, ref string LsStatusMsg)
        {
            return false;
        }
        public DataSet SaveXMLData(DBActivity LobjCon, int LiMethodID, string[] LsXmlData,  ref string LsStatusMsg)
        {
            return null;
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
        public System.Data.DataSet LoadDlgData(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID, ref string LsErrorCode, ref string LsErrorMsg)
        {
            return null;
        }
    }
}
