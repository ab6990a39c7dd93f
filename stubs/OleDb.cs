// Stand-in for System.Data.OleDb with the Jet/ACE provider (Windows only; Mono's OleDb types only throw).
// The log database is kept in SQLite (Microsoft.Data.Sqlite on the system's libsqlite3) instead of Access.
// Only what AccessDatabaseManager.cs uses is here; the design is in shared/notes/database.md, section 4.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDbConnection
    {
        private SqliteConnection inner;

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }

        public ConnectionState State
        {
            get { return inner == null ? ConnectionState.Closed : inner.State; }
        }

        internal SqliteConnection Inner
        {
            get { return inner; }
        }

        public void Open()
        {
            if (inner != null)
                throw new InvalidOperationException("The connection is already open.");
            inner = JetSql.Open(ConnectionString, false);
        }

        public void Close()
        {
            // Disposing the SQLite connection rolls back a transaction that is still pending.
            if (inner != null)
                inner.Dispose();
            inner = null;
        }

        public void Dispose()
        {
            Close();
        }

        public OleDbTransaction BeginTransaction()
        {
            if (inner == null)
                throw new InvalidOperationException("BeginTransaction requires an open connection.");
            return new OleDbTransaction(this, inner.BeginTransaction());
        }

        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            if (schema != OleDbSchemaGuid.Indexes)
                throw new NotSupportedException("Only the Indexes schema is available.");
            if (inner == null)
                throw new InvalidOperationException("GetOleDbSchemaTable requires an open connection.");
            return JetSql.Indexes(inner, Restriction(restrictions, 2), Restriction(restrictions, 4));
        }

        private static string Restriction(object[] restrictions, int index)
        {
            if (restrictions == null || restrictions.Length <= index || restrictions[index] == null)
                return null;
            return restrictions[index].ToString();
        }

        int IDbConnection.ConnectionTimeout { get { throw new NotSupportedException(); } }
        string IDbConnection.Database { get { throw new NotSupportedException(); } }
        IDbTransaction IDbConnection.BeginTransaction() { return BeginTransaction(); }
        IDbTransaction IDbConnection.BeginTransaction(IsolationLevel il) { throw new NotSupportedException(); }
        void IDbConnection.ChangeDatabase(string databaseName) { throw new NotSupportedException(); }
        IDbCommand IDbConnection.CreateCommand() { throw new NotSupportedException(); }
    }

    public class OleDbTransaction : IDbTransaction
    {
        private SqliteTransaction inner;

        internal OleDbTransaction(OleDbConnection connection, SqliteTransaction inner)
        {
            Connection = connection;
            this.inner = inner;
        }

        // Null once committed or rolled back, as in OleDb.
        public OleDbConnection Connection { get; private set; }

        internal SqliteTransaction Inner
        {
            get { return Connection == null ? null : inner; }
        }

        public void Commit()
        {
            if (Connection == null)
                throw new InvalidOperationException("This transaction has completed; it is no longer usable.");
            inner.Commit();
            Connection = null;
        }

        public void Rollback()
        {
            if (Connection == null)
                throw new InvalidOperationException("This transaction has completed; it is no longer usable.");
            inner.Rollback();
            Connection = null;
        }

        public void Dispose()
        {
            if (Connection != null && Connection.State == ConnectionState.Open)
                Rollback();
            Connection = null;
        }

        IDbConnection IDbTransaction.Connection { get { return Connection; } }
        IsolationLevel IDbTransaction.IsolationLevel { get { throw new NotSupportedException(); } }
    }

    // Named parameters (@name), handed to SQLite by name.
    public class OleDbParameterCollection : List<KeyValuePair<string, object>>
    {
        public void AddWithValue(string parameterName, object value)
        {
            Add(new KeyValuePair<string, object>(parameterName, value));
        }
    }

    public class OleDbCommand : IDbCommand
    {
        private OleDbTransaction transaction;

        public OleDbCommand()
        {
        }

        public OleDbConnection Connection { get; set; }

        public string CommandText { get; set; }

        public OleDbTransaction Transaction
        {
            get { return transaction != null && transaction.Connection != null ? transaction : null; }
            set { transaction = value; }
        }

        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = Prepare("ExecuteNonQuery"))
            {
                return command.ExecuteNonQuery();
            }
        }

        // The SQLite command for this one, on the open connection and pending transaction.
        internal SqliteCommand Prepare(string caller)
        {
            if (Connection == null || Connection.Inner == null)
                throw new InvalidOperationException(caller + " requires an open and available Connection. The connection's current state is closed.");
            SqliteCommand command = Connection.Inner.CreateCommand();
            command.CommandText = JetSql.ToSqlite(CommandText);
            command.Transaction = Transaction == null ? null : Transaction.Inner;
            foreach (KeyValuePair<string, object> parameter in Parameters)
            {
                command.Parameters.AddWithValue(parameter.Key, parameter.Value ?? DBNull.Value);
            }
            return command;
        }

        public void Dispose()
        {
        }

        IDbConnection IDbCommand.Connection
        {
            get { return Connection; }
            set { Connection = (OleDbConnection)value; }
        }

        IDbTransaction IDbCommand.Transaction
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        int IDbCommand.CommandTimeout
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        CommandType IDbCommand.CommandType
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        IDataParameterCollection IDbCommand.Parameters { get { throw new NotSupportedException(); } }

        UpdateRowSource IDbCommand.UpdatedRowSource
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        void IDbCommand.Cancel() { throw new NotSupportedException(); }
        IDbDataParameter IDbCommand.CreateParameter() { throw new NotSupportedException(); }
        IDataReader IDbCommand.ExecuteReader() { throw new NotSupportedException(); }
        IDataReader IDbCommand.ExecuteReader(CommandBehavior behavior) { throw new NotSupportedException(); }
        object IDbCommand.ExecuteScalar() { throw new NotSupportedException(); }
        void IDbCommand.Prepare() { throw new NotSupportedException(); }
    }

    public class OleDbDataAdapter
    {
        public OleDbCommand SelectCommand { get; set; }

        // Like DbDataAdapter.Fill: opens a closed connection and closes it again; the rows go into table "Table".
        public int Fill(DataSet dataSet)
        {
            OleDbConnection connection = SelectCommand.Connection;
            bool opened = false;
            if (connection != null && connection.State != ConnectionState.Open)
            {
                connection.Open();
                opened = true;
            }
            try
            {
                using (SqliteCommand command = SelectCommand.Prepare("Fill"))
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    DataTable table = JetSql.Read(reader, "Table");
                    dataSet.Tables.Add(table);
                    return table.Rows.Count;
                }
            }
            finally
            {
                if (opened)
                    connection.Close();
            }
        }
    }

    public static class OleDbSchemaGuid
    {
        // DBSCHEMA_INDEXES
        public static readonly Guid Indexes = new Guid("c8b5221e-5cf3-11ce-ade5-00aa0044773d");
    }

    // The SQLite side of the stand-in: which file, Jet DDL into SQLite DDL, and rows typed as Jet types them.
    internal static class JetSql
    {
        static JetSql()
        {
            // Binds Microsoft.Data.Sqlite to the system's libsqlite3 (Mono maps "sqlite3" to libsqlite3.so.0).
            SQLitePCL.Batteries_V2.Init();
        }

        // The database file in a Jet connection string: the last Data Source, as .NET's parser takes it.
        public static string FileName(string connectionString)
        {
            System.Data.Common.DbConnectionStringBuilder builder = new System.Data.Common.DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            object dataSource;
            if (!builder.TryGetValue("Data Source", out dataSource) || dataSource.ToString().Trim().Length == 0)
                throw new ArgumentException("The connection string has no Data Source.");
            // libsqlite3 does not see MONO_IOMAP, so the path is resolved here the way Mono's own file calls see it.
            return Path.GetFullPath(dataSource.ToString().Trim());
        }

        // Opens the database file. Like Jet, a missing file is an error unless a new database is being created.
        public static SqliteConnection Open(string connectionString, bool create)
        {
            string fileName = FileName(connectionString);
            if (create && File.Exists(fileName))
                throw new IOException("Database already exists.");
            if (!create && IsAccessFile(fileName))
                throw new IOException(fileName + " is a Microsoft Access database. This program keeps its log in an SQLite "
                    + "database now and cannot open Access files.");

            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            builder.DataSource = fileName;
            builder.Mode = create ? SqliteOpenMode.ReadWriteCreate : SqliteOpenMode.ReadWrite;
            // A pooled connection would keep reading a log file that the program has deleted and made anew.
            builder.Pooling = false;
            SqliteConnection connection = new SqliteConnection(builder.ToString());
            try
            {
                connection.Open();
                if (create)
                {
                    // Writes the file's header, so the new file is an SQLite database and not an empty file.
                    using (SqliteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "VACUUM";
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch
            {
                connection.Dispose();
                throw;
            }
            return connection;
        }

        private static bool IsAccessFile(string fileName)
        {
            if (!File.Exists(fileName))
                return false;
            byte[] header = new byte[19];
            int length;
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                length = stream.Read(header, 0, header.Length);
            }
            if (length < header.Length)
                return false;
            string text = Encoding.ASCII.GetString(header, 4, 15);
            return text == "Standard Jet DB" || text == "Standard ACE DB";
        }

        // Only CREATE TABLE is translated: Jet's "string" and "counter" column types.
        public static string ToSqlite(string sql)
        {
            if (sql == null || !Regex.IsMatch(sql, @"^\s*CREATE\s+TABLE\b", RegexOptions.IgnoreCase))
                return sql;
            int open = sql.IndexOf('(');
            int close = sql.LastIndexOf(')');
            if (open < 0 || close < open)
                return sql;

            List<string> parts = SplitColumns(sql.Substring(open + 1, close - open - 1));
            Regex column = new Regex(@"^(?<name>\[[^\]]*\]|""[^""]*""|\w+)\s+(?<type>\w+)(?<size>\s*\([^)]*\))?(?<rest>.*)$",
                RegexOptions.IgnoreCase | RegexOptions.Singleline);
            string counter = null;
            for (int i = 0; i < parts.Count; i++)
            {
                Match m = column.Match(parts[i]);
                if (!m.Success)
                    continue;
                string type = m.Groups["type"].Value.ToLowerInvariant();
                if (type == "string")
                {
                    parts[i] = m.Groups["name"].Value + " TEXT" + m.Groups["size"].Value + " COLLATE NOCASE" + m.Groups["rest"].Value;
                }
                else if (type == "counter")
                {
                    counter = m.Groups["name"].Value.Trim('[', ']', '"');
                    string rest = Regex.Replace(m.Groups["rest"].Value, @"\bPRIMARY\s+KEY\b", "", RegexOptions.IgnoreCase);
                    parts[i] = m.Groups["name"].Value + " INTEGER PRIMARY KEY AUTOINCREMENT" + rest.TrimEnd();
                }
            }
            if (counter != null)
            {
                // SQLite allows one primary key: drop the table's own PRIMARY KEY on the counter column.
                Regex key = new Regex(@"^(CONSTRAINT\s+\S+\s+)?PRIMARY\s+KEY\s*\(\s*(?<cols>[^)]*)\)$", RegexOptions.IgnoreCase);
                parts.RemoveAll(delegate (string part)
                {
                    Match m = key.Match(part);
                    return m.Success && string.Equals(m.Groups["cols"].Value.Trim().Trim('[', ']', '"'), counter, StringComparison.OrdinalIgnoreCase);
                });
            }
            return sql.Substring(0, open + 1) + string.Join(", ", parts) + sql.Substring(close);
        }

        // The column definitions of a CREATE TABLE: split at the commas outside parentheses.
        private static List<string> SplitColumns(string body)
        {
            List<string> parts = new List<string>();
            int depth = 0;
            int start = 0;
            for (int i = 0; i <= body.Length; i++)
            {
                if (i == body.Length || (body[i] == ',' && depth == 0))
                {
                    parts.Add(body.Substring(start, i - start).Trim());
                    start = i + 1;
                }
                else if (body[i] == '(')
                    depth++;
                else if (body[i] == ')')
                    depth--;
            }
            return parts;
        }

        // Reads the rows into a DataTable whose columns have the types Jet gives them:
        // declared INT... Int32, text String, floating Double; anything else takes the type of its values.
        public static DataTable Read(SqliteDataReader reader, string tableName)
        {
            int count = reader.FieldCount;
            // Before the first Read() this is the declared type, or for an expression the type of its first value.
            string[] declared = new string[count];
            for (int i = 0; i < count; i++)
                declared[i] = reader.GetDataTypeName(i).ToUpperInvariant();

            List<object[]> rows = new List<object[]>();
            while (reader.Read())
            {
                object[] values = new object[count];
                reader.GetValues(values);
                rows.Add(values);
            }

            DataTable table = new DataTable(tableName);
            for (int i = 0; i < count; i++)
            {
                string name = reader.GetName(i);
                if (name.Length == 0)
                    name = "Column";
                string unique = name;
                for (int n = 1; table.Columns.Contains(unique); n++)
                    unique = name + n;
                table.Columns.Add(unique, JetType(declared[i], rows, i));
            }

            foreach (object[] values in rows)
            {
                for (int i = 0; i < count; i++)
                {
                    Type type = table.Columns[i].DataType;
                    // A Double stored as text ('2,5' from a decimal comma) is read with the regional settings, as Jet does.
                    if (values[i] != DBNull.Value && (type == typeof(int) || type == typeof(double) || type == typeof(string)))
                        values[i] = Convert.ChangeType(values[i], type, CultureInfo.CurrentCulture);
                }
                table.Rows.Add(values);
            }
            return table;
        }

        private static Type JetType(string declared, List<object[]> rows, int column)
        {
            if (declared.Contains("INT"))
                return typeof(int);
            if (declared.Contains("CHAR") || declared.Contains("TEXT") || declared.Contains("CLOB") || declared.Contains("STRING"))
                return typeof(string);
            if (declared.Contains("REAL") || declared.Contains("FLOA") || declared.Contains("DOUB"))
                return typeof(double);
            // An expression such as COUNT(*) gives Int32, as in Jet, unless a value needs more.
            Type type = typeof(object);
            foreach (object[] values in rows)
            {
                object value = values[column];
                if (value is long && ((long)value < int.MinValue || (long)value > int.MaxValue))
                    return typeof(long);
                if (type == typeof(object) && value != DBNull.Value)
                    type = value is long ? typeof(int) : value.GetType();
            }
            return type;
        }

        // The OLE DB Indexes schema rowset, read from SQLite's index list.
        public static DataTable Indexes(SqliteConnection connection, string indexName, string tableName)
        {
            DataTable result = new DataTable("Indexes");
            result.Columns.Add("TABLE_NAME", typeof(string));
            result.Columns.Add("INDEX_NAME", typeof(string));
            result.Columns.Add("PRIMARY_KEY", typeof(bool));
            result.Columns.Add("UNIQUE", typeof(bool));
            result.Columns.Add("ORDINAL_POSITION", typeof(long));
            result.Columns.Add("COLUMN_NAME", typeof(string));

            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText =
                    "SELECT m.name, il.name, il.origin = 'pk', il.[unique], ii.seqno + 1, ii.name "
                    + "FROM sqlite_master m JOIN pragma_index_list(m.name) il JOIN pragma_index_info(il.name) ii "
                    + "WHERE m.type = 'table' AND (@table IS NULL OR m.name = @table COLLATE NOCASE) "
                    + "AND (@index IS NULL OR il.name = @index COLLATE NOCASE) "
                    + "ORDER BY m.name, il.name, ii.seqno";
                command.Parameters.AddWithValue("@table", (object)tableName ?? DBNull.Value);
                command.Parameters.AddWithValue("@index", (object)indexName ?? DBNull.Value);
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result.Rows.Add(reader.GetString(0), reader.GetString(1), reader.GetInt64(2) != 0,
                            reader.GetInt64(3) != 0, reader.GetInt64(4), reader.GetValue(5));
                    }
                }
            }
            return result;
        }
    }
}
