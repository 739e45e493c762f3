using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BackOfficeDb;
using BELVANO.FNBDAL;
using BELVANO.WISHDB;
using Xunit;

// The stand-in's call log is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FNBDAL.Tests
{
    /// <summary>What every test starts from: a caller's log parameters and a DBActivity on the stand-in.</summary>
    public abstract class DalTest
    {
        protected const string Property = "P01";
        protected object[] LogParam = { "user1", Property };
        protected string ErrorCode = "", ErrorMsg = "", StatusMsg = "";

        protected DalTest() { BackOfficeDbFactory.Reset(); }

        protected IDAL Dal(Type LtClass) => (IDAL)Activator.CreateInstance(LtClass, new object[] { LogParam });

        protected static DBActivity Con() => new DBActivity("BackOffice") { PropertyId = Property, UserId = "dbuser" };

        protected static List<BackOfficeDbCall> Calls => BackOfficeDbFactory.Calls;
        protected static BackOfficeDbCall Last => Calls[Calls.Count - 1];

        /// <summary>Queues the next answer: return status, then output name and value pairs.</summary>
        protected static void Answer(int LiReturn, params string[] LsOutputs) =>
            BackOfficeDbFactory.Answer(LiReturn, Pairs(LsOutputs), null);

        /// <summary>Queues the next answer with that many result tables (no rows; the data adapter skips a table with no column).</summary>
        protected static void AnswerTables(int LiTables, int LiReturn = 0, params string[] LsOutputs) =>
            BackOfficeDbFactory.Answer(LiReturn, Pairs(LsOutputs), Enumerable.Range(0, LiTables).Select(i => new DataTable { Columns = { "c" } }).ToArray());

        protected static Dictionary<string, object> Pairs(string[] LsOutputs)
        {
            var LdOutputs = new Dictionary<string, object>();
            for (int i = 0; i + 1 < LsOutputs.Length; i += 2) LdOutputs[LsOutputs[i]] = LsOutputs[i + 1];
            return LdOutputs;
        }

        protected static string[] Names(DataSet LdsResult) => LdsResult.Tables.Cast<DataTable>().Select(t => t.TableName).ToArray();

        protected static bool Bound(string LsName) => Last.Parameters.Any(p => p.ParameterName == LsName);

        protected static object[] Args(int LiCount, params object[] LobjFirst) =>
            LobjFirst.Concat(Enumerable.Range(LobjFirst.Length, LiCount - LobjFirst.Length).Select(i => (object)("v" + i))).ToArray();
    }
}
