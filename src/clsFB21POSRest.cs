/*
 * Data-access layer for POS restaurant setup and POS interface transfers. Each working IDAL method
 * picks a stored procedure by method id, binds parameters onto the caller's DBActivity through the
 * shared clsCommonFunctions helper, executes it, and passes the result DataSet through
 * ReNameLockTable before returning it. LoadBrwData and LoadDlgData serve paged browse grids and
 * dialog loads, and SaveXMLData routes XML saves and POS transfer or import jobs. GetPOSMaster and
 * GetSalesData loop over the outlets listed in a Touche services table, pull data from each
 * outlet's POS web service and push it into the back-office database. The constructor must succeed
 * first, since every database path logs and executes through FobjCommon, and most catch blocks log
 * the failure before rethrowing.
 */
using System;
using System.Data;
using BELVANO.WISHDB;
using BELVANO.WISHCommonFunction;
using FNBDAL.IFA;

namespace BELVANO.FNBDAL
{
    /// <summary>
    /// Several IDAL overloads here are stubs that return false or null without any database work;
    /// the real work is in the ref-object[] and string[] overloads and the two POS fetch methods.
    /// </summary>
    public class clsFB21POSRest : IDAL
    {
        #region  private class members

        /// <summary>
        /// Logging, parameter-binding and execution helper used by every method that touches the
        /// database; it is created once in the constructor, so a failed construction leaves no
        /// usable instance.
        /// </summary>
        private clsCommonFunctions FobjCommon = null;
        /// <summary>
        /// Web-service proxy for the outlet POS interface. GetPOSMaster and GetSalesData each
        /// replace it with a new instance at their start and re-point it at each outlet's host
        /// inside their loops, so nothing in it carries over between calls.
        /// </summary>
        POSIF FobjPOSIF = null;
        #endregion

        #region class constructor
        /// <summary>
        /// LobjLogParam goes straight to clsCommonFunctions together with a tag naming this class's
        /// source file.
        /// </summary>
        public clsFB21POSRest(object[] LobjLogParam)
        {
            try
            {
                FobjCommon = new clsCommonFunctions(LobjLogParam, "FNBDAL.clsFB21POSRest.cs");
            }
            catch (Exception exp)
            {
                throw exp;
            }
            finally
            {
            }
        }
        #endregion

