// Stand-in for SQL Server: an ADO.NET provider whose commands run their T-SQL, rewritten by TSql, on SQLite.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// Registered under &lt;system.data&gt;&lt;DbProviderFactories&gt; and named by the "DbProvider" setting.
    /// The connection string is SQLite's ("Data Source=FILE").
    /// </summary>
    public sealed class SqlServerStandInFactory : DbProviderFactory
    {
        /// <summary>
        /// CreateCommandBuilder and CreateConnectionStringBuilder are not overridden, so they give
        /// null here, unlike SqlClientFactory, which returns SQL Server's builders.
        /// </summary>
        public static readonly SqlServerStandInFactory Instance = new SqlServerStandInFactory();

        static SqlServerStandInFactory()
        {
            TSql.RegisterFunctions();
        }

        public override DbConnection CreateConnection() { return new StandInConnection(); }
        public override DbCommand CreateCommand() { return new StandInCommand(); }
        public override DbParameter CreateParameter() { return new StandInParameter(); }
        public override DbDataAdapter CreateDataAdapter() { return new StandInDataAdapter(); }
    }

    public sealed class StandInDataAdapter : DbDataAdapter
    {
    }

    public sealed class StandInConnection : DbConnection
    {
        internal readonly SqliteConnection Inner = new SqliteConnection();

        public override string ConnectionString { get { return Inner.ConnectionString; } set { Inner.ConnectionString = value; } }
        public override string Database { get { return Inner.Database; } }
        public override string DataSource { get { return Inner.DataSource; } }
        public override string ServerVersion { get { return Inner.ServerVersion; } }
        public override ConnectionState State { get { return Inner.State; } }
        public override void ChangeDatabase(string databaseName) { Inner.ChangeDatabase(databaseName); }
        public override void Open() { Inner.Open(); }
        public override void Close() { Inner.Close(); }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return Inner.BeginTransaction(isolationLevel); }
        protected override DbCommand CreateDbCommand() { return new StandInCommand { Connection = this }; }
        protected override void Dispose(bool disposing) { if (disposing) Inner.Dispose(); base.Dispose(disposing); }
    }

    public sealed class StandInCommand : DbCommand
    {
        private readonly SqliteCommand inner = new SqliteCommand();
        private readonly StandInParameterCollection parameters = new StandInParameterCollection();
        private StandInConnection connection;

        public override string CommandText { get; set; }
        /// <summary>
        /// Stored but never passed to SQLite, so no timeout applies. SqlCommand defaults to 30
        /// seconds and stops a command that runs longer.
        /// </summary>
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public override bool DesignTimeVisible { get; set; }
        protected override DbConnection DbConnection { get { return connection; } set { connection = (StandInConnection)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }
        protected override DbTransaction DbTransaction { get { return inner.Transaction; } set { inner.Transaction = (SqliteTransaction)value; } }
        public override void Cancel() { inner.Cancel(); }
        /// <summary>
        /// Does nothing here, whereas SqlCommand.Prepare prepares the statement on the server.
        /// </summary>
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return new StandInParameter(); }

        /// <summary>
        /// Hands the rewritten text and the parameters' values to the SQLite command.
        /// </summary>
        private SqliteCommand Ready(string sql)
        {
            inner.Connection = connection.Inner;
            inner.CommandText = TSql.Translate(sql);
            inner.Parameters.Clear();
            foreach (DbParameter p in parameters)
                inner.Parameters.Add(new SqliteParameter(p.ParameterName, p.Value));
            return inner;
        }

        /// <summary>
        /// A stored procedure's rows are those of its last statement, the others run first.
        /// </summary>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            // The earlier statements run without a reader, so their rows are lost. A procedure
            // with several SELECTs yields only the last one's rows here, where SQL Server returns
            // each as its own result set.
            if (CommandType != CommandType.StoredProcedure) return new StandInDataReader(Ready(CommandText).ExecuteReader(behavior));
            List<string> body = new List<string>(TSql.ProcedureBody(connection.Inner, CommandText));
            for (int i = 0; i < body.Count - 1; i++) Run(body[i]);
            return new StandInDataReader(Ready(body[body.Count - 1]).ExecuteReader(behavior));
        }
        /// <summary>
        /// Runs CommandText as plain SQL whatever CommandType is, so a StoredProcedure command is
        /// not looked up in tsql_procedure here. SqlCommand would execute the procedure.
        /// </summary>
        public override object ExecuteScalar() { return Ready(CommandText).ExecuteScalar(); }

        /// <summary>
        /// A stored procedure runs the body that CREATE PROCEDURE kept, statement by statement, with
        /// this command's parameters; "SET @p = value" gives parameter @p (an OUTPUT one too) its
        /// value. The rows affected are added up, as SQL Server does.
        /// </summary>
        public override int ExecuteNonQuery()
        {
            if (CommandType != CommandType.StoredProcedure) return Ready(CommandText).ExecuteNonQuery();
            int rows = 0;
            foreach (string statement in TSql.ProcedureBody(connection.Inner, CommandText))
                rows += Run(statement);
            return rows;
        }

        private int Run(string statement)
        {
            Match set = Regex.Match(statement, @"^\s*(?:set|select)\s+(@\w+)\s*=\s*(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!set.Success) return Ready(statement).ExecuteNonQuery();
            parameters[set.Groups[1].Value].Value = Ready("select " + set.Groups[2].Value).ExecuteScalar();
            return 0;
        }
    }

    /// <summary>
    /// A parameter as SQL Server's provider has it, in any direction (SQLite's takes input only).
    /// </summary>
    public sealed class StandInParameter : DbParameter
    {
        public override DbType DbType { get; set; } = DbType.String;
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override object Value { get; set; }
        public override void ResetDbType() { DbType = DbType.String; }
    }

    public sealed class StandInParameterCollection : DbParameterCollection
    {
        private readonly List<DbParameter> list = new List<DbParameter>();

        public override int Count { get { return list.Count; } }
        public override object SyncRoot { get { return list; } }
        public override int Add(object value) { list.Add((DbParameter)value); return list.Count - 1; }
        public override void AddRange(Array values) { foreach (object v in values) Add(v); }
        public override void Clear() { list.Clear(); }
        public override bool Contains(object value) { return list.Contains((DbParameter)value); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)list).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return list.GetEnumerator(); }
        public override int IndexOf(object value) { return list.IndexOf((DbParameter)value); }
        public override int IndexOf(string parameterName) { return list.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase)); }
        public override void Insert(int index, object value) { list.Insert(index, (DbParameter)value); }
        public override void Remove(object value) { list.Remove((DbParameter)value); }
        public override void RemoveAt(int index) { list.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { list.RemoveAt(IndexOf(parameterName)); }
        protected override DbParameter GetParameter(int index) { return list[index]; }
        /// <summary>
        /// A name that is not in the list gives IndexOf -1, and List throws
        /// ArgumentOutOfRangeException. SqlParameterCollection throws IndexOutOfRangeException
        /// instead.
        /// </summary>
        protected override DbParameter GetParameter(string parameterName) { return list[IndexOf(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { list[index] = value; }
        protected override void SetParameter(string parameterName, DbParameter value) { list[IndexOf(parameterName)] = value; }
    }

    /// <summary>
    /// SQLite's reader, with SQL Server's scale on decimal, numeric and money columns: a
    /// decimal(10,3) holding 60 reads as 60.000, a money one as 60.0000.
    /// </summary>
    public sealed class StandInDataReader : DbDataReader
    {
        private readonly DbDataReader inner;
        public StandInDataReader(DbDataReader inner) { this.inner = inner; }

        public override object GetValue(int ordinal)
        {
            object value = inner.GetValue(ordinal);
            Match type = Regex.Match(inner.GetDataTypeName(ordinal), @"^\s*(?:(?:decimal|numeric)\s*\(\s*\d+\s*,\s*(\d+)\s*\)|((?:small)?money))", RegexOptions.IgnoreCase);
            if (!(value is decimal) || !type.Success) return value;
            return decimal.Parse(((decimal)value).ToString("F" + (type.Groups[2].Success ? "4" : type.Groups[1].Value), CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }
        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < n; i++) values[i] = GetValue(i);
            return n;
        }
        public override decimal GetDecimal(int ordinal) { return (decimal)GetValue(ordinal); }
        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }

        public override int Depth { get { return inner.Depth; } }
        public override int FieldCount { get { return inner.FieldCount; } }
        public override bool HasRows { get { return inner.HasRows; } }
        public override bool IsClosed { get { return inner.IsClosed; } }
        public override int RecordsAffected { get { return inner.RecordsAffected; } }
        public override bool GetBoolean(int ordinal) { return inner.GetBoolean(ordinal); }
        public override byte GetByte(int ordinal) { return inner.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return inner.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override string GetDataTypeName(int ordinal) { return inner.GetDataTypeName(ordinal); }
        public override DateTime GetDateTime(int ordinal) { return inner.GetDateTime(ordinal); }
        public override double GetDouble(int ordinal) { return inner.GetDouble(ordinal); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
        public override Type GetFieldType(int ordinal) { return inner.GetFieldType(ordinal); }
        public override float GetFloat(int ordinal) { return inner.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return inner.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return inner.GetInt16(ordinal); }
        public override int GetInt32(int ordinal) { return inner.GetInt32(ordinal); }
        public override long GetInt64(int ordinal) { return inner.GetInt64(ordinal); }
        public override string GetName(int ordinal) { return inner.GetName(ordinal); }
        public override int GetOrdinal(string name) { return inner.GetOrdinal(name); }
        public override DataTable GetSchemaTable() { return inner.GetSchemaTable(); }
        public override string GetString(int ordinal) { return inner.GetString(ordinal); }
        public override bool IsDBNull(int ordinal) { return inner.IsDBNull(ordinal); }
        public override bool NextResult() { return inner.NextResult(); }
        public override bool Read() { return inner.Read(); }
        public override void Close() { inner.Close(); }
    }
}
