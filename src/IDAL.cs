/*
 * Declares the data-access contract that the FNB data classes implement against a DBActivity
 * connection object. Results come back as a DataSet or a bool, and status or error text returns
 * through ref strings. LobjParam is passed by ref, so an implementation may write back into the
 * caller's array.
 */
using System.Data;
using BELVANO.WISHDB;

namespace BELVANO.FNBDAL
{
    public interface IDAL
    {
        DataSet SaveRecord(DBActivity LobjCon, ref object[] LobjParam, string SaveMode, ref string StatusMsg);

        bool SaveRecord(DBActivity LobjCon, DataSet ds, string SaveMode, ref string StatusMsg);

        bool SaveXMLData(DBActivity LobjCon, int LiMethodID, string LsXmlData, int LiRowCount, string LsMode, ref string LsStatusMsg);

        DataSet SaveXMLData(DBActivity LobjCon, int LiMethodID, string[] LsXmlData, ref string LsStatusMsg);

        bool DeleteRecord(DBActivity LobjCon, string keys, ref string StatusMsg);

        DataSet LoadBrwData(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID, ref string LsErrorCode, ref string LsErrorMsg);

        DataSet LoadDlgData(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID, ref string LsErrorCode, ref string LsErrorMsg);

        bool DeleteRecord(DBActivity LobjCon, ref object[] LobjParam, int LiMethodID, ref string LsErrorCode, ref string LsErrorMsg);
    }
}