        #region IDAL members implementation
        /// <summary>
        /// Loads one page of a browse grid: method 0 uses the POS item browse procedure, method 1
        /// the restaurant-menu link browse. LobjParam holds page index, page size, condition field,
        /// page condition, sort field, sort order and lock XML in slots 0 to 6. The property id
        /// comes from the connection, not from LobjParam.
        /// </summary>
        public DataSet LoadBrwData(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID, ref string LsErrorCode, ref string LsErrorMsg)
        {
            try
            {
                FobjCommon.WriteLog("LoadBrwData()");
                DataSet ldstbl = new DataSet();
                string[] lsTblNames = null;
                // Set before the switch so that both cases run as stored procedures.
                LobjCon.CommandType = CommandType.StoredProcedure;
                switch (LiMethodID)
                {
                    case 0:
                        LobjCon.SpName = "backprocdb..fb21q_POSItem_LoadBrw";
                        FobjCommon.AddParameters(ref LobjCon, "@pageindex", LobjParam[0], SqlDbType.Int);
                        FobjCommon.AddParameters(ref LobjCon, "@pagesize", LobjParam[1], SqlDbType.Int);
                        FobjCommon.AddParameters(ref LobjCon, "@conditionfield", LobjParam[2], SqlDbType.VarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@pagecondition", LobjParam[3], SqlDbType.VarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@sortcondition", LobjParam[4], SqlDbType.VarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@sortorder", LobjParam[5], SqlDbType.VarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, SqlDbType.Char);
                        // The lock XML is bound only when slot 6 is non-empty. Slot 6 must not be
                        // null, because ToString is called on it.
                        if (LobjParam[6].ToString() != "")
                            FobjCommon.AddParameters(ref LobjCon, "@xmllock", LobjParam[6], SqlDbType.NText);
                        break;
                    case 1:
                        LobjCon.SpName = "backprocdb..fb21_POSRestMenuLnk_LoadBrw";
                        FobjCommon.AddParameters(ref LobjCon, "@pageindex", LobjParam[0], SqlDbType.Int);
                        FobjCommon.AddParameters(ref LobjCon, "@pagesize", LobjParam[1], SqlDbType.Int);
                        FobjCommon.AddParameters(ref LobjCon, "@conditionfield", LobjParam[2], SqlDbType.VarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@pagecondition", LobjParam[3], SqlDbType.VarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@sortcondition", LobjParam[4], SqlDbType.VarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@sortorder", LobjParam[5], SqlDbType.VarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, SqlDbType.Char);
                        if (LobjParam[6].ToString() != "")
                            FobjCommon.AddParameters(ref LobjCon, "@xmllock", LobjParam[6], SqlDbType.NText);
                        // Method 1 narrows the list to one restaurant, so LobjParam must have at
                        // least eight elements for it.
                        FobjCommon.AddParameters(ref LobjCon, "@rest_code", LobjParam[7], SqlDbType.Char);
                        break;
                }
                FobjCommon.Execute(ref LobjCon, ref ldstbl);
                // Both browse cases hand these same four names to ReNameLockTable, so their result
                // sets are labelled alike.
                lsTblNames = new string[] { "BrwData", "NoOfRecord", "DlgData", "LOCKROW" };
                ldstbl = FobjCommon.ReNameLockTable(ldstbl, lsTblNames);
                return ldstbl;
            }
            catch (Exception exp)
            {
                throw exp;
            }
            finally
            {
                // Clears only the local parameter. LobjCon is passed by value, so the caller's
                // DBActivity reference is unaffected.
                LobjCon = null;
            }
        }

        /// <summary>
        /// Stub overload that returns false without touching the database.
        /// </summary>
        public bool SaveXMLData(DBActivity LobjCon, int LiMethodID, string LsXmlData, int LiRowCount, string LsTaxXML, ref string LsStatusMsg)
        {
            return false;
        }

        /// <summary>
        /// Runs a save or a POS transfer chosen by LiMethodID. Ids 1 to 7 and 10 are XML saves that
        /// take data, lock and transaction-log XML in LsXmlData slots 0 to 2. Id 8 transfers POS
        /// sales for a date range and id 9 transfers POS master data, and each has its own INFRASYS
        /// procedure and slot layout. Status text is reported through LsStatusMsg.
        /// </summary>
        public DataSet SaveXMLData(DBActivity LobjCon, int LiMethodID, string[] LsXmlData, ref string LsStatusMsg)
        {
            DataSet ldstbl = null;
            try
            {
                FobjCommon.WriteLog("SaveXMLData()");
                ldstbl = new DataSet();
                LobjCon.CommandType = CommandType.StoredProcedure;
                // The switch only sets the procedure name; parameters are bound below by id group.
                // Id 9 has no case because its procedure is chosen inside its own branch.
                switch (LiMethodID)
                {
                    case 1:
                        LobjCon.SpName = "backprocdb..fb21q_03_Save";
                        break;
                    case 2:
                        LobjCon.SpName = "backprocdb..fb21q_06_Save";
                        break;
                    case 3:
                        LobjCon.SpName = "backprocdb..fb21q_07_Save";
                        break;
                    case 4:
                        LobjCon.SpName = "backprocdb..fb21q_04_Save";
                        break;
                    case 5:
                        LobjCon.SpName = "backprocdb..fb21q_02_Save";
                        break;


                    case 6:
                        LobjCon.SpName = "backprocdb..fb21q_05_Save";
                        break;
                    case 7:
                        LobjCon.SpName = "backprocdb..fb21q_14_Save";
                        break;
                    case 8:
                        LobjCon.SpName = "backprocdb..fb23_transfer_possale";
                        break;
                    case 10:
                         LobjCon.SpName = "backprocdb..fb21q_17_Save";
                         break;

                }
                // For id 8, LsXmlData[2] names the POS system. INFRASYS overrides the transfer
                // procedure set above with infrasys2 and reads a different slot layout.
                if (LiMethodID == 8)
                {
                    if (LsXmlData[2].Trim() == "INFRASYS")
                    {
                        LobjCon.SpName = "backprocdb..infrasys2";
                        // INFRASYS layout: 0 start date, 1 end date, 2 POS name, 3 user id, 4
                        // transfer flag, 5 process.
                        FobjCommon.AddParameters(ref LobjCon, "@start_date", LsXmlData[0], SqlDbType.DateTime);
                        FobjCommon.AddParameters(ref LobjCon, "@end_date", LsXmlData[1], SqlDbType.DateTime);
                        FobjCommon.AddParameters(ref LobjCon, "@transfer_flag", LsXmlData[4], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@which_pos", LsXmlData[2], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@user_id", LsXmlData[3], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@process", LsXmlData[5], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, SqlDbType.NVarChar);
                    }
                    else
                    {
                        // Other POS systems: 0 start date, 1 end date, 2 POS name, 3 process, 4
                        // user id. The connection's UserId is sent as @dbuserName in place of a
                        // transfer flag.
                        FobjCommon.AddParameters(ref LobjCon, "@start_date", LsXmlData[0], SqlDbType.DateTime);
                        FobjCommon.AddParameters(ref LobjCon, "@end_date", LsXmlData[1], SqlDbType.DateTime);
                        FobjCommon.AddParameters(ref LobjCon, "@which_pos", LsXmlData[2], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@process", LsXmlData[3], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@dbuserName", LobjCon.UserId, SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@user_id", LsXmlData[4], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, SqlDbType.NVarChar);
                    }
                }
                else if (LiMethodID == 9)
                {
                    // For id 9 the POS name is in LsXmlData[0]. INFRASYS uses infrasys2 with slot
                    // 1 as user id, slot 2 as transfer flag and slot 3 as process.
                    if (LsXmlData[0].Trim() == "INFRASYS")
                    {
                        LobjCon.SpName = "backprocdb..infrasys2";
                        FobjCommon.AddParameters(ref LobjCon, "@which_pos", LsXmlData[0], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@transfer_flag", LsXmlData[2], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@user_id", LsXmlData[1], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@process", LsXmlData[3], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, SqlDbType.NVarChar);
                    }
                    else
                    {
                        // SQLTCH runs the import procedure and any other POS runs the master
                        // transfer procedure. Both take the POS name, the connection's database
                        // user and LsXmlData[1] as the user id.
                        if (LsXmlData[0].Trim() == "SQLTCH")
                        {
                            LobjCon.SpName = "backprocdb..fb23_import";
                        }
                        else
                        {
                            LobjCon.SpName = "backprocdb..fb23_transfer_posmaster";
                        }
                        FobjCommon.AddParameters(ref LobjCon, "@which_pos", LsXmlData[0], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@dbuserName", LobjCon.UserId, SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@user_id", LsXmlData[1], SqlDbType.NVarChar);
                        FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, SqlDbType.NVarChar);
                    }
                }
                else
                {
                    // Save ids bind the three XML strings as NText plus a @status output, so
                    // LsXmlData needs at least three elements for them.
                    FobjCommon.AddParameters(ref LobjCon, "@xmldata", LsXmlData[0], SqlDbType.NText);
                    FobjCommon.AddParameters(ref LobjCon, "@xmllock", LsXmlData[1], SqlDbType.NText);
                    FobjCommon.AddParameters(ref LobjCon, "@xmltranslog", LsXmlData[2], SqlDbType.NText);
                    FobjCommon.AddParameters(ref LobjCon, "@status", "", ParameterDirection.Output, SqlDbType.VarChar);
                }
                // Added on every path, after the id-specific parameters.
                FobjCommon.AddParameters(ref LobjCon, "@return_code", "", ParameterDirection.Output, SqlDbType.VarChar);
                FobjCommon.Execute(ref LobjCon, ref ldstbl);
                // Id 8 treats any non-zero return status as something to report and copies the
                // second output value alone. Other ids report only on status 1 and build
                // "second|third", where the third output value is added only when more than two
                // outputs exist. For example, status 1 with output values X, Y, Z yields "Y|Z".
                if (LiMethodID == 8)
                {
                    if (LobjCon.ReturnStatus != 0)
                    {
                        LsStatusMsg = LobjCon.OutputParameters[1].Value.ToString();
                    }
                }
                else
                {
                    if (LobjCon.ReturnStatus == 1)
                    {
                        LsStatusMsg = LobjCon.OutputParameters[1].Value.ToString();
                        LsStatusMsg = LsStatusMsg + "|";

                        if (LobjCon.OutputParameters.Count > 2)
                        {
                            LsStatusMsg = LsStatusMsg + LobjCon.OutputParameters[2].Value;
                        }

                    }
                }


                // No table names are supplied here, unlike the load methods.
                ldstbl = FobjCommon.ReNameLockTable(ldstbl, null);

            }
            catch (Exception exp)
            {
                // Logs method name, exception source and message before rethrowing to the caller.
                FobjCommon.WriteLog("SaveXMLData()", exp.Source.ToString(), exp.Message.ToString());
                throw exp;
            }
            finally
            {
                LobjCon = null;
            }
            // Reached only when no exception escaped; after a failure the exception propagates
            // instead of a DataSet.
            return ldstbl;

        }


        /// <summary>
        /// Stub overload that returns false without touching the database.
        /// </summary>
        public bool SaveRecord(DBActivity con, DataSet ds, string SaveMode, ref string StatusMsg)
        {
            return false;
        }

        /// <summary>
        /// Stub overload that returns null without touching the database.
        /// </summary>
        public DataSet SaveRecord(DBActivity LobjCon, ref object[] LobjParam, string SaveMode, ref string StatusMsg)
        {
            return null;
        }

        /// <summary>
        /// Stub overload that returns false; nothing is deleted.
        /// </summary>
        public bool DeleteRecord(DBActivity con, string keys, ref string StatusMsg)
        {
            return false;
        }

        /// <summary>
        /// Stub overload that returns false and leaves the error code and message unchanged.
        /// </summary>
        public bool DeleteRecord(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID, ref string LsErrorCode, ref string LsErrorMsg)
        {
            return false;
        }


        /// <summary>
        /// Loads data for a dialog. Method 0 runs the form-indicator load, 1 loads one POS item, 2
        /// loads one restaurant-menu-item link, and 3 runs the outlet sale-date query. The first
        /// result table is named POSMaster in every case; only method 3 names the next three, and
        /// the other methods leave them null for ReNameLockTable.
        /// </summary>
        public DataSet LoadDlgData(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID, ref string LsErrorCode, ref string LsErrorMsg)
        {
            string[] lsTblNames = null;
            DataSet ldstbl = null;
            try
            {
                FobjCommon.WriteLog("LoadDlgData()");
                lsTblNames = new string[] { "POSMaster", null, null, null };
                LobjCon.CommandType = CommandType.StoredProcedure;
                ldstbl = new DataSet();
                switch (LiMethodID)
                {
                    case 0:
                        LobjCon.SpName = "backprocdb..fb21q_01_LoadDlg";
                        // The form indicator and lock XML come from LobjParam slots 0 and 1.
                        FobjCommon.AddParameters(ref LobjCon, "@form_ind", LobjParam[0], SqlDbType.Char);
                        FobjCommon.AddParameters(ref LobjCon, "@xmllock", LobjParam[1], SqlDbType.NText);
                        FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, SqlDbType.Char);
                        break;
                    case 1:
                        LobjCon.SpName = "backprocdb..fb21q_POSItem_LoadDlg";
                        FobjCommon.AddParameters(ref LobjCon, "@pos_item_code", LobjParam[0], SqlDbType.Char);
                        FobjCommon.AddParameters(ref LobjCon, "@xmllock", LobjParam[1], SqlDbType.NText);
                        FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, SqlDbType.Char);
                        break;
                    case 2:
                        LobjCon.SpName = "backprocdb..fb21_POSRestMenuLnk_LoadDlg";
                        FobjCommon.AddParameters(ref LobjCon, "@rest_code", LobjParam[0], SqlDbType.Char);
                        // The link is keyed by restaurant code, menu id and POS item code in
                        // LobjParam slots 0 to 2, with lock XML in slot 3.
                        FobjCommon.AddParameters(ref LobjCon, "@menu_id", LobjParam[1], SqlDbType.Char);
                        FobjCommon.AddParameters(ref LobjCon, "@pos_item_code", LobjParam[2], SqlDbType.Char);
                        FobjCommon.AddParameters(ref LobjCon, "@xmllock", LobjParam[3], SqlDbType.NText);
                        FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, SqlDbType.Char);
                        break;

                    case 3:
                        LobjCon.SpName = "backprocdb..fb13q_01";
                        FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, SqlDbType.Char);
                        // @selectAll is bound only when LobjParam[0] is non-null and not blank
                        // after trimming; otherwise the procedure runs with just the property id.
                        if (LobjParam[0] != null)
                        {
                            if (LobjParam[0].ToString().Trim() != "")
                                FobjCommon.AddParameters(ref LobjCon, "@selectAll", LobjParam[0], SqlDbType.NVarChar);

                        }
                        // Method 3 names three further result tables beyond the first.
                        lsTblNames[1] = "LastSaleDate";
                        lsTblNames[2] = "Which_POS";
                        lsTblNames[3] = "Outlet_SaleDate";
                        break;
                }
                FobjCommon.Execute(ref LobjCon, ref ldstbl);
                ldstbl = FobjCommon.ReNameLockTable(ldstbl, lsTblNames);

            }
            catch (Exception exp)
            {
                FobjCommon.WriteLog("LoadDlgData()", exp.Source.ToString(), exp.Message.ToString());
                throw exp;
            }
            finally
            {
                LobjCon = null;
            }
            return ldstbl;
        }



