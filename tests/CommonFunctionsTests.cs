using System.Data;
using BELVANO.FNBDAL;
using BELVANO.WISHCommonFunction;
using Xunit;

namespace FNBDAL.Tests
{
    /// <summary>The rules under every DAL class: table naming, output parameters, one run at a time.</summary>
    public class CommonFunctionsTests : DalTest
    {
        private readonly clsCommonFunctions FobjCommon = new clsCommonFunctions(new object[] { "user1", Property }, "tests");

        /// <summary>
        /// Names the tables as DataAdapter.Fill does (Table, Table1, Table2 and so on), so a test
        /// can see which ones the helper renamed.
        /// </summary>
        private static DataSet Tables(int LiCount)
        {
            var LdsResult = new DataSet();
            for (int i = 0; i < LiCount; i++) LdsResult.Tables.Add(i == 0 ? "Table" : "Table" + i);
            return LdsResult;
        }

        [Fact]
        public void ReNameLockTable_names_by_position_and_calls_an_unnamed_last_table_LOCKROW()
        {
            // Three tables with the names A and null: table 0 becomes A and table 1 keeps Table1.
            // Table 2 lies past the list, so it becomes LOCKROW.
            Assert.Equal(new[] { "A", "Table1", "LOCKROW" }, Names(FobjCommon.ReNameLockTable(Tables(3), new[] { "A", null })));
            // D sits at index 3, past the last table, so it is ignored; index 2 is null, so the
            // last table still becomes LOCKROW.
            Assert.Equal(new[] { "A", "Table1", "LOCKROW" }, Names(FobjCommon.ReNameLockTable(Tables(3), new[] { "A", null, null, "D" })));
            // The list names the last table, so no LOCKROW appears, and the extra C is ignored.
            Assert.Equal(new[] { "A", "B" }, Names(FobjCommon.ReNameLockTable(Tables(2), new[] { "A", "B", "C" })));
            Assert.Equal(new[] { "Table", "LOCKROW" }, Names(FobjCommon.ReNameLockTable(Tables(2))));
            Assert.Empty(Names(FobjCommon.ReNameLockTable(Tables(0), new[] { "A" })));
        }

        [Fact]
        public void OutputParameters_hold_the_return_value_then_the_outputs_and_each_run_starts_empty()
        {
            var LobjCon = Con();
            LobjCon.SpName = "backprocdb..first";
            FobjCommon.AddParameters(ref LobjCon, "@in", "x", SqlDbType.NVarChar);
            FobjCommon.AddParameters(ref LobjCon, "@status", "", ParameterDirection.Output, SqlDbType.VarChar);
            FobjCommon.AddParameters(ref LobjCon, "@return_code", "", ParameterDirection.Output, SqlDbType.VarChar);
            Answer(3, "@status", "S", "@return_code", "R");
            Assert.True(FobjCommon.Execute(ref LobjCon));

            Assert.Equal(3, LobjCon.ReturnStatus);
            // There are three entries: the return value first, then the two outputs in the order
            // they were added; the input @in is not among them.
            Assert.Equal(3, LobjCon.OutputParameters.Count);
            Assert.Equal(3, LobjCon.OutputParameters[0].Value);
            Assert.Equal("S", LobjCon.OutputParameters[1].Value);
            Assert.Equal("R", LobjCon.OutputParameters["@return_code"].Value);

            LobjCon.SpName = "backprocdb..second";
            FobjCommon.AddParameters(ref LobjCon, "@other", "y", SqlDbType.NVarChar);
            var LdsResult = new DataSet();
            FobjCommon.Execute(ref LobjCon, ref LdsResult);

            // Only the return value and @other reach the second call, which shows the first run's
            // parameters were cleared.
            Assert.Equal(new[] { "@RETURN_VALUE", "@other" }, Last.Parameters.ConvertAll(p => p.ParameterName));
            Assert.Equal(0, LobjCon.ReturnStatus);
            Assert.Equal(1, LobjCon.OutputParameters.Count);
            Assert.Equal("y", LdsResult.Tables["Table"].Rows[0]["other"]);
        }

        [Fact]
        public void A_browse_runs_again_on_the_same_instance()
        {
            object[] LobjParam = Args(14, 1, 10, "", "", "", "", "");
            var LobjFB11 = new clsFB11(LogParam);
            var LobjFB12 = new clsFB12TranTypes(LogParam);
            var LobjFB19 = new clsFB19(LogParam);
            var LobjFB21 = new clsFB21POSRest(LogParam);
            for (int LiPage = 1; LiPage <= 2; LiPage++)
            {
                LobjParam[0] = LiPage;
                LobjFB11.LoadBrwData(Con(), ref LobjParam, 0, ref ErrorCode, ref ErrorMsg);
                LobjFB12.LoadBrwData(Con(), ref LobjParam, 0, ref ErrorCode, ref ErrorMsg);
                LobjFB19.LoadBrwData(Con(), ref LobjParam, 0, ref ErrorCode, ref ErrorMsg);
                LobjFB21.LoadBrwData(Con(), ref LobjParam, 0, ref ErrorCode, ref ErrorMsg);
            }
            // Four classes over two pages give eight calls, and the last call carries the page
            // index set for page 2.
            Assert.Equal(8, Calls.Count);
            Assert.Equal(2, Last["@pageindex"]);
        }
    }
}
