/*
 * Checks that clsFB03 sends each dialog load, save, batch download and delete to the expected
 * backprocdb procedure with the expected parameters, and that a scripted failure status and output
 * code reach the caller's error or status string. Each test scripts a reply with Answer, runs one
 * clsFB03 method on Con(), then inspects the last recorded call and the table names of the
 * returned DataSet.
 */
using BELVANO.FNBDAL;
using Xunit;

namespace FNBDAL.Tests
{
    public class clsFB03Tests : DalTest
    {
        [Fact]
        public void LoadDlgData_loads_a_recipe_and_reports_its_error_code()
        {
            // Mode 0 loads the dialog, so the call is expected to carry the lock XML and the
            // fixture's property while @recipe_id stays unbound.
            object[] LobjParam = Args(11, "", "<lock/>", "E");
            // A status of 1 counts as failure here, so the @errorCode output ends up in ErrorCode.
            Answer(1, "@errorCode", "err1001");

            var LdsResult = new clsFB03(LogParam).LoadDlgData(Con(), ref LobjParam, 0, ref ErrorCode, ref ErrorMsg);

            Assert.Equal("backprocdb..fb03_LoadDlg", Last.SpName);
            Assert.False(Bound("@recipe_id"));
            Assert.Equal("<lock/>", Last["@xmllock"]);
            Assert.Equal(Property, Last["@property_id"]);
            Assert.Equal("v10", Last["@getpositem"]);
            Assert.Equal(new[] { "LOCKROW" }, Names(LdsResult));
            Assert.Equal("err1001", ErrorCode);

            // The recipe list registers no @errorCode, so a failure reports the return status.
            LobjParam = Args(6);
            Answer(3);
            // Mode 6 selects the recipe list procedure instead of the dialog load.
            new clsFB03(LogParam).LoadDlgData(Con(), ref LobjParam, 6, ref ErrorCode, ref ErrorMsg);
            Assert.Equal("backprocdb..fb03_RecipeList", Last.SpName);
            Assert.Equal("3", ErrorCode);
        }

        [Fact]
        public void SaveXMLData_saves_a_recipe_entry_and_reports_its_error_code()
        {
            Answer(1, "@errorCode", "err2002");

            // Mode 0 saves an entry from five strings; only the fifth is checked, arriving as
            // @xmlPropertylist, and no property id is bound for this save.
            var LdsResult = new clsFB03(LogParam).SaveXMLData(Con(), 0, new[] { "h", "d", "dir", "log", "props" }, ref StatusMsg);

            Assert.Equal("backprocdb..fb03_Save", Last.SpName);
            Assert.Equal("props", Last["@xmlPropertylist"]);
            Assert.False(Bound("@property_id"));
            Assert.Equal(new[] { "LOCKROW" }, Names(LdsResult));
            Assert.Equal("err2002", StatusMsg);
        }

        [Fact]
        public void SaveXMLData_batch_download_reports_the_code_of_its_own_output()
        {
            Answer(1, "@error_code", "err3003");

            // Mode 1 is the batch download, whose code comes back through @error_code rather than
            // @errorCode and whose call does bind the fixture's property.
            new clsFB03(LogParam).SaveXMLData(Con(), 1, new[] { "<recipes/>", "user1" }, ref StatusMsg);

            Assert.Equal("backprocdb..fb03_download_recipe", Last.SpName);
            Assert.Equal(Property, Last["@property_id"]);
            Assert.Equal("err3003", StatusMsg);
        }

        [Fact]
        public void DeleteRecord_appends_the_error_code_on_a_positive_status()
        {
            object[] LobjParam = { "R1", "user1", "2026-12-01", "<x/>" };
            // ErrorCode starts non-empty to show that a failed delete appends the new code after a
            // pipe, giving prev|err4004, rather than replacing it.
            ErrorCode = "prev";
            Answer(1, "@errorCode", "err4004");

            // A positive status makes DeleteRecord return false.
            bool LbDeleted = new clsFB03(LogParam).DeleteRecord(Con(), ref LobjParam, 0, ref ErrorCode, ref ErrorMsg);

            Assert.Equal("backprocdb..fb03_Delete", Last.SpName);
            Assert.Equal("R1", Last["@recipe_id"]);
            Assert.Equal(Property, Last["@property_id"]);
            Assert.False(LbDeleted);
            Assert.Equal("prev|err4004", ErrorCode);
        }
    }
}
