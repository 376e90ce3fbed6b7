using System.Collections.Generic;
using Mono.Data.Sqlite;

/// <summary>
/// One SQLite connection, opened by the constructor with a connection string such as
/// "URI=file:" + path (the file is created when missing). Every statement goes through
/// ExecuteQuery; CloseSqlConnection releases the readers, commands and the file.
/// </summary>
public class DbAccess
{
    private SqliteConnection dbConnection;

    // Every command and reader made on this connection, disposed together on close.
    private List<SqliteCommand> dbCommands = new List<SqliteCommand>();
    private List<SqliteDataReader> readers = new List<SqliteDataReader>();

    public DbAccess(string connectionString)
    {
        dbConnection = new SqliteConnection(connectionString);
        dbConnection.Open();
    }

    /// <summary>
    /// Runs sqlQuery and returns its reader. Statements without rows (create, insert, update)
    /// are carried out before this returns, so their reader need not be read. Each call has its
    /// own command, so an earlier reader stays readable until the connection is closed. Any
    /// values are bound in order to the parameters @0, @1, ... of sqlQuery.
    /// </summary>
    public SqliteDataReader ExecuteQuery(string sqlQuery, params object[] values)
    {
        SqliteCommand dbCommand = dbConnection.CreateCommand();
        dbCommand.CommandText = sqlQuery;
        for (int i = 0; i < values.Length; i++)
        {
            dbCommand.Parameters.AddWithValue("@" + i, values[i]);
        }
        dbCommands.Add(dbCommand);

        SqliteDataReader reader = dbCommand.ExecuteReader();
        readers.Add(reader);
        return reader;
    }

    /// <summary>
    /// Closes every reader and command of this connection, then the connection itself. Calling
    /// it again does nothing.
    /// </summary>
    public void CloseSqlConnection()
    {
        for (int i = 0; i < readers.Count; i++)
        {
            readers[i].Dispose();
        }
        readers.Clear();

        for (int i = 0; i < dbCommands.Count; i++)
        {
            dbCommands[i].Dispose();
        }
        dbCommands.Clear();

        if (dbConnection != null)
        {
            dbConnection.Close();
            dbConnection.Dispose();
            dbConnection = null;
        }
    }
}