        /// <summary>
        /// Fetches POS master data from each outlet web service listed for this property and loads
        /// it through fb23_transfer_SQLTCH_MASTER_TCH. Outlets sharing a POS connection string are
        /// fetched once, and later outlets with the same string are skipped entirely. Tables over
        /// 10000 rows are sent in index_id chunks of 10000. LsXmlData[1] is the user id, [2] the
        /// corporate value given to both the service and the procedure, and [4] header XML. Returns
        /// the DataSet from the last procedure call, or null when none ran.
        /// </summary>
        public DataSet GetPOSMaster(DBActivity LobjCon, string[] LsXmlData, DataSet LdsServices, ref string LsStatusMsg)
        {
            DataSet ldstbl = null;
            DataSet ldsTouche = null;
            DataTable ldtDel = null;
            DataSet ldsTmp = null;
            DataView ldvtbl = null;

            string lsXMLdata = null;
            string lsErrorOutlet = null;
            string lsServiceOK = null;
            string lsNewConnStr = null;
            string lsConnStr = null;
            int i;
            try
            {
                FobjCommon.WriteLog("GetPOSMaster()");
                ldsTouche = new DataSet();
                ldtDel = new DataTable();

                FobjPOSIF = new POSIF();
                // Set to the infinite-wait value so the client places no time limit on a slow
                // outlet fetch.
                FobjPOSIF.Timeout = System.Threading.Timeout.Infinite;

                lsErrorOutlet = "";
                lsXMLdata = "";
                lsConnStr = "";
                // Only Touche rows whose PropertyId equals the connection's property are
                // processed, and those rows must carry ConnString, WebServiceIP and OutletId
                // columns.
                DataRow[] ldrInfo = LdsServices.Tables["Touche"].Select("PropertyId='" + LobjCon.PropertyId + "'");
                for (int intIndex = 0; intIndex < ldrInfo.Length; intIndex++)
                {
                    lsNewConnStr = "Y";
                    // lsConnStr accumulates the strings already seen, each preceded by a bar.
                    // After outlets with strings a and b it is "|a|b", which splits into "", "a"
                    // and "b", and a match on any segment marks this outlet as a repeat.
                    for (int z = 0; z < lsConnStr.Split('|').Length; z++)
                    {
                        if (lsConnStr.Split('|')[z] == ldrInfo[intIndex]["ConnString"].ToString())
                        {
                            lsNewConnStr = "N";
                            break;
                        }
                    }
                    // Points the proxy at this outlet's WebServiceIP host before any fetch.
                    FobjPOSIF.Url = "http://" + ldrInfo[intIndex]["WebServiceIP"] + "/IFWebService/POSIF.asmx";
                    lsServiceOK = "Y";
                    if (lsNewConnStr == "Y")
                    {
                        try
                        {

                            // The string is recorded before the call. An outlet whose fetch throws
                            // still marks its connection string as seen, so later outlets sharing
                            // it are skipped too.
                            lsConnStr = lsConnStr + "|" + ldrInfo[intIndex]["ConnString"].ToString();
                            ldsTouche = FobjPOSIF.GetPOSMaster(LobjCon.PropertyId, LsXmlData[2], ldrInfo[intIndex]["ConnString"].ToString(), ref LsStatusMsg);
                        }
                        catch (Exception exp)
                        {
                            // A failed fetch is not rethrown. The outlet id is collected for the
                            // error11162 message at the end and the loop moves on.
                            lsServiceOK = "N";
                            lsErrorOutlet = lsErrorOutlet + ldrInfo[intIndex]["OutletId"] + "<br/>";
                        }
                    }

                    if (lsServiceOK == "Y" && lsNewConnStr == "Y")
                    {
                        // A null result from the service is reported as error3641 below; a
                        // non-null one is sent to the database.
                        if (ldsTouche != null)
                        {
                            ldtDel = ldsTouche.Tables[0].Copy();
                            // Up to 10000 rows go in one call as the whole DataSet's XML.
                            if (ldsTouche.Tables[0].Rows.Count <= 10000)
                            {
                                lsXMLdata = ldsTouche.GetXml();
                                LobjCon.CommandType = CommandType.StoredProcedure;
                                ldstbl = new DataSet();
                                LobjCon.SpName = "backprocdb..fb23_transfer_SQLTCH_MASTER_TCH";
                                FobjCommon.AddParameters(ref LobjCon, "@xmldata", lsXMLdata, SqlDbType.NText);
                                FobjCommon.AddParameters(ref LobjCon, "@xmlHeaderData", LsXmlData[4], SqlDbType.NText);
                                FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, SqlDbType.Char);
                                FobjCommon.AddParameters(ref LobjCon, "@corporate", LsXmlData[2], SqlDbType.Char);
                                FobjCommon.AddParameters(ref LobjCon, "@user_id", LsXmlData[1], SqlDbType.Char);
                                FobjCommon.AddParameters(ref LobjCon, "@outlet_id", ldrInfo[intIndex]["OutletId"].ToString(), SqlDbType.Char);
                                FobjCommon.AddParameters(ref LobjCon, "@outlet_ip", ldrInfo[intIndex]["WebServiceIP"].ToString(), SqlDbType.VarChar);
                                FobjCommon.AddParameters(ref LobjCon, "@status_msg", "", ParameterDirection.Output, SqlDbType.VarChar);
                                FobjCommon.Execute(ref LobjCon, ref ldstbl);
                                // Assignment replaces any earlier text in LsStatusMsg, including
                                // what the web service wrote through ref. The text is built as
                                // "second|third" from the output values, as in SaveXMLData.
                                if (LobjCon.ReturnStatus == 1)
                                {
                                    LsStatusMsg = LobjCon.OutputParameters[1].Value.ToString();
                                    LsStatusMsg = LsStatusMsg + "|";

                                    if (LobjCon.OutputParameters.Count > 2)
                                    {
                                        LsStatusMsg = LsStatusMsg + LobjCon.OutputParameters[2].Value;
                                    }
                                }
                                ldstbl = FobjCommon.ReNameLockTable(ldstbl, null);
                            }
                            else
                            {
                                // Chunks cover index_id value ranges, not row positions. For 25000
                                // rows the loop sends (0,10000] and (10000,20000] and exits with i
                                // at 30000, then the block below sends (20000,30000]. Each chunk's
                                // table is wrapped alone in a new DataSet to produce its XML.
                                for (i = 10000; i < ldsTouche.Tables[0].Rows.Count; i = i + 10000)
                                {
                                    ldsTmp = new DataSet();
                                    ldvtbl = new DataView(ldsTouche.Tables[0].Copy());
                                    ldtDel.Rows.Clear();
                                    ldvtbl.RowFilter = "index_id > " + (i - 10000) + " and index_id <= " + i;
                                    ldtDel = ldvtbl.ToTable();
                                    ldsTmp.Tables.Add(ldtDel);

                                    lsXMLdata = ldsTmp.GetXml();
                                    ldsTmp = null;
                                    ldvtbl = null;

                                    LobjCon.CommandType = CommandType.StoredProcedure;
                                    ldstbl = new DataSet();
                                    LobjCon.SpName = "backprocdb..fb23_transfer_SQLTCH_MASTER_TCH";
                                    FobjCommon.AddParameters(ref LobjCon, "@xmldata", lsXMLdata, SqlDbType.NText);
                                    FobjCommon.AddParameters(ref LobjCon, "@xmlHeaderData", LsXmlData[4], SqlDbType.NText);
                                    FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, SqlDbType.Char);
                                    FobjCommon.AddParameters(ref LobjCon, "@corporate", LsXmlData[2], SqlDbType.Char);
                                    FobjCommon.AddParameters(ref LobjCon, "@user_id", LsXmlData[1], SqlDbType.Char);
                                    FobjCommon.AddParameters(ref LobjCon, "@outlet_id", ldrInfo[intIndex]["OutletId"].ToString(), SqlDbType.Char);
                                    FobjCommon.AddParameters(ref LobjCon, "@outlet_ip", ldrInfo[intIndex]["WebServiceIP"].ToString(), SqlDbType.VarChar);
                                    FobjCommon.AddParameters(ref LobjCon, "@status_msg", "", ParameterDirection.Output, SqlDbType.VarChar);
                                    FobjCommon.Execute(ref LobjCon, ref ldstbl);
                                    if (LobjCon.ReturnStatus == 1)
                                    {
                                        LsStatusMsg = LobjCon.OutputParameters[1].Value.ToString();
                                        LsStatusMsg = LsStatusMsg + "|";

                                        if (LobjCon.OutputParameters.Count > 2)
                                        {
                                            LsStatusMsg = LsStatusMsg + LobjCon.OutputParameters[2].Value;
                                        }
                                    }
                                    ldstbl = FobjCommon.ReNameLockTable(ldstbl, null);
                                }
                                // The loop leaves i at the first multiple of 10000 not below the
                                // row count, so this test holds after the loop and the last range
                                // is sent. With exactly 20000 rows, the loop sends (0,10000] and
                                // this block sends (10000,20000].
                                if (i >= ldsTouche.Tables[0].Rows.Count)
                                {
                                    ldsTmp = new DataSet();
                                    ldvtbl = new DataView(ldsTouche.Tables[0].Copy());
                                    ldtDel.Rows.Clear();
                                    ldvtbl.RowFilter = "index_id > " + (i - 10000) + " and index_id <= " + i;
                                    ldtDel = ldvtbl.ToTable();
                                    ldsTmp.Tables.Add(ldtDel);

                                    lsXMLdata = ldsTmp.GetXml();
                                    ldsTmp = null;
                                    ldvtbl = null;

                                    LobjCon.CommandType = CommandType.StoredProcedure;
                                    ldstbl = new DataSet();
                                    LobjCon.SpName = "backprocdb..fb23_transfer_SQLTCH_MASTER_TCH";
                                    FobjCommon.AddParameters(ref LobjCon, "@xmldata", lsXMLdata, SqlDbType.NText);
                                    FobjCommon.AddParameters(ref LobjCon, "@xmlHeaderData", LsXmlData[4], SqlDbType.NText);
                                    FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, SqlDbType.Char);
                                    FobjCommon.AddParameters(ref LobjCon, "@corporate", LsXmlData[2], SqlDbType.Char);
                                    FobjCommon.AddParameters(ref LobjCon, "@user_id", LsXmlData[1], SqlDbType.Char);
                                    FobjCommon.AddParameters(ref LobjCon, "@outlet_id", ldrInfo[intIndex]["OutletId"].ToString(), SqlDbType.Char);
                                    FobjCommon.AddParameters(ref LobjCon, "@outlet_ip", ldrInfo[intIndex]["WebServiceIP"].ToString(), SqlDbType.VarChar);
                                    FobjCommon.AddParameters(ref LobjCon, "@status_msg", "", ParameterDirection.Output, SqlDbType.VarChar);
                                    FobjCommon.Execute(ref LobjCon, ref ldstbl);
                                    if (LobjCon.ReturnStatus == 1)
                                    {
                                        LsStatusMsg = LobjCon.OutputParameters[1].Value.ToString();
                                        LsStatusMsg = LsStatusMsg + "|";

                                        if (LobjCon.OutputParameters.Count > 2)
                                        {
                                            LsStatusMsg = LsStatusMsg + LobjCon.OutputParameters[2].Value;
                                        }
                                    }
                                    ldstbl = FobjCommon.ReNameLockTable(ldstbl, null);
                                }
                            }
                        }
                        else
                        {
                            // The outlet id is appended, any existing error3641 prefix is
                            // stripped, and the prefix is put back at the front, so it appears
                            // once ahead of all ids. For example, outlets O1 then O2 give the
                            // prefix followed by "O1<br/>O2<br/>".
                            LsStatusMsg = LsStatusMsg + ldrInfo[intIndex]["OutletId"] + "<br/>";
                            LsStatusMsg = LsStatusMsg.Replace("error3641~for Outlet Id : <br/>", "");
                            LsStatusMsg = "error3641~for Outlet Id : <br/>" + LsStatusMsg;
                        }
                    }
                }
                // Outlets whose web call threw are appended after any other status text as
                // error11162 followed by their ids, each ended by a line-break tag.
                if (lsErrorOutlet != "")
                {
                    LsStatusMsg = LsStatusMsg + "error11162~" + lsErrorOutlet;
                }
            }
            catch (Exception exp)
            {
                FobjCommon.WriteLog("GetPOSMaster()", exp.Source.ToString(), exp.Message.ToString());
                throw exp;
            }
            finally
            {
                LobjCon = null;
            }
            return ldstbl;
        }


        /// <summary>
        /// For each outlet of this property, first runs fb23_transfer_possale for the date range.
        /// Only when that returns 0 does it fetch sales from the outlet's web service and load them
        /// with fb23_transfer_SQLTCH_TCH, and when the load also returns 0 it sends that
        /// procedure's result back through UpdateSalesData. LsXmlData slots 0 to 5 fill the possale
        /// parameters, slot 7 is the user id, and the whole array goes to the service. Returns the
        /// last outlet's possale DataSet.
        /// </summary>
        public DataSet GetSalesData(DBActivity LobjCon, string[] LsXmlData, DataSet LdsServices, ref string LsStatusMsg)
        {
            DataSet ldstbl = null;
            DataSet ldstbldata = null;
            DataSet ldsTouche = null;

            string lsXMLdata = null;
            string lsErrorOutlet = null;
            string lsServiceOK = null;
            try
            {
                FobjPOSIF = new POSIF();
                FobjPOSIF.Timeout = System.Threading.Timeout.Infinite;

                lsErrorOutlet = "";
                DataRow[] ldrInfo = LdsServices.Tables["Touche"].Select("PropertyId='" + LobjCon.PropertyId + "'");
                for (int intIndex = 0; intIndex < ldrInfo.Length; intIndex++)
                {
                    lsServiceOK = "Y";
                    // A fresh DataSet for each outlet, so the value returned is from the last
                    // outlet's possale call.
                    ldstbldata = new DataSet();
                    LobjCon.CommandType = CommandType.StoredProcedure;
                    // Parameters are bound before SpName is assigned; the name only has to be in
                    // place by the time Execute runs.
                    FobjCommon.AddParameters(ref LobjCon, "@start_date", LsXmlData[0], SqlDbType.DateTime);
                    FobjCommon.AddParameters(ref LobjCon, "@end_date", LsXmlData[1], SqlDbType.DateTime);
                    FobjCommon.AddParameters(ref LobjCon, "@which_pos", LsXmlData[2], SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@process", LsXmlData[3], SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@corporate_touche", LsXmlData[4], SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@WSInstalled", LsXmlData[5], SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@dbuserName", LobjCon.UserId, SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@outlet_id", ldrInfo[intIndex]["OutletId"].ToString(), SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, SqlDbType.NVarChar);
                    FobjCommon.AddParameters(ref LobjCon, "@return_code", "", ParameterDirection.Output, SqlDbType.VarChar);
                    LobjCon.SpName = "backprocdb..fb23_transfer_possale";
                    FobjCommon.Execute(ref LobjCon, ref ldstbldata);
                    // A non-zero status skips this outlet with no web call and no entry in either
                    // error list.
                    if (LobjCon.ReturnStatus == 0)
                    {
                        FobjPOSIF.Url = "http://" + ldrInfo[intIndex]["WebServiceIP"] + "/IFWebService/POSIF.asmx";
                        try
                        {
                            // The service call may also write into LsStatusMsg through ref.
                            ldsTouche = FobjPOSIF.GetSalesData(LsXmlData, LobjCon.PropertyId, ldrInfo[intIndex]["ConnString"].ToString(), ldrInfo[intIndex]["OutletId"].ToString(), ref LsStatusMsg);
                        }
                        catch (Exception exp)
                        {
                            // As in GetPOSMaster, a failed fetch is collected for error11162
                            // rather than rethrown.
                            lsServiceOK = "N";
                            lsErrorOutlet = lsErrorOutlet + ldrInfo[intIndex]["OutletId"] + "<br/>";
                        }

                        if (lsServiceOK == "Y")
                        {
                            if (ldsTouche != null)
                            {
                                // Line breaks are stripped from the XML before it is passed as
                                // @xmldata.
                                lsXMLdata = ldsTouche.GetXml().Replace("\r\n","");
                                LobjCon.CommandType = CommandType.StoredProcedure;
                                ldstbl = new DataSet();
                                LobjCon.SpName = "backprocdb..fb23_transfer_SQLTCH_TCH";
                                FobjCommon.AddParameters(ref LobjCon, "@xmldata", lsXMLdata, SqlDbType.NText);
                                FobjCommon.AddParameters(ref LobjCon, "@start_date", LsXmlData[0], SqlDbType.DateTime);
                                FobjCommon.AddParameters(ref LobjCon, "@end_date", LsXmlData[1], SqlDbType.DateTime);
                                FobjCommon.AddParameters(ref LobjCon, "@which_pos", LsXmlData[2], SqlDbType.NVarChar);
                                FobjCommon.AddParameters(ref LobjCon, "@property_id", LobjCon.PropertyId, SqlDbType.Char);
                                // The user id for the load comes from slot 7, which the possale
                                // call above does not use.
                                FobjCommon.AddParameters(ref LobjCon, "@user_id", LsXmlData[7], SqlDbType.NVarChar);
                                FobjCommon.AddParameters(ref LobjCon, "@outlet_id", ldrInfo[intIndex]["OutletId"].ToString(), SqlDbType.Char);
                                FobjCommon.AddParameters(ref LobjCon, "@outlet_ip", ldrInfo[intIndex]["WebServiceIP"].ToString(), SqlDbType.VarChar);
                                FobjCommon.AddParameters(ref LobjCon, "@status_msg", "", ParameterDirection.Output, SqlDbType.VarChar);
                                FobjCommon.Execute(ref LobjCon, ref ldstbl);
                                // Status 0 returns the load procedure's output DataSet to the
                                // outlet as XML. Status 1 instead overwrites LsStatusMsg with
                                // "second|third" from the output values.
                                if (LobjCon.ReturnStatus == 0)
                                {
                                    FobjPOSIF.UpdateSalesData(ldstbl.GetXml(), LobjCon.PropertyId, ldrInfo[intIndex]["ConnString"].ToString(), ldrInfo[intIndex]["OutletId"].ToString(), ref LsStatusMsg);
                                }
                                else if (LobjCon.ReturnStatus == 1)
                                {
                                    LsStatusMsg = LobjCon.OutputParameters[1].Value.ToString();
                                    LsStatusMsg = LsStatusMsg + "|";

                                    if (LobjCon.OutputParameters.Count > 2)
                                    {
                                        LsStatusMsg = LsStatusMsg + LobjCon.OutputParameters[2].Value;
                                    }
                                }
                                ldstbl = FobjCommon.ReNameLockTable(ldstbl, null);
                            }
                            else
                            {
                                // Same single-prefix error3641 build as in GetPOSMaster, listing
                                // outlets whose service returned null.
                                LsStatusMsg = LsStatusMsg + ldrInfo[intIndex]["OutletId"] + "<br/>";
                                LsStatusMsg = LsStatusMsg.Replace("error3641~for Outlet Id : <br/>", "");
                                LsStatusMsg = "error3641~for Outlet Id : <br/>" + LsStatusMsg;
                            }
                        }
                    }
                }
                if (lsErrorOutlet != "")
                {
                    LsStatusMsg = LsStatusMsg + "error11162~" + lsErrorOutlet;
                }
                // Applied to the possale DataSet that is returned.
                ldstbldata = FobjCommon.ReNameLockTable(ldstbldata, null);
            }
            catch (Exception exp)
            {
                FobjCommon.WriteLog("GetSalesData()", exp.Source.ToString(), exp.Message.ToString());
                throw exp;
            }
            finally
            {
                // Clears only the local reference; the caller's DBActivity is unaffected.
                LobjCon = null;
            }
            return ldstbldata;
        }
        #endregion

    }
}
