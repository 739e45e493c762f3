/*
 * Checks the clsFB10 beverage stock load, save and delete and the clsFB11 browse, using queued
 * answers and the last recorded call. The @errorCode output goes to ErrorCode on a load and to
 * StatusMsg on a save, without the status. Delete returns true for any status of zero or below,
 * and only on a positive status does it append the code to ErrorCode.
 */
using BELVANO.FNBDAL;
using Xunit;

namespace FNBDAL.Tests
{
    /// <summary>Beverage stock: load, save, delete and browse.</summary>
    public class StockTests : DalTest
    {
        [Fact]
        public void FB10_LoadDlgData_loads_beverage_stock_and_reports_its_error_code()
        {
            // Index 5 is a space, so @item_id stays unbound; index 3 is the stock department and
            // index 6 the pack.
            object[] LobjParam = { "E", "1", "2026-12-01", "D1", "G1", " ", "PK1", "<lock/>" };
            Answer(1, "@errorCode", "err1100");

            var LdsResult = new clsFB10(LogParam).LoadDlgData(Con(), ref LobjParam, 0, ref ErrorCode, ref ErrorMsg);

            Assert.Equal("backprocdb..fb10_LoadDlg", Last.SpName);
            Assert.Equal("D1", Last["@stock_dept"]);
            Assert.False(Bound("@item_id"));
            Assert.Equal("PK1", Last["@pack_id"]);
            Assert.Equal(Property, Last["@property_id"]);
            Assert.Equal(new[] { "LOCKROW" }, Names(LdsResult));
            Assert.Equal("err1100", ErrorCode);
        }

        [Fact]
        public void FB10_LoadDlgData_sends_a_blank_stock_date_as_null()
        {
            // Unlike other blank values, an empty stock date is bound as DBNull rather than left
            // out.
            object[] LobjParam = { "N", "1", "", "D1", "G1", "", "", "" };

            new clsFB10(LogParam).LoadDlgData(Con(), ref LobjParam, 0, ref ErrorCode, ref ErrorMsg);

            Assert.Equal(System.DBNull.Value, Last["@stock_date"]);
        }

        [Fact]
        public void FB10_SaveXMLData_saves_beverage_stock_and_reports_its_error_code()
        {
            Answer(2, "@errorCode", "err1200");

            // The header goes to @xmlHeaderData and the detail to @xmlData, and the code err1200
            // reaches StatusMsg without the status 2.
            var LdsResult = new clsFB10(LogParam).SaveXMLData(Con(), 0, new[] { "<h/>", "<d/>" }, ref StatusMsg);

            Assert.Equal("backprocdb..fb10_Save", Last.SpName);
            Assert.Equal("<h/>", Last["@xmlHeaderData"]);
            Assert.Equal("<d/>", Last["@xmlData"]);
            Assert.Equal(new[] { "LOCKROW" }, Names(LdsResult));
            Assert.Equal("err1200", StatusMsg);
        }

        [Fact]
        public void FB10_DeleteRecord_appends_the_error_code_on_a_positive_status()
        {
            // The delete takes a single XML value at index 0.
            object[] LobjParam = { "<del/>" };
            ErrorCode = "prev";
            Answer(1, "@errorCode", "err1300");

            bool LbDeleted = new clsFB10(LogParam).DeleteRecord(Con(), ref LobjParam, 0, ref ErrorCode, ref ErrorMsg);

            Assert.Equal("backprocdb..fb10q_Delete", Last.SpName);
            Assert.Equal("<del/>", Last["@xmldata"]);
            Assert.False(LbDeleted);
            Assert.Equal("prev|err1300", ErrorCode);
        }

        [Fact]
        public void FB10_DeleteRecord_succeeds_on_a_zero_or_negative_status_and_keeps_the_code()
        {
            object[] LobjParam = { "<del/>" };
            ErrorCode = "prev";
            // A status of -1 still counts as success, so err1301 is never appended.
            Answer(-1, "@errorCode", "err1301");

            Assert.True(new clsFB10(LogParam).DeleteRecord(Con(), ref LobjParam, 0, ref ErrorCode, ref ErrorMsg));
            Assert.Equal("prev", ErrorCode);
        }

        [Fact]
        public void FB11_LoadBrwData_browses_beverage_stock()
        {
            // Args(14, 3, 50) gives 3, 50 and then v2 to v13; the test expects v9 at index 9 for
            // @date_from, v13 at index 13 for @user_id, and the page index 3 kept as an int.
            object[] LobjParam = Args(14, 3, 50);
            // Three queued tables are expected back as BrwData, NoOfRecord and LOCKROW.
            AnswerTables(3);

            var LdsResult = new clsFB11(LogParam).LoadBrwData(Con(), ref LobjParam, 0, ref ErrorCode, ref ErrorMsg);

            Assert.Equal("backprocdb..fb11_LoadBrw", Last.SpName);
            Assert.Equal(3, Last["@pageindex"]);
            Assert.Equal("v9", Last["@date_from"]);
            Assert.Equal("v13", Last["@user_id"]);
            Assert.Equal(Property, Last["@property_id"]);
            Assert.Equal(new[] { "BrwData", "NoOfRecord", "LOCKROW" }, Names(LdsResult));
        }
    }
}
