using System.Linq;
using BELVANO.FNBDAL;
using Xunit;

namespace FNBDAL.Tests
{
    /// <summary>POS recipe links, cost refresh, cost statistics and POS item pricing.</summary>
    public class CostingTests : DalTest
    {
        [Fact]
        public void FB04_LoadDlgData_loads_POS_items_with_their_recipes()
        {
            object[] LobjParam = Args(14, 1, 25);
            // The answer holds five tables, and the ErrorCode check below shows that its 2 comes
            // back as the error code.
            AnswerTables(5, 2);

            var LdsResult = new clsFB04POSRecipeLink(LogParam).LoadDlgData(Con(), ref LobjParam, 0, ref ErrorCode, ref ErrorMsg);

            Assert.Equal("backprocdb..fb04q_LoadDlg", Last.SpName);
            Assert.Equal(25, Last["@pagesize"]);
            Assert.Equal("v12", Last["@recipe_id"]);
            Assert.Equal("v13", Last["@xmllock"]);
            Assert.Equal(Property, Last["@property_id"]);
            // All five tables are named, so none is left to become LOCKROW.
            Assert.Equal(new[] { "POS", "POSCount", "Recipe", "Ingredients", "Direction" }, Names(LdsResult));
            Assert.Equal("2", ErrorCode);
        }

        [Fact]
        public void FB04_SaveXMLData_saves_a_POS_item_recipe_link()
        {
            // Positions 0, 1, 6 and 8 feed @pos_item_code, @recipe_id, @mode and @xmldata, as the
            // assert below checks.
            string[] LsXmlData = { "POS1", "R1", "user1", "2026-12-01", "<lock/>", "<log/>", "A", "unused", "<d/>" };
            Answer(1, "@status", "error900");

            var LdsResult = new clsFB04POSRecipeLink(LogParam).SaveXMLData(Con(), 0, LsXmlData, ref StatusMsg);

            Assert.Equal("backprocdb..fb04q_Save", Last.SpName);
            Assert.Equal(new object[] { "POS1", "R1", "A", "<d/>", Property },
                new[] { "@pos_item_code", "@recipe_id", "@mode", "@xmldata", "@property_id" }.Select(n => Last[n]));
            Assert.Equal(new[] { "LOCKROW" }, Names(LdsResult));
            // The status message joins the return value and @status with a bar: 1 and error900
            // give 1|error900.
            Assert.Equal("1|error900", StatusMsg);
        }

        [Fact]
        public void FB06_LoadDlgData_loads_recipe_costs_to_refresh()
        {
            object[] LobjParam = Args(17, 1, 25);
            AnswerTables(3, 3);

            var LdsResult = new clsFB06RefreshCost(LogParam).LoadDlgData(Con(), ref LobjParam, 0, ref ErrorCode, ref ErrorMsg);

            Assert.Equal("backprocdb..fb06q_LoadDlg", Last.SpName);
            Assert.Equal("v13", Last["@xmllock"]);
            Assert.Equal("v16", Last["@select_pos_recipe"]);
            Assert.Equal(Property, Last["@property_id"]);
            Assert.Equal(new[] { "Details", "DetailsCount", "Permission" }, Names(LdsResult));
            Assert.Equal("3", ErrorCode);
        }

        [Fact]
        public void FB06_SaveXMLData_refreshes_recipe_costs()
        {
            string[] LsXmlData = { "G1", "R1", "F", "P", "c", "I1", "Y", "N", "user1", "2026-12-01", "<log/>", "Y" };
            Answer(1, "@status", "done", "@return_code", "E1");

            var LdsResult = new clsFB06RefreshCost(LogParam).SaveXMLData(Con(), 0, LsXmlData, ref StatusMsg);

            Assert.Equal("backprocdb..fb06q_Save", Last.SpName);
            Assert.Equal("G1", Last["@recipe_group"]);
            Assert.Equal("Y", Last["@ingredient_update"]);
            Assert.Equal(Property, Last["@property_id"]);
            Assert.Equal(new[] { "LOCKROW" }, Names(LdsResult));
            // With @return_code also set, it is appended after @status: 1, done and E1 give
            // 1|done|E1.
            Assert.Equal("1|done|E1", StatusMsg);
        }

        [Fact]
        public void FB07_LoadDlgData_loads_cost_statistics_with_the_menu_tree()
        {
            object[] LobjParam = Args(18, 1, 25);
            AnswerTables(7, 5);

            var LdsResult = new clsFB07CostStatistics(LogParam).LoadDlgData(Con(), ref LobjParam, 1, ref ErrorCode, ref ErrorMsg);

            Assert.Equal("backprocdb..fb07q_LoadDlg", Last.SpName);
            // The method number 1 passed to LoadDlgData is what the procedure receives as
            // @propgram_id.
            Assert.Equal(1, Last["@propgram_id"]);
            Assert.Equal("v12", Last["@target_cost_perc"]);
            Assert.Equal("v17", Last["@user_id"]);
            Assert.Equal(Property, Last["@property_id"]);
            Assert.Equal(new[] { "TreeMenuID", "TreeMenuGroup", "POSItemDetails", "POSItemDetailsCount", "TransData", "TransDataCount", "Chart" }, Names(LdsResult));
            Assert.Equal("5", ErrorCode);
        }

        [Fact]
        public void FB09_LoadDlgData_loads_POS_item_pricing_with_the_menu_tree()
        {
            object[] LobjParam = Args(16, 1, 25);
            AnswerTables(6, 6);

            var LdsResult = new clsFB09POSItemPricing(LogParam).LoadDlgData(Con(), ref LobjParam, 0, ref ErrorCode, ref ErrorMsg);

            Assert.Equal("backprocdb..fb09q_LoadDlg", Last.SpName);
            Assert.Equal(0, Last["@propgram_id"]);
            Assert.Equal("v12", Last["@calltype"]);
            Assert.Equal("v15", Last["@user_id"]);
            Assert.Equal(Property, Last["@property_id"]);
            Assert.Equal(new[] { "TreeMenuID", "TreeMenuGroup", "POSItemDetails", "POSItemDetailsCount", "TransData", "TransDataCount" }, Names(LdsResult));
            Assert.Equal("6", ErrorCode);
        }

        [Fact]
        public void From_method_2_the_statistics_and_pricing_have_no_menu_tree()
        {
            object[] LobjParam = Args(18, 1, 25);
            // These are two fewer tables than in the tests above, matching the names without
            // TreeMenuID and TreeMenuGroup.
            AnswerTables(5);
            var LdsStatistics = new clsFB07CostStatistics(LogParam).LoadDlgData(Con(), ref LobjParam, 2, ref ErrorCode, ref ErrorMsg);
            AnswerTables(4);
            var LdsPricing = new clsFB09POSItemPricing(LogParam).LoadDlgData(Con(), ref LobjParam, 2, ref ErrorCode, ref ErrorMsg);

            Assert.Equal(new[] { "POSItemDetails", "POSItemDetailsCount", "TransData", "TransDataCount", "Chart" }, Names(LdsStatistics));
            Assert.Equal(new[] { "POSItemDetails", "POSItemDetailsCount", "TransData", "TransDataCount" }, Names(LdsPricing));
        }
    }
}
