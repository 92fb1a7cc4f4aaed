// Stand-in for the Jet database engine behind System.Data.OleDb (Microsoft.Jet.OLEDB.4.0, Access
// .mdb files), which Mono lacks: the OleDb types the code names, over SQLite with Mono.Data.Sqlite.
// "Data Source=<dir>\X.mdb" is an SQLite file at that path (backslashes become '/', the file name
// is matched regardless of case as on Windows); the password is ignored; a missing file is an
// OleDbException, as Jet creates no database. The code's Jet SQL is translated before it runs
// (Translate below); `?` parameters bind by position, names ignored. Errors surface as OleDbException.
//
// Column types for the schema files: Mono.Data.Sqlite types values by the declared column type.
//   date/time  DATETIME (or DATE) -> DateTime; stored as text "yyyy-MM-dd HH:mm:ss" (DateFormat)
//   Yes/No     BOOLEAN (or BIT, YESNO) -> Boolean; any non-zero (Jet's -1, or 1) is true
//   Long Int   INT -> Int32 (not INTEGER or LONG: those come back as Int64)
//   Double     DOUBLE (or FLOAT, REAL) -> Double
//   Text/Memo  TEXT (or VARCHAR(n), MEMO) -> String
//   keys       INT PRIMARY KEY (or PRIMARY KEY (a, b)): OleDbCommandBuilder needs a key in the select.
// Expressions without a declared type come back as SQLite gives them (count(*), max(x): Int64).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Jet
{
    /// <summary>
    /// Only four members, numbered as in the real OleDbType, which has many more.
    /// </summary>
    public enum OleDbType { Integer = 3, Double = 5, Date = 7, VarChar = 200 }

    public sealed class OleDbException : ExternalException
    {
        internal OleDbException(string message, Exception inner = null) : base(message, inner)
        {
            HResult = unchecked((int)0x80004005); // E_FAIL, what Jet reports for most errors
            Source = "Microsoft JET Database Engine";
        }

        internal static T Run<T>(Func<T> f)
        {
            try { return f(); }
            catch (SqliteException e) { throw new OleDbException(e.Message, e); }
        }
    }

    public sealed class OleDbConnection : DbConnection
    {
        SqliteConnection inner;
        internal OleDbTransaction Pending;

        public OleDbConnection() { }
        public OleDbConnection(string connectionString) { ConnectionString = connectionString; }

        public override string ConnectionString { get; set; }
        public override string Database => "";
        /// <summary>
        /// A fixed value in this stub; the real OleDbConnection reports the provider's version.
        /// </summary>
        public override string ServerVersion => "04.00.0000";
        public override ConnectionState State => inner?.State ?? ConnectionState.Closed;

        // The Data Source of the Jet connection string, as a Unix path.
        public override string DataSource
        {
            // The real DataSource returns the value as written. This one turns backslashes into
            // '/' and collapses repeats, so C:\Data\\x.mdb gives C:/Data/x.mdb.
            get
            {
                foreach (string part in (ConnectionString ?? "").Split(';'))
                {
                    int eq = part.IndexOf('=');
                    if (eq > 0 && part.Substring(0, eq).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                        return Regex.Replace(part.Substring(eq + 1).Trim().Replace('\\', '/'), "/{2,}", "/");
                }
                return "";
            }
        }

        public override void Open()
        {
            if (State == ConnectionState.Open)
                throw new InvalidOperationException("The connection was not closed. The connection's current state is open.");
            string path = DataSource, dir = Path.GetDirectoryName(path), name = Path.GetFileName(path);
            string[] files = dir != null && Directory.Exists(dir) ? Directory.GetFiles(dir) : new string[0];
            path = files.FirstOrDefault(f => Path.GetFileName(f) == name)
                ?? files.FirstOrDefault(f => string.Equals(Path.GetFileName(f), name, StringComparison.OrdinalIgnoreCase));
            if (path == null)
                throw new OleDbException("Could not find file '" + DataSource + "'.");
            inner = new SqliteConnection("Data Source=" + path);
            OleDbException.Run(() => { inner.Open(); return 0; });
        }

        public override void Close()
        {
            Pending = null; // SQLite rolls back an open transaction on close, as Jet does
            inner?.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }

        public override void ChangeDatabase(string databaseName) => throw new NotSupportedException();

        public new OleDbCommand CreateCommand() => new OleDbCommand(null, this);
        protected override DbCommand CreateDbCommand() => CreateCommand();

        public new OleDbTransaction BeginTransaction()
        {
            if (Pending != null)
                throw new InvalidOperationException("OleDbConnection does not support parallel transactions.");
            Exec("BEGIN");
            return Pending = new OleDbTransaction(this);
        }
        /// <summary>
        /// The requested isolation level is ignored and ReadCommitted is always reported. The real
        /// provider passes the level on.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => BeginTransaction();

        internal SqliteConnection Inner(string what) => State == ConnectionState.Open ? inner
            : throw new InvalidOperationException(what + " requires an open and available Connection. The connection's current state is closed.");

        internal void Exec(string sql)
        {
            using (var c = new SqliteCommand(sql, Inner(sql))) OleDbException.Run(c.ExecuteNonQuery);
        }
    }

    public sealed class OleDbTransaction : DbTransaction
    {
        readonly OleDbConnection connection;
        internal OleDbTransaction(OleDbConnection connection) { this.connection = connection; }

        public new OleDbConnection Connection => connection;
        protected override DbConnection DbConnection => connection;
        public override IsolationLevel IsolationLevel => IsolationLevel.ReadCommitted;
        public override void Commit() => End("COMMIT");
        public override void Rollback() => End("ROLLBACK");

        void End(string sql)
        {
            if (connection.Pending != this)
                throw new InvalidOperationException("This OleDbTransaction has completed; it is no longer usable.");
            connection.Exec(sql);
            connection.Pending = null;
        }
    }

    public sealed class OleDbParameter : DbParameter
    {
        public OleDbParameter() { }
        public OleDbParameter(string name, OleDbType dataType) { ParameterName = name; OleDbType = dataType; }
        public OleDbParameter(string name, object value) { ParameterName = name; Value = value; }

        public OleDbType OleDbType { get; set; }
        public override DbType DbType { get; set; } = DbType.String;
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
        public override object Value { get; set; }
        public override void ResetDbType() { }

        // The value as it is stored: converted to the parameter's OleDbType when given as text,
        // dates as text in DateFormat, Booleans as Jet's -1/0.
        internal object Bound()
        {
            object v = Value;
            if (v == null || v is DBNull) return DBNull.Value;
            if (v is string s)
            {
                if (OleDbType == OleDbType.Date) v = Convert.ToDateTime(s, CultureInfo.CurrentCulture);
                else if (OleDbType == OleDbType.Double) v = Convert.ToDouble(s, CultureInfo.CurrentCulture);
                else if (OleDbType == OleDbType.Integer) v = Convert.ToInt32(s, CultureInfo.CurrentCulture);
            }
            if (v is DateTime d) return d.ToString(JetSql.DateFormat, CultureInfo.InvariantCulture);
            if (v is bool b) return b ? -1 : 0;
            return v;
        }
    }

    public sealed class OleDbParameterCollection : DbParameterCollection
    {
        readonly List<OleDbParameter> items = new List<OleDbParameter>();

        public OleDbParameter Add(OleDbParameter value) { items.Add(value); return value; }
        public OleDbParameter AddWithValue(string name, object value) => Add(new OleDbParameter(name, value));
        public new OleDbParameter this[int index] { get => items[index]; set => items[index] = value; }

        public override int Count => items.Count;
        public override object SyncRoot => items;
        public override int Add(object value) { items.Add((OleDbParameter)value); return items.Count - 1; }
        public override void AddRange(Array values) { foreach (object v in values) Add(v); }
        public override void Clear() => items.Clear();
        public override bool Contains(object value) => items.Contains(value as OleDbParameter);
        public override bool Contains(string value) => IndexOf(value) >= 0;
        public override void CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);
        public override IEnumerator GetEnumerator() => items.GetEnumerator();
        public override int IndexOf(object value) => items.IndexOf(value as OleDbParameter);
        public override int IndexOf(string parameterName) => items.FindIndex(p => p.ParameterName == parameterName);
        public override void Insert(int index, object value) => items.Insert(index, (OleDbParameter)value);
        public override void Remove(object value) => items.Remove(value as OleDbParameter);
        public override void RemoveAt(int index) => items.RemoveAt(index);
        public override void RemoveAt(string parameterName) => items.RemoveAt(IndexOf(parameterName));
        protected override DbParameter GetParameter(int index) => items[index];
        protected override DbParameter GetParameter(string parameterName) => items[IndexOf(parameterName)];
        protected override void SetParameter(int index, DbParameter value) => items[index] = (OleDbParameter)value;
        protected override void SetParameter(string parameterName, DbParameter value) => items[IndexOf(parameterName)] = (OleDbParameter)value;
    }

    public sealed class OleDbCommand : DbCommand
    {
        public OleDbCommand() { }
        public OleDbCommand(string cmdText) { CommandText = cmdText; }
        public OleDbCommand(string cmdText, OleDbConnection connection) { CommandText = cmdText; Connection = connection; }

        public override string CommandText { get; set; }
        /// <summary>
        /// CommandTimeout and CommandType are stored but never read. The text always runs as SQL,
        /// unlike the real command, which honours StoredProcedure and TableDirect.
        /// </summary>
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public new OleDbConnection Connection { get; set; }
        /// <summary>
        /// Never read when the command runs. The real OleDbCommand throws InvalidOperationException
        /// when its connection has a pending transaction the command is not enlisted in.
        /// </summary>
        public new OleDbTransaction Transaction { get; set; }
        public new OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();
        protected override DbConnection DbConnection { get => Connection; set => Connection = (OleDbConnection)value; }
        protected override DbTransaction DbTransaction { get => Transaction; set => Transaction = (OleDbTransaction)value; }
        protected override DbParameterCollection DbParameterCollection => Parameters;
        protected override DbParameter CreateDbParameter() => new OleDbParameter();
        /// <summary>
        /// Both do nothing here, while the real Cancel tries to stop a running command.
        /// </summary>
        public override void Cancel() { }
        public override void Prepare() { }

        // The SQLite command: the translated text with the parameters bound in order, unnamed.
        SqliteCommand Build(string what)
        {
            if (Connection == null)
                throw new InvalidOperationException(what + ": Connection property has not been initialized.");
            var c = new SqliteCommand(JetSql.Translate(CommandText), Connection.Inner(what));
            foreach (OleDbParameter p in Parameters) c.Parameters.Add(new SqliteParameter { Value = p.Bound() });
            return c;
        }

        public override int ExecuteNonQuery()
        {
            using (var c = Build("ExecuteNonQuery")) return OleDbException.Run(c.ExecuteNonQuery);
        }

        public override object ExecuteScalar()
        {
            using (var c = Build("ExecuteScalar")) return OleDbException.Run(c.ExecuteScalar);
        }

        public new OleDbDataReader ExecuteReader() => ExecuteReader(CommandBehavior.Default);
        public new OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            var c = Build("ExecuteReader");
            return new OleDbDataReader(c, OleDbException.Run(() => c.ExecuteReader(behavior)));
        }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => ExecuteReader(behavior);
    }

    public sealed class OleDbDataReader : DbDataReader
    {
        readonly SqliteCommand command;
        readonly SqliteDataReader r;
        internal OleDbDataReader(SqliteCommand command, SqliteDataReader reader) { this.command = command; r = reader; }

        public override void Close() { r.Close(); command.Dispose(); }
        protected override void Dispose(bool disposing) { if (disposing) Close(); }
        public override bool Read() => OleDbException.Run(r.Read);
        public override bool NextResult() => OleDbException.Run(r.NextResult);
        public override int GetOrdinal(string name) => r.GetOrdinal(name);
        public override object this[int ordinal] => r.GetValue(ordinal);
        public override object this[string name] => r.GetValue(GetOrdinal(name));
        public override DataTable GetSchemaTable() => r.GetSchemaTable();
        public override int Depth => r.Depth;
        public override int FieldCount => r.FieldCount;
        public override int VisibleFieldCount => r.VisibleFieldCount;
        public override bool HasRows => r.HasRows;
        public override bool IsClosed => r.IsClosed;
        public override int RecordsAffected => r.RecordsAffected;
        public override IEnumerator GetEnumerator() => new DbEnumerator(this);
        public override string GetName(int ordinal) => r.GetName(ordinal);
        public override string GetDataTypeName(int ordinal) => r.GetDataTypeName(ordinal);
        public override Type GetFieldType(int ordinal) => r.GetFieldType(ordinal);
        public override object GetValue(int ordinal) => r.GetValue(ordinal);
        public override int GetValues(object[] values) => r.GetValues(values);
        public override bool IsDBNull(int ordinal) => r.IsDBNull(ordinal);
        public override bool GetBoolean(int ordinal) => r.GetBoolean(ordinal);
        public override byte GetByte(int ordinal) => r.GetByte(ordinal);
        public override long GetBytes(int ordinal, long offset, byte[] buffer, int bufferOffset, int length) => r.GetBytes(ordinal, offset, buffer, bufferOffset, length);
        public override char GetChar(int ordinal) => r.GetChar(ordinal);
        public override long GetChars(int ordinal, long offset, char[] buffer, int bufferOffset, int length) => r.GetChars(ordinal, offset, buffer, bufferOffset, length);
        public override DateTime GetDateTime(int ordinal) => r.GetDateTime(ordinal);
        public override decimal GetDecimal(int ordinal) => r.GetDecimal(ordinal);
        public override double GetDouble(int ordinal) => r.GetDouble(ordinal);
        public override float GetFloat(int ordinal) => r.GetFloat(ordinal);
        public override Guid GetGuid(int ordinal) => r.GetGuid(ordinal);
        public override short GetInt16(int ordinal) => r.GetInt16(ordinal);
        public override int GetInt32(int ordinal) => r.GetInt32(ordinal);
        public override long GetInt64(int ordinal) => r.GetInt64(ordinal);
        public override string GetString(int ordinal) => r.GetString(ordinal);
    }

    public sealed class OleDbDataAdapter : DbDataAdapter
    {
        public OleDbDataAdapter() { }
        public OleDbDataAdapter(OleDbCommand selectCommand) { SelectCommand = selectCommand; }
        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection) : this(new OleDbCommand(selectCommandText, selectConnection)) { }

        /// <summary>
        /// The real OleDbDataAdapter exposes RowUpdating and RowUpdated as public events. Here
        /// there is only this internal hook, and nothing raises RowUpdated.
        /// </summary>
        internal Action<RowUpdatingEventArgs> RowUpdating; // the command builder's hook
        protected override void OnRowUpdating(RowUpdatingEventArgs value) => RowUpdating?.Invoke(value);
    }

    // Insert, update and delete commands from the adapter's select of one table with a key,
    // with `?` placeholders; the adapter's Update uses them through its RowUpdating hook.
    public sealed class OleDbCommandBuilder : DbCommandBuilder
    {
        public OleDbCommandBuilder(OleDbDataAdapter adapter)
        {
            QuotePrefix = "[";
            QuoteSuffix = "]";
            DataAdapter = adapter;
        }

        public new OleDbCommand GetInsertCommand() => (OleDbCommand)base.GetInsertCommand();
        public new OleDbCommand GetUpdateCommand() => (OleDbCommand)base.GetUpdateCommand();
        public new OleDbCommand GetDeleteCommand() => (OleDbCommand)base.GetDeleteCommand();

        /// <summary>
        /// Empty here. The real OleDbCommandBuilder copies each column's type from the schema into
        /// its parameter, so generated parameters here keep their defaults and their values bind as
        /// they are.
        /// </summary>
        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause) { }
        protected override string GetParameterName(int parameterOrdinal) => "p" + parameterOrdinal;
        protected override string GetParameterName(string parameterName) => "@" + parameterName;
        protected override string GetParameterPlaceholder(int parameterOrdinal) => "?";

        protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
        {
            var a = (OleDbDataAdapter)adapter;
            if (adapter == DataAdapter) a.RowUpdating -= RowUpdatingHandler;
            else a.RowUpdating += RowUpdatingHandler;
        }
    }

    static class JetSql
    {
        // How dates are stored and bound: sorts and compares as text (=, <=, >=, like).
        internal const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        const RegexOptions I = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        // Jet SQL to SQLite, outside string literals: #M/d/yyyy H:mm[:ss]# date literals to
        // 'yyyy-MM-dd HH:mm:ss'; `delete * from` to `delete from`; comparisons with
        // True/Yes/False/No to `<> 0` / `= 0` (true is -1 in Jet, maybe 1 here); other True/False
        // (and Yes/No in an UPDATE's SET list) to -1/0. The rest (joins, `is NULL`, `like`,
        // count/max, group by, INSERT without a column list, any case of names) SQLite takes as is.
        internal static string Translate(string sql)
        {
            if (sql == null) return null;
            var literals = new List<string>();
            string s = Regex.Replace(sql, "'(?:[^']|'')*'", m => { literals.Add(m.Value); return "\u0001" + (literals.Count - 1) + "\u0001"; });
            s = Regex.Replace(s, "#([^#]*)#", m => "'" + ParseDate(m.Groups[1].Value).ToString(DateFormat, CultureInfo.InvariantCulture) + "'");
            s = Regex.Replace(s, @"\bdelete\s+\*\s*from\b", "delete from", I);
            Match set = Regex.Match(s, @"^\s*update\b.*?\bset\b(.*?)(?=\bwhere\b|$)", I);
            s = set.Success
                ? Compare(s.Substring(0, set.Groups[1].Index)) + Bools(set.Groups[1].Value, "True|Yes", "False|No") + Compare(s.Substring(set.Groups[1].Index + set.Groups[1].Length))
                : Compare(s);
            return Regex.Replace(s, "\u0001(\\d+)\u0001", m => literals[int.Parse(m.Groups[1].Value)]);
        }

        static string Compare(string s) => Bools(Regex.Replace(s, @"(=|<>)\s*(True|Yes|False|No)\b", m =>
            (m.Groups[1].Value == "=") == Regex.IsMatch(m.Groups[2].Value, "^(True|Yes)$", I) ? "<> 0" : "= 0", I), "True", "False");

        static string Bools(string s, string yes, string no) =>
            Regex.Replace(Regex.Replace(s, @"\b(" + yes + @")\b", "-1", I), @"\b(" + no + @")\b", "0", I);

        // Jet reads #...# literals as US dates (M/d/yyyy); a culture's own form is taken too.
        static DateTime ParseDate(string text) =>
            DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d) ? d
            : DateTime.Parse(text, CultureInfo.CurrentCulture);
    }
}
