/*
 * Loads one page of recipe dialog data for a fixed user and property through clsFB03. It then
 * prints every returned table with its row count, each row's column values, and finally the error
 * code.
 */
using System;
using System.Data;
using BELVANO.FNBDAL;
using BELVANO.WISHDB;

namespace FNBDAL.Example
{
    /// <summary>
    /// Browses the recipes of a property as the back office does: FNBDAL.Example.exe PAGEINDEX PAGESIZE
    /// </summary>
    public static class Program
    {
        private const string FsUserId = "user1";
        private const string FsPropertyId = "P01";

        public static void Main(string[] LsArgs)
        {
            DBActivity LobjCon = new DBActivity("BackOffice");
            LobjCon.PropertyId = FsPropertyId;
            // Index 0 is the page index and index 1 the page size, both parsed from the command
            // line; int.Parse throws if either argument is missing or is not a number.
            object[] LobjParam = { int.Parse(LsArgs[0]), int.Parse(LsArgs[1]), "", "", "", "" };
            string LsErrorCode = "", LsErrorMsg = "";

            DataSet LdsRecipes = new clsFB03(new object[] { FsUserId, FsPropertyId })
                .LoadDlgData(LobjCon, ref LobjParam, 6, ref LsErrorCode, ref LsErrorMsg);

            foreach (DataTable LdtTable in LdsRecipes.Tables)
            {
                Console.WriteLine("Table " + LdtTable.TableName + " (" + LdtTable.Rows.Count + " rows)");
                foreach (DataRow LdrRow in LdtTable.Rows)
                {
                    foreach (DataColumn LdcColumn in LdtTable.Columns)
                    {
                        Console.WriteLine("  " + LdcColumn.ColumnName + " = " + LdrRow[LdcColumn]);
                    }
                }
            }
            Console.WriteLine("Error code: " + LsErrorCode);
        }
    }
}
