/*
 * Covers bill of materials runs, stock depletion, semi-finished production, clsFB32 details and
 * daily item processing by queuing a status and outputs, calling the class and checking the last
 * recorded call. The classes build their result text in different ways. clsFB15 joins status and
 * message with a bar and switches to a five-field failure form when a return code is set. clsFB27
 * turns the status into true or false, and clsFB28 and clsFB33 pass only the output value through.
 */
using BELVANO.FNBDAL;
using Xunit;

namespace FNBDAL.Tests
{
    /// <summary>Bill of materials, stock depletion, semi-finished production, clsFB32 and daily item processing.</summary>
    public class ProductionTests : DalTest
    {
        private static readonly string[] FsBOM = { "2026-12-01", "2026-12-07", "user1", "2026-12-08", "Y", "<lock/>", "unused", "RUN" };

        [Fact]
        public void FB15_SaveXMLData_runs_a_bill_of_materials()
        {
            // A single-space @return_code counts as no return code, so the message is just status
            // and @status: 0|done.
            Answer(0, "@status", "done", "@return_code", " ");

            var LdsResult = new clsFB15BOM(LogParam).SaveXMLData(Con(), 0, FsBOM, ref StatusMsg);

            Assert.Equal("backprocdb..fb15q_Save", Last.SpName);
            Assert.Equal("RUN", Last["@action_type"]);
            Assert.Equal(Property, Last["@property_id"]);
            Assert.Equal(new[] { "LOCKROW" }, Names(LdsResult));
            Assert.Equal("0|done", StatusMsg);
        }

        [Fact]
        public void FB15_a_return_code_makes_the_five_field_failure_message()
        {
            // With return code E15 the message has five bar-separated fields: status, @status, a
            // fixed Failed to Process text, and the code between two runs of ten asterisks.
            Answer(1, "@status", "stopped", "@return_code", "E15");

            new clsFB15BOM(LogParam).SaveXMLData(Con(), 0, FsBOM, ref StatusMsg);

            Assert.Equal("1|stopped|Failed to Process|**********E15|**********", StatusMsg);
        }

        [Fact]
        public void FB27_LoadDlgData_loads_the_depletion_list_and_reports_its_error_code()
        {
            // Args(13, ...) gives the date followed by v1 to v12, so v12, at index 12, is the
            // value expected in @qty_ind.
            object[] LobjParam = Args(13, "2026-12-01");
            Answer(1, "@errorCode", "err4800");

            var LdsResult = new clsFB27(LogParam).LoadDlgData(Con(), ref LobjParam, 1, ref ErrorCode, ref ErrorMsg);

            Assert.Equal("backprocdb..fb27_LoadDlg", Last.SpName);
            Assert.Equal("2026-12-01", Last["@till_date"]);
            Assert.Equal("v12", Last["@qty_ind"]);
            Assert.Equal(Property, Last["@property_id"]);
            Assert.Equal(new[] { "LOCKROW" }, Names(LdsResult));
            Assert.Equal("err4800", ErrorCode);

            // Methods 0 and 2 register no output, so a failure reports the return status.
            LobjParam = Args(8, "2026-12-01");
            Answer(2);
            new clsFB27(LogParam).LoadDlgData(Con(), ref LobjParam, 2, ref ErrorCode, ref ErrorMsg);
            Assert.Equal("backprocdb..fb27_LoadDlg_saledate_wise_depleted_qty", Last.SpName);
            Assert.Equal("2", ErrorCode);
        }

        [Fact]
        public void FB27_SaveXMLData_0_saves_the_depletion_as_true_or_false_with_the_code()
        {
            // Return status 0 maps to true, and the @errorCode output follows unchanged after the
            // bar.
            Answer(0, "@errorCode", "Saved");
            var LdsResult = new clsFB27(LogParam).SaveXMLData(Con(), 0, new[] { "<h/>", "<d/>" }, ref StatusMsg);
            Assert.Equal("backprocdb..fb27_Save", Last.SpName);
            Assert.Equal("<d/>", Last["@xmlData"]);
            Assert.Equal(new[] { "LOCKROW" }, Names(LdsResult));
            Assert.Equal("true|Saved", StatusMsg);

            // Status 1 maps to false, and the code comes back lower-cased: ERR4900 becomes
            // err4900.
            Answer(1, "@errorCode", "ERR4900");
            new clsFB27(LogParam).SaveXMLData(Con(), 0, new[] { "<h/>", "<d/>" }, ref StatusMsg);
            Assert.Equal("false|err4900", StatusMsg);
        }

