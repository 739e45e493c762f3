/*
 * Checks the data-access classes for open items, restaurant menu links, POS sale transfers, daily
 * POS sales and the sales forecast. Each test queues an answer through Answer or AnswerTables,
 * calls one LoadBrwData, LoadDlgData or SaveXMLData, and then reads Last, the most recent recorded
 * procedure call. The assertions cover the procedure name, selected bound parameters, the property
 * id taken from the DBActivity, and the table names of the returned DataSet. They also cover how
 * the return status and output values are folded into ErrorCode or StatusMsg. DalTest's
 * constructor resets the factory, so each test starts with an empty call log and no queued answer.
 */
using System.Linq;
using BELVANO.FNBDAL;
using Xunit;

namespace FNBDAL.Tests
{
    /// <summary>Open items posted on POS, POS setup and transfers, daily POS sales and the sales forecast.</summary>
    public class POSTests : DalTest
    {
        [Fact]
        public void FB19_LoadBrwData_browses_open_items_of_a_sale_date()
        {
            // Browse values start with page index and page size, then four blank paging fields;
            // the test expects the seventh value, at index 6, to reach @sale_date.
            object[] LobjParam = { 1, 20, "", "", "", "", "2026-12-01" };
            // Four empty tables are queued and expected back renamed in order, except the third,
            // which keeps the data adapter's default name Table2.
            AnswerTables(4);

            var LdsResult = new clsFB19(LogParam).LoadBrwData(Con(), ref LobjParam, 0, ref ErrorCode, ref ErrorMsg);

            Assert.Equal("backprocdb..fb19_LoadBrw", Last.SpName);
            Assert.Equal("2026-12-01", Last["@sale_date"]);
            Assert.Equal(Property, Last["@property_id"]);
            Assert.Equal(new[] { "BrwData", "NoOfRecord", "Table2", "LOCKROW" }, Names(LdsResult));
        }

        [Fact]
        public void FB19_LoadDlgData_loads_an_open_item()
        {
            // The integer 5 must come back as the string "5" in @seq_no, because Assert.Equal
            // compares it with a string, so the sequence number is bound as text.
            object[] LobjParam = { 5, "<lock/>" };

            var LdsResult = new clsFB19(LogParam).LoadDlgData(Con(), ref LobjParam, 0, ref ErrorCode, ref ErrorMsg);

            Assert.Equal("backprocdb..fb19_LoadDlg", Last.SpName);
            Assert.Equal("5", Last["@seq_no"]);
            Assert.Equal("<lock/>", Last["@xmllock"]);
            Assert.Equal(Property, Last["@property_id"]);
            Assert.Equal(new[] { "POSOpenItem" }, Names(LdsResult));
        }

        [Fact]
        public void FB19_SaveXMLData_1_deletes_an_open_item_and_reports_error3512_on_status_1()
        {
            // Answer(1) queues return status 1 with no output values; the test expects that status
            // alone to yield the message error3512.
            Answer(1);

            // Method 1 takes the sequence number first and the user second.
            new clsFB19(LogParam).SaveXMLData(Con(), 1, new[] { "12", "user1" }, ref StatusMsg);

            Assert.Equal("backprocdb..fb19q_04", Last.SpName);
            Assert.Equal("12", Last["@seq_no"]);
            Assert.Equal(Property, Last["@property_id"]);
            Assert.Equal("error3512", StatusMsg);
        }

        [Fact]
        public void FB21_LoadBrwData_browses_restaurant_menu_links()
        {
            // Method 1 reads the lock XML at index 6 and the restaurant code at index 7, after the
            // six paging values.
            object[] LobjParam = { 1, 20, "", "", "", "", "<lock/>", "R1" };
            AnswerTables(4);

            var LdsResult = new clsFB21POSRest(LogParam).LoadBrwData(Con(), ref LobjParam, 1, ref ErrorCode, ref ErrorMsg);

            Assert.Equal("backprocdb..fb21_POSRestMenuLnk_LoadBrw", Last.SpName);
            Assert.Equal("R1", Last["@rest_code"]);
            Assert.Equal("<lock/>", Last["@xmllock"]);
            Assert.Equal(Property, Last["@property_id"]);
            Assert.Equal(new[] { "BrwData", "NoOfRecord", "DlgData", "LOCKROW" }, Names(LdsResult));
        }

