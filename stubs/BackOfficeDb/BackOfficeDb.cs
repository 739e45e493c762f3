// STAND-IN for the back-office SQL Server (backprocdb / sprocdb and their stored procedures),
// which cannot run here and whose procedures are not this project's. It is an ADO.NET provider,
// registered in an App.config under the invariant name "BackOfficeDb" with the type
// "BackOfficeDb.BackOfficeDbFactory, BackOfficeDb". Each procedure call is appended to Calls.
// Unless a test has queued an answer with Answer(), a call returns 0, an empty string in each
// output parameter and one result set: a one-row table with a column per input parameter
// (named without "@") holding the value received.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace BackOfficeDb
{
    /// <summary>One procedure call as the stand-in received it.</summary>
    public class BackOfficeDbCall
    {
        public string SpName;
        public List<DbParameter> Parameters = new List<DbParameter>();

        /// <summary>The value bound to the named parameter, or null when it was not bound.</summary>
        public object this[string LsName]
        {
            get
            {
                DbParameter LobjParam = Parameters.Find(p => p.ParameterName == LsName);
                return LobjParam == null ? null : LobjParam.Value;
            }
        }
    }

    /// <summary>What the stand-in answers to one call.</summary>
    public class BackOfficeDbAnswer
    {
        public int ReturnValue;
        public Dictionary<string, object> Outputs = new Dictionary<string, object>();
        public DataTable[] Tables;
    }

    public sealed class BackOfficeDbFactory : DbProviderFactory
    {
        public static readonly BackOfficeDbFactory Instance = new BackOfficeDbFactory();

        public static readonly List<BackOfficeDbCall> Calls = new List<BackOfficeDbCall>();
        private static readonly Queue<BackOfficeDbAnswer> FqAnswers = new Queue<BackOfficeDbAnswer>();

        /// <summary>Forgets the calls and the queued answers.</summary>
        public static void Reset()
        {
            Calls.Clear();
            FqAnswers.Clear();
        }

        /// <summary>Queues the answer to the next call that has none queued before it.</summary>
        public static void Answer(int LiReturnValue, Dictionary<string, object> LdOutputs, params DataTable[] LdtTables)
        {
            BackOfficeDbAnswer LobjAnswer = new BackOfficeDbAnswer();
            LobjAnswer.ReturnValue = LiReturnValue;
            if (LdOutputs != null) LobjAnswer.Outputs = LdOutputs;
            LobjAnswer.Tables = LdtTables;
            FqAnswers.Enqueue(LobjAnswer);
        }

        internal static DataTable[] Run(BackOfficeDbCommand LobjCommand)
        {
            BackOfficeDbCall LobjCall = new BackOfficeDbCall();
            LobjCall.SpName = LobjCommand.CommandText;
            DataTable LdtEcho = new DataTable();
            DataRow LdrEcho = LdtEcho.NewRow();
            LdtEcho.Rows.Add(LdrEcho);
            foreach (DbParameter LobjParam in LobjCommand.Parameters)
            {
                LobjCall.Parameters.Add(LobjParam);
                if (LobjParam.Direction == ParameterDirection.Input)
                {
                    string LsColumn = LobjParam.ParameterName.TrimStart('@');
                    LdtEcho.Columns.Add(LsColumn, typeof(object));
                    LdrEcho[LsColumn] = LobjParam.Value ?? DBNull.Value;
                }
            }
            Calls.Add(LobjCall);

            BackOfficeDbAnswer LobjAnswer = FqAnswers.Count > 0 ? FqAnswers.Dequeue() : new BackOfficeDbAnswer();
            foreach (DbParameter LobjParam in LobjCommand.Parameters)
            {
                if (LobjParam.Direction == ParameterDirection.ReturnValue)
                {
                    LobjParam.Value = LobjAnswer.ReturnValue;
                }
                else if (LobjParam.Direction != ParameterDirection.Input)
                {
                    object LobjValue;
                    LobjParam.Value = LobjAnswer.Outputs.TryGetValue(LobjParam.ParameterName, out LobjValue) ? LobjValue : "";
                }
            }
            return LobjAnswer.Tables ?? new DataTable[] { LdtEcho };
        }

        public override DbConnection CreateConnection() { return new BackOfficeDbConnection(); }
        public override DbDataAdapter CreateDataAdapter() { return new BackOfficeDbDataAdapter(); }
    }

    public class BackOfficeDbConnection : DbConnection
    {
        private ConnectionState FeState = ConnectionState.Closed;

        public override string ConnectionString { get; set; }
        public override string Database { get { return "backprocdb"; } }
        public override string DataSource { get { return "stand-in"; } }
        public override string ServerVersion { get { return "0"; } }
        public override ConnectionState State { get { return FeState; } }
        public override void Open() { FeState = ConnectionState.Open; }
        public override void Close() { FeState = ConnectionState.Closed; }
        public override void ChangeDatabase(string LsDatabase) { }
        protected override DbTransaction BeginDbTransaction(IsolationLevel LeLevel) { throw new NotSupportedException(); }
        protected override DbCommand CreateDbCommand() { BackOfficeDbCommand LobjCommand = new BackOfficeDbCommand(); LobjCommand.Connection = this; return LobjCommand; }
    }

    public class BackOfficeDbCommand : DbCommand
    {
        // The DAL binds SqlParameters; SqlClient's own collection holds them.
        private readonly DbParameterCollection FobjParameters = new SqlCommand().Parameters;

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public override bool DesignTimeVisible { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbTransaction DbTransaction { get; set; }
        protected override DbParameterCollection DbParameterCollection { get { return FobjParameters; } }

        public override void Cancel() { }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return new SqlParameter(); }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior LeBehavior)
        {
            return new DataTableReader(BackOfficeDbFactory.Run(this));
        }

        public override int ExecuteNonQuery()
        {
            BackOfficeDbFactory.Run(this);
            return -1;
        }

        public override object ExecuteScalar() { throw new NotSupportedException(); }
    }

    public class BackOfficeDbDataAdapter : DbDataAdapter
    {
    }
}