        [Fact]
        public void FB28_LoadDlgData_loads_semi_finished_production()
        {
            object[] LobjParam = { "2026-12-01", "S1", "D1", "N", "<lock/>" };
            // Two queued tables come back as SemiFinishItem and LOCKROW.
            AnswerTables(2);

            var LdsResult = new clsFB28(LogParam).LoadDlgData(Con(), ref LobjParam, 0, ref ErrorCode, ref ErrorMsg);

            Assert.Equal("backprocdb..fb28_LoadDlg", Last.SpName);
            Assert.Equal("S1", Last["@store_id"]);
            Assert.Equal("<lock/>", Last["@xmllock"]);
            Assert.Equal(Property, Last["@property_id"]);
            Assert.Equal(new[] { "SemiFinishItem", "LOCKROW" }, Names(LdsResult));
        }

        [Fact]
        public void FB28_SaveXMLData_saves_semi_finished_production()
        {
            // Only the @status output is kept; return status 1 adds no prefix.
            Answer(1, "@status", "err5100");

            var LdsResult = new clsFB28(LogParam).SaveXMLData(Con(), 0, new[] { "<d/>", "<lock/>", "<log/>" }, ref StatusMsg);

            Assert.Equal("backprocdb..fb28_Save", Last.SpName);
            Assert.Equal("<log/>", Last["@xmltranslog"]);
            Assert.Equal(new[] { "LOCKROW" }, Names(LdsResult));
            Assert.Equal("err5100", StatusMsg);
        }

        [Fact]
        public void FB32_LoadDlgData_loads_its_details()
        {
            object[] LobjParam = { "<lock/>" };
            // Two tables with return status 4; that status is expected in ErrorCode as the string
            // "4".
            AnswerTables(2, 4);

            var LdsResult = new clsFB32(LogParam).LoadDlgData(Con(), ref LobjParam, 0, ref ErrorCode, ref ErrorMsg);

            Assert.Equal("backprocdb..fb32_LoadDlg", Last.SpName);
            Assert.Equal("<lock/>", Last["@xmllock"]);
            Assert.Equal(Property, Last["@property_id"]);
            Assert.Equal(new[] { "SeqNum", "LOCKROW" }, Names(LdsResult));
            Assert.Equal("4", ErrorCode);
        }

        [Fact]
        public void FB33_LoadDlgData_loads_the_items_of_a_date_store_and_department()
        {
            // The lock at index 4 is an empty string and stays unbound, while the eighth value
            // feeds @no.
            object[] LobjParam = { "2026-12-01", "S1", "D1", "N", "", "F", "Yes", "No" };

            var LdsResult = new clsFB33(LogParam).LoadDlgData(Con(), ref LobjParam, 0, ref ErrorCode, ref ErrorMsg);

            Assert.Equal("backprocdb..fb33_LoadDlg", Last.SpName);
            Assert.Equal("D1", Last["@dept_id"]);
            Assert.False(Bound("@xmllock"));
            Assert.Equal("No", Last["@no"]);
            Assert.Equal(Property, Last["@property_id"]);
            Assert.Equal(new[] { "Item" }, Names(LdsResult));
        }

        [Fact]
        public void FB33_SaveXMLData_1_saves_daily_item_processing()
        {
            // Method 1 keeps only the @status output, whatever the return status.
            Answer(2, "@status", "err5700");

            var LdsResult = new clsFB33(LogParam).SaveXMLData(Con(), 1, new[] { "<h/>", "<d/>", "<log/>" }, ref StatusMsg);

            Assert.Equal("backprocdb..fb33_Save", Last.SpName);
            Assert.Equal("<h/>", Last["@xmlHeaderdata"]);
            Assert.Equal(new[] { "LOCKROW" }, Names(LdsResult));
            Assert.Equal("err5700", StatusMsg);
        }
    }
}