        [Fact]
        public void FB21_LoadDlgData_3_loads_the_last_sale_dates()
        {
            // Method 3 takes a single select-all flag and returns five tables, the last being
            // LOCKROW.
            object[] LobjParam = { "Y" };
            AnswerTables(5);

            var LdsResult = new clsFB21POSRest(LogParam).LoadDlgData(Con(), ref LobjParam, 3, ref ErrorCode, ref ErrorMsg);

            Assert.Equal("backprocdb..fb13q_01", Last.SpName);
            Assert.Equal("Y", Last["@selectAll"]);
            Assert.Equal(Property, Last["@property_id"]);
            Assert.Equal(new[] { "POSMaster", "LastSaleDate", "Which_POS", "Outlet_SaleDate", "LOCKROW" }, Names(LdsResult));
        }

        [Fact]
        public void Blank_or_null_optional_values_are_left_unbound()
        {
            // An empty sale date at index 6 must leave @sale_date out of the call entirely, not
            // bound as an empty string.
            object[] LobjBrw = { 1, 20, "", "", "", "", "" };
            new clsFB19(LogParam).LoadBrwData(Con(), ref LobjBrw, 0, ref ErrorCode, ref ErrorMsg);
            Assert.False(Bound("@sale_date"));

            // A null lock at index 1 is treated the same way.
            object[] LobjDlg = { 5, null };
            new clsFB19(LogParam).LoadDlgData(Con(), ref LobjDlg, 0, ref ErrorCode, ref ErrorMsg);
            Assert.False(Bound("@xmllock"));

            // Both a single space and null count as blank for the select-all flag, so a
            // whitespace-only value is skipped as well; each pass makes a fresh call, so Last is
            // that pass's call.
            foreach (object LobjSelectAll in new object[] { " ", null })
            {
                object[] LobjParam = { LobjSelectAll };
                new clsFB21POSRest(LogParam).LoadDlgData(Con(), ref LobjParam, 3, ref ErrorCode, ref ErrorMsg);
                Assert.False(Bound("@selectAll"));
            }
        }

        [Fact]
        public void FB21_SaveXMLData_8_starts_a_POS_sale_transfer()
        {
            // The queued @return_code output, not the return status, is what becomes StatusMsg for
            // method 8.
            Answer(1, "@return_code", "err3900");

            // For this POS code, method 8 reads start date, end date, POS code, process and user;
            // the DB user name and property come from the DBActivity, giving the seven values
            // checked in order.
            new clsFB21POSRest(LogParam).SaveXMLData(Con(), 8, new[] { "2026-12-01", "2026-12-02", "SQLTCH", "T", "user1" }, ref StatusMsg);

            Assert.Equal("backprocdb..fb23_transfer_possale", Last.SpName);
            Assert.Equal(new object[] { "2026-12-01", "2026-12-02", "SQLTCH", "T", "user1", "dbuser", Property },
                new[] { "@start_date", "@end_date", "@which_pos", "@process", "@user_id", "@dbuserName", "@property_id" }.Select(n => Last[n]));
            Assert.Equal("err3900", StatusMsg);
        }

        [Fact]
        public void FB21_SaveXMLData_8_and_9_choose_the_procedure_by_the_POS()
        {
            var LobjPOSRest = new clsFB21POSRest(LogParam);
            // With this POS code the array is read differently: user at index 3, transfer flag at
            // index 4 and process at index 5, and no DB user name is bound.
            LobjPOSRest.SaveXMLData(Con(), 8, new[] { "2026-12-01", "2026-12-02", "INFRASYS", "user1", "Y", "T" }, ref StatusMsg);
            Assert.Equal("backprocdb..infrasys2", Last.SpName);
            Assert.Equal(new object[] { "Y", "user1", "T" }, new[] { "@transfer_flag", "@user_id", "@process" }.Select(n => Last[n]));
            Assert.False(Bound("@dbuserName"));

            // Method 9 with the same code reaches the same procedure from a four-value array,
            // whose last value becomes the process.
            LobjPOSRest.SaveXMLData(Con(), 9, new[] { "INFRASYS", "user1", "Y", "M" }, ref StatusMsg);
            Assert.Equal("backprocdb..infrasys2", Last.SpName);
            Assert.Equal("M", Last["@process"]);

            // The other two codes in method 9 go to their own procedures, and both bind the DB
            // user name from the DBActivity.
            LobjPOSRest.SaveXMLData(Con(), 9, new[] { "SQLTCH", "user1" }, ref StatusMsg);
            Assert.Equal("backprocdb..fb23_import", Last.SpName);
            Assert.Equal("dbuser", Last["@dbuserName"]);

            LobjPOSRest.SaveXMLData(Con(), 9, new[] { "MICROS", "user1" }, ref StatusMsg);
            Assert.Equal("backprocdb..fb23_transfer_posmaster", Last.SpName);
            Assert.Equal("dbuser", Last["@dbuserName"]);
        }

