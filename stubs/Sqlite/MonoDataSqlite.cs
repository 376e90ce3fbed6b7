// Stand-in for Mono.Data.Sqlite (the SQLite provider that ships with Unity) that hands on to
// Microsoft.Data.Sqlite. Only the members the game and its DbAccess use are here.
using System;
using System.Collections;
using System.Data.Common;

namespace Mono.Data.Sqlite
{
    /// <summary>
    /// Takes Mono's connection string ("URI=file:path") and opens the same file through
    /// Microsoft.Data.Sqlite. The file is created when it does not exist.
    /// </summary>
    public class SqliteConnection : IDisposable
    {
        private readonly Microsoft.Data.Sqlite.SqliteConnection inner;

        public SqliteConnection(string connectionString)
        {
            inner = new Microsoft.Data.Sqlite.SqliteConnection(ToMicrosoftConnectionString(connectionString));
        }

        public void Open()
        {
            inner.Open();
        }

        public void Close()
        {
            inner.Close();
        }

        public void Dispose()
        {
            inner.Dispose();
        }

        public SqliteCommand CreateCommand()
        {
            return new SqliteCommand(inner.CreateCommand());
        }

        /// <summary>
        /// "URI=file:path" (also "URI=file://path") becomes "Data Source=path"; "Data Source" is
        /// taken as it is; other keys of Mono's form, such as Version, are dropped. Pooling is
        /// turned off so that closing really releases the file, as Mono's provider does.
        /// </summary>
        public static string ToMicrosoftConnectionString(string monoConnectionString)
        {
            if (monoConnectionString == null)
            {
                throw new ArgumentNullException("monoConnectionString");
            }

            string dataSource = null;
            foreach (string part in monoConnectionString.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq < 0)
                {
                    continue;
                }
                string key = part.Substring(0, eq).Trim();
                string value = part.Substring(eq + 1).Trim();

                if (key.Equals("URI", StringComparison.OrdinalIgnoreCase))
                {
                    if (value.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                    {
                        value = value.Substring("file://".Length);
                    }
                    else if (value.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
                    {
                        value = value.Substring("file:".Length);
                    }
                    dataSource = value;
                }
                else if (key.Equals("Data Source", StringComparison.OrdinalIgnoreCase)
                    || key.Equals("DataSource", StringComparison.OrdinalIgnoreCase))
                {
                    dataSource = value;
                }
            }

            if (string.IsNullOrEmpty(dataSource))
            {
                throw new ArgumentException("No URI=file: or Data Source in connection string: " + monoConnectionString);
            }

            Microsoft.Data.Sqlite.SqliteConnectionStringBuilder builder = new Microsoft.Data.Sqlite.SqliteConnectionStringBuilder();
            builder.DataSource = dataSource;
            builder.Pooling = false;
            return builder.ToString();
        }
    }

    public class SqliteCommand : IDisposable
    {
        private readonly Microsoft.Data.Sqlite.SqliteCommand inner;

        internal SqliteCommand(Microsoft.Data.Sqlite.SqliteCommand inner)
        {
            this.inner = inner;
        }

        public string CommandText
        {
            get { return inner.CommandText; }
            set { inner.CommandText = value; }
        }

        /// <summary>The values bound to the statement's parameters (AddWithValue, as Mono's).</summary>
        public Microsoft.Data.Sqlite.SqliteParameterCollection Parameters
        {
            get { return inner.Parameters; }
        }

        /// <summary>
        /// Runs the SQL. Statements that return no rows (CREATE, INSERT, UPDATE) are carried out
        /// here; the reader then has no rows.
        /// </summary>
        public SqliteDataReader ExecuteReader()
        {
            return new SqliteDataReader(inner.ExecuteReader());
        }

        public void Dispose()
        {
            inner.Dispose();
        }
    }

    /// <summary>
    /// A DbDataReader, so it is an IDataReader as the game declares it. Integer columns read
    /// with GetInt16 and GetBoolean (non-zero is true) as Mono's reader does.
    /// </summary>
    public class SqliteDataReader : DbDataReader
    {
        private readonly Microsoft.Data.Sqlite.SqliteDataReader inner;

        internal SqliteDataReader(Microsoft.Data.Sqlite.SqliteDataReader inner)
        {
            this.inner = inner;
        }

        public override bool Read() { return inner.Read(); }
        public override bool NextResult() { return inner.NextResult(); }
        public override void Close() { inner.Close(); }
        public override int Depth { get { return inner.Depth; } }
        public override int FieldCount { get { return inner.FieldCount; } }
        public override bool HasRows { get { return inner.HasRows; } }
        public override bool IsClosed { get { return inner.IsClosed; } }
        public override int RecordsAffected { get { return inner.RecordsAffected; } }
        public override object this[int ordinal] { get { return inner[ordinal]; } }
        public override object this[string name] { get { return inner[name]; } }

        public override int GetOrdinal(string name) { return inner.GetOrdinal(name); }
        public override string GetName(int ordinal) { return inner.GetName(ordinal); }
        public override string GetDataTypeName(int ordinal) { return inner.GetDataTypeName(ordinal); }
        public override Type GetFieldType(int ordinal) { return inner.GetFieldType(ordinal); }
        public override bool IsDBNull(int ordinal) { return inner.IsDBNull(ordinal); }
        public override object GetValue(int ordinal) { return inner.GetValue(ordinal); }
        public override int GetValues(object[] values) { return inner.GetValues(values); }

        public override bool GetBoolean(int ordinal) { return inner.GetBoolean(ordinal); }
        public override byte GetByte(int ordinal) { return inner.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return inner.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override DateTime GetDateTime(int ordinal) { return inner.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return inner.GetDecimal(ordinal); }
        public override double GetDouble(int ordinal) { return inner.GetDouble(ordinal); }
        public override float GetFloat(int ordinal) { return inner.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return inner.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return inner.GetInt16(ordinal); }
        public override int GetInt32(int ordinal) { return inner.GetInt32(ordinal); }
        public override long GetInt64(int ordinal) { return inner.GetInt64(ordinal); }
        public override string GetString(int ordinal) { return inner.GetString(ordinal); }
        public override IEnumerator GetEnumerator() { return inner.GetEnumerator(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
