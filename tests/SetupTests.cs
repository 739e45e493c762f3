/*
 * Runs the same load, save and browse checks across the setup classes with xUnit theories. Dal
 * creates each class from its Type and passes LogParam to its constructor. The rows tie each class
 * to its procedure, key parameter and first table name, and to the output that holds its status
 * text: most read @status, while clsFB13Control and clsFB19 read @status_msg. The load rows also
 * show which classes copy @status into ErrorCode and which leave it alone.
 */
using System;
using BELVANO.FNBDAL;
using Xunit;

namespace FNBDAL.Tests
{
    /// <summary>The F&amp;B setup forms: groups, items, POS links, recipe and transaction groups and types, control data.</summary>
    public class SetupTests : DalTest
    {
        [Theory]
        [InlineData(typeof(clsFB12Groups), "backprocdb..fb12q_09_LoadDlg", "@fnb_group_id", "Groups", "")]
        [InlineData(typeof(clsFB12ItemsSetUp), "backprocdb..fb12q_11_LoadDlg", "@item_id", "ItemSetUp", "err600")]
        [InlineData(typeof(clsFB12MainGroups), "backprocdb..fb12q_07_LoadDlg", "@fnb_main_group_id", "MainGroup", "")]
        [InlineData(typeof(clsFB12POSInvDeptLink), "backprocdb..fb12q_05_LoadDlg", "@dep_id", "POSINVDeptLnk", "")]
        [InlineData(typeof(clsFB12RecipeGroups), "backprocdb..fb12q_01_LoadDlg", "@recipe_grp_id", "RecipeGroup", "")]
        [InlineData(typeof(clsFB12TranGroups), "backprocdb..fb12q_13_LoadDlg", "@tran_group_id", "TranGroup", "")]
        [InlineData(typeof(clsFB12TranTypes), "backprocdb..fb12q_03_LoadDlg", "@transaction_typ", "TranType", "")]
        public void LoadDlgData_loads_one_setup_record(Type LtClass, string LsSpName, string LsKey, string LsTable, string LsErrorCode)
        {
            // The key is at index 0 and the lock at index 1.
            object[] LobjParam = { "K1", "<lock/>" };
            // Two tables with return 0: the first is renamed per class, and the second becomes
            // LOCKROW.
            AnswerTables(2, 0, "@status", "err600");

            var LdsResult = Dal(LtClass).LoadDlgData(Con(), ref LobjParam, 0, ref ErrorCode, ref ErrorMsg);

            Assert.Equal(LsSpName, Last.SpName);
            Assert.Equal("K1", Last[LsKey]);
            Assert.Equal("<lock/>", Last["@xmllock"]);
            Assert.Equal(Property, Last["@property_id"]);
            Assert.Equal(new[] { LsTable, "LOCKROW" }, Names(LdsResult));
            Assert.Equal(LsErrorCode, ErrorCode);
        }

        /// <summary>
        /// clsFB21POSRest is the only row that saves through method 1; all the others use method 0.
        /// </summary>
        [Theory]
        [InlineData(typeof(clsFB12Groups), 0, "backprocdb..fb12q_10_Save", "@status")]
        [InlineData(typeof(clsFB12ItemsSetUp), 0, "backprocdb..fb12q_12_Save", "@status")]
        [InlineData(typeof(clsFB12MainGroups), 0, "backprocdb..fb12q_08_Save", "@status")]
        [InlineData(typeof(clsFB12POSInvDeptLink), 0, "backprocdb..fb12q_06_Save", "@status")]
        [InlineData(typeof(clsFB12RecipeGroups), 0, "backprocdb..fb12q_02_Save", "@status")]
        [InlineData(typeof(clsFB12TranGroups), 0, "backprocdb..fb12q_14_Save", "@status")]
        [InlineData(typeof(clsFB12TranTypes), 0, "backprocdb..fb12q_04_Save", "@status")]
        [InlineData(typeof(clsFB13Control), 0, "backprocdb..fb13q_02_Save", "@status_msg")]
        [InlineData(typeof(clsFB19), 0, "backprocdb..fb19_Save", "@status_msg")]
        [InlineData(typeof(clsFB21POSRest), 1, "backprocdb..fb21q_03_Save", "@status")]
        [InlineData(typeof(clsFB32), 0, "backprocdb..fb32_Save", "@status")]
        public void SaveXMLData_saves_a_record_and_reports_status_and_code(Type LtClass, int LiMethodID, string LsSpName, string LsStatus)
        {
            // Return status 1 with a status output and @return_code 7; the expected message joins
            // the two outputs as error700|7 and leaves the return status out.
            Answer(1, LsStatus, "error700", "@return_code", "7");

            // The three values are bound in order as data, lock and transaction log.
            var LdsResult = Dal(LtClass).SaveXMLData(Con(), LiMethodID, new[] { "<d/>", "<lock/>", "<log/>" }, ref StatusMsg);

            Assert.Equal(LsSpName, Last.SpName);
            Assert.Equal(new object[] { "<d/>", "<lock/>", "<log/>" }, new[] { Last["@xmldata"], Last["@xmllock"], Last["@xmltranslog"] });
            Assert.Equal(new[] { "LOCKROW" }, Names(LdsResult));
            Assert.Equal("error700|7", StatusMsg);
        }