        [Fact]
        public void FB24_LoadDlgData_loads_daily_POS_sales()
        {
            object[] LobjParam = { "2026-12-01", "M1", "O1", "L", "<lock/>" };
            // Four tables with return status 1; the load still returns its data, and the test
            // expects "1" in ErrorCode.
            AnswerTables(4, 1);

            var LdsResult = new clsFB24POSSale(LogParam).LoadDlgData(Con(), ref LobjParam, 0, ref ErrorCode, ref ErrorMsg);

            Assert.Equal("backprocdb..fb24q_LoadSave", Last.SpName);
            // Load and save share fb24q_LoadSave and are told apart by @select_flag: S here, U in
            // the save below.
            Assert.Equal("S", Last["@select_flag"]);
            Assert.Equal("O1", Last["@pos_outlet_id"]);
            Assert.Equal(Property, Last["@property_id"]);
            Assert.Equal(new[] { "rest_code", "menu_id", "meal_type", "Details" }, Names(LdsResult));
            Assert.Equal("1", ErrorCode);
        }

        [Fact]
        public void FB24_SaveXMLData_saves_daily_POS_sales()
        {
            // The save joins return status and @status output with a bar, so 1 and error4700
            // become 1|error4700.
            Answer(1, "@status", "error4700");

            var LdsResult = new clsFB24POSSale(LogParam).SaveXMLData(Con(), 0, new[] { "2026-12-01", "M1", "O1", "L", "<d/>", "<log/>" }, ref StatusMsg);

            Assert.Equal("backprocdb..fb24q_LoadSave", Last.SpName);
            Assert.Equal("U", Last["@select_flag"]);
            Assert.Equal("<d/>", Last["@xmldata"]);
            Assert.Equal(Property, Last["@property_id"]);
            // Only a LOCKROW table is expected, although no result table was queued.
            Assert.Equal(new[] { "LOCKROW" }, Names(LdsResult));
            Assert.Equal("1|error4700", StatusMsg);
        }

        [Fact]
        public void FB31_LoadDlgData_0_loads_the_forecast_of_a_day()
        {
            object[] LobjParam = { "2026-12-01", "O1", "<lock/>" };
            // Method 0 reports only the return status "2" and drops the @status output, unlike the
            // range load further down.
            Answer(2, "@status", "unread");

            var LdsResult = new clsFB31POSSalesForecast(LogParam).LoadDlgData(Con(), ref LobjParam, 0, ref ErrorCode, ref ErrorMsg);

            Assert.Equal("backprocdb..fb31q_Load", Last.SpName);
            Assert.Equal("2026-12-01", Last["@sale_date"]);
            Assert.Equal(Property, Last["@property_id"]);
            Assert.Equal(new[] { "Details" }, Names(LdsResult));
            Assert.Equal("2", ErrorCode);
        }

        [Fact]
        public void FB31_SaveXMLData_0_saves_the_forecast_of_a_day()
        {
            Answer(1, "@status", "error5300");

            var LdsResult = new clsFB31POSSalesForecast(LogParam).SaveXMLData(Con(), 0, new[] { "2026-12-01", "O1", "<d/>", "<log/>" }, ref StatusMsg);

            Assert.Equal("backprocdb..fb31q_Save", Last.SpName);
            Assert.Equal("<log/>", Last["@xmltranslog"]);
            Assert.Equal(Property, Last["@property_id"]);
            Assert.Equal(new[] { "LOCKROW" }, Names(LdsResult));
            Assert.Equal("1|error5300", StatusMsg);
        }

        [Fact]
        public void FB31_the_range_load_and_save_report_the_status_too()
        {
            // Method 1 works on a date range and reports status and output joined, giving
            // "3|range".
            object[] LobjParam = { "2026-12-01", "2026-12-07", "O1", "2026-12-01", "user1" };
            Answer(3, "@status", "range");
            new clsFB31POSSalesForecast(LogParam).LoadDlgData(Con(), ref LobjParam, 1, ref ErrorCode, ref ErrorMsg);
            Assert.Equal("backprocdb..fb30q_Load", Last.SpName);
            Assert.Equal("3|range", ErrorCode);

            Answer(1, "@status", "saved");
            // The range save reads its request type at index 5 and also reports status and output
            // as "1|saved".
            new clsFB31POSSalesForecast(LogParam).SaveXMLData(Con(), 1, new[] { "2026-12-01", "2026-12-07", "O1", "2026-12-01", "user1", "W", "<d/>" }, ref StatusMsg);
            Assert.Equal("backprocdb..fb30q_Save", Last.SpName);
            Assert.Equal("W", Last["@rq_type"]);
            Assert.Equal("1|saved", StatusMsg);
        }
    }
}
