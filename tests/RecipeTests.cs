/*
 * Exercises the clsFB22 recipe browse, load, save and delete and the group-recipe browse. The
 * tests check which values are bound, which blank ones are skipped, and how the @errorCode output
 * reaches ErrorCode or StatusMsg. Delete is the only call here that returns a bool: it fails on a
 * positive status and then appends the code to whatever ErrorCode already held.
 */
using BELVANO.FNBDAL;
using Xunit;

namespace FNBDAL.Tests
{
    /// <summary>Recipes (clsFB22) and group recipes.</summary>
    public class RecipeTests : DalTest
    {
        [Fact]
        public void FB22_LoadBrwData_1_browses_recipes()
        {
            // Index 6 is a single space, so @recipe_item_flag is left unbound; indexes 7 and 8
            // carry the item code and the POS-recipe selection.
            object[] LobjParam = { 1, 20, "", "", "", "", " ", "I1", "Y", "user1" };

            var LdsResult = new clsFB22(LogParam).LoadBrwData(Con(), ref LobjParam, 1, ref ErrorCode, ref ErrorMsg);

            Assert.Equal("backprocdb..fb22_LoadBrw", Last.SpName);
            Assert.False(Bound("@recipe_item_flag"));
            Assert.Equal("I1", Last["@item_code"]);
            Assert.Equal("Y", Last["@select_pos_recipe"]);
            Assert.Equal(Property, Last["@property_id"]);
            Assert.Equal(new[] { "Table" }, Names(LdsResult));
        }

        [Fact]
        public void FB22_LoadDlgData_0_loads_a_recipe_and_reports_its_error_code()
        {
            // An empty recipe id at index 0 stays unbound, while the lock at index 1 is bound.
            object[] LobjParam = { "", "<lock/>", "N" };
            Answer(1, "@errorCode", "err4300");

            var LdsResult = new clsFB22(LogParam).LoadDlgData(Con(), ref LobjParam, 0, ref ErrorCode, ref ErrorMsg);

            Assert.Equal("backprocdb..FB22_LoadDlg", Last.SpName);
            Assert.False(Bound("@recipe_id"));
            Assert.Equal("<lock/>", Last["@xmllock"]);
            Assert.Equal(Property, Last["@property_id"]);
            Assert.Equal(new[] { "LOCKROW" }, Names(LdsResult));
            Assert.Equal("err4300", ErrorCode);
        }

        [Fact]
        public void FB22_SaveXMLData_saves_a_recipe_and_reports_its_error_code()
        {
            Answer(1, "@errorCode", "err4400");

            var LdsResult = new clsFB22(LogParam).SaveXMLData(Con(), 0, new[] { "<h/>", "<d/>" }, ref StatusMsg);

            Assert.Equal("backprocdb..FB22_Save", Last.SpName);
            Assert.Equal("<h/>", Last["@xmlHeaderData"]);
            Assert.Equal(new[] { "LOCKROW" }, Names(LdsResult));
            Assert.Equal("err4400", StatusMsg);
        }

        [Fact]
        public void FB22_DeleteRecord_appends_the_error_code_on_a_positive_status()
        {
            // ErrorCode starts as prev so the test can show the code being appended after a bar,
            // giving prev|err4500, while status 1 makes the call return false.
            object[] LobjParam = { "R1", "user1", "2026-12-01" };
            ErrorCode = "prev";
            Answer(1, "@errorCode", "err4500");

            bool LbDeleted = new clsFB22(LogParam).DeleteRecord(Con(), ref LobjParam, 0, ref ErrorCode, ref ErrorMsg);

            Assert.Equal("backprocdb..FB22_Delete", Last.SpName);
            Assert.Equal("R1", Last["@recipe_id"]);
            Assert.Equal(Property, Last["@property_id"]);
            Assert.False(LbDeleted);
            Assert.Equal("prev|err4500", ErrorCode);
        }

        [Fact]
        public void FB22_DeleteRecord_succeeds_on_a_zero_status_and_keeps_the_code()
        {
            // With no answer queued, the test expects success and an ErrorCode left as prev.
            object[] LobjParam = { "R1", "user1", "2026-12-01" };
            ErrorCode = "prev";

            Assert.True(new clsFB22(LogParam).DeleteRecord(Con(), ref LobjParam, 0, ref ErrorCode, ref ErrorMsg));
            Assert.Equal("prev", ErrorCode);
        }

        [Fact]
        public void GroupRecipe_LoadBrwData_1_browses_group_recipes()
        {
            // Index 6 is a space and index 8 is empty, so neither @program_id nor @parameter1 is
            // bound, while PC and p2 are.
            object[] LobjParam = { 1, 20, "", "", "", "", " ", "PC", "", "p2", "" };

            var LdsResult = new clsFBGroupRecipe(LogParam).LoadBrwData(Con(), ref LobjParam, 1, ref ErrorCode, ref ErrorMsg);

            Assert.Equal("backprocdb..fb_Get_Group_Recipe", Last.SpName);
            Assert.False(Bound("@program_id"));
            Assert.Equal("PC", Last["@program_code"]);
            Assert.False(Bound("@parameter1"));
            Assert.Equal("p2", Last["@parameter2"]);
            Assert.Equal(Property, Last["@property_id"]);
            Assert.Equal(new[] { "Table" }, Names(LdsResult));
        }
    }
}