        [Fact]
        public void FB13_LoadDlgData_loads_the_control_data()
        {
            object[] LobjParam = { "<lock/>" };
            AnswerTables(5);

            var LdsResult = new clsFB13Control(LogParam).LoadDlgData(Con(), ref LobjParam, 0, ref ErrorCode, ref ErrorMsg);

            Assert.Equal("backprocdb..fb13q_01_LoadDlg", Last.SpName);
            Assert.Equal("<lock/>", Last["@xmllock"]);
            Assert.Equal(Property, Last["@property_id"]);
            Assert.Equal(new[] { "FNBControl", "LastSaleDate", "Which_POS", "LastSaleDate_Outletwise", "LOCKROW" }, Names(LdsResult));
        }

        [Theory]
        [InlineData(typeof(clsFB12ItemsSetUp), "backprocdb..fb12q_11_LoadBrw", "err800")]
        [InlineData(typeof(clsFB12TranTypes), "backprocdb..fb12q_03_LoadBrw", "")]
        public void LoadBrwData_browses_a_page_with_its_lock(Type LtClass, string LsSpName, string LsErrorCode)
        {
            // Page 2 of 20 rows with condition A%; the page index must stay an int, unlike the
            // string keys of the load calls.
            object[] LobjParam = { 2, 20, "code", "A%", "code", "ASC", "<lock/>" };
            // Both rows get @status err800, but only clsFB12ItemsSetUp is expected to pass it on.
            AnswerTables(4, 0, "@status", "err800");

            var LdsResult = Dal(LtClass).LoadBrwData(Con(), ref LobjParam, 0, ref ErrorCode, ref ErrorMsg);

            Assert.Equal(LsSpName, Last.SpName);
            Assert.Equal(2, Last["@PageIndex"]);
            Assert.Equal("A%", Last["@PageCondition"]);
            Assert.Equal("<lock/>", Last["@xmllock"]);
            Assert.Equal(Property, Last["@property_id"]);
            Assert.Equal(new[] { "BrwData", "NoOfRecord", "DlgData", "LOCKROW" }, Names(LdsResult));
            Assert.Equal(LsErrorCode, ErrorCode);
        }

        [Fact]
        public void A_blank_lock_is_left_unbound_and_a_blank_status_keeps_the_callers_code()
        {
            // The lock at index 6 is empty and no answer is queued; setting ErrorCode to given
            // shows that nothing overwrites it.
            object[] LobjParam = { 1, 20, "", "", "", "", "" };
            ErrorCode = "given";

            new clsFB12ItemsSetUp(LogParam).LoadBrwData(Con(), ref LobjParam, 0, ref ErrorCode, ref ErrorMsg);
            Assert.False(Bound("@xmllock"));
            Assert.Equal("given", ErrorCode);

            // The same array is reused, so the lock is still blank for the second class.
            new clsFB12TranTypes(LogParam).LoadBrwData(Con(), ref LobjParam, 0, ref ErrorCode, ref ErrorMsg);
            Assert.False(Bound("@xmllock"));
        }

        [Fact]
        public void A_save_that_returns_0_keeps_the_callers_status_message()
        {
            StatusMsg = "given";
            // Return status 0 makes the save ignore both the @status and @return_code outputs, so
            // StatusMsg stays given.
            Answer(0, "@status", "ignored", "@return_code", "9");

            new clsFB12Groups(LogParam).SaveXMLData(Con(), 0, new[] { "<d/>", "", "" }, ref StatusMsg);

            Assert.Equal("given", StatusMsg);
        }
    }
}
