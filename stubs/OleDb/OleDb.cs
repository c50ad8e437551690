/*
 * Stand-in for the Jet engine behind System.Data.OleDb, which Mono lacks (its OleDbConnection
 * throws NotImplementedException) and which can't be had here. Compiled into CadIOPdf on non-Windows
 * only, these source types win over System.Data's. They run the SQL as given on the file that the
 * connection string's Data Source names, through Mono.Data.Sqlite: here a CAD document (.alk) is a
 * SQLite file.
 */
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        internal readonly SqliteConnection Connection;

        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder given = new DbConnectionStringBuilder { ConnectionString = connectionString };
            SqliteConnectionStringBuilder sqlite = new SqliteConnectionStringBuilder { DataSource = (string)given["Data Source"], FailIfMissing = true };
            Connection = new SqliteConnection(sqlite.ConnectionString);
        }

        public void Open()
        {
            Connection.Open();
        }

        public void Dispose()
        {
            Connection.Dispose();
        }
    }

    public class OleDbCommand : IDisposable
    {
        internal readonly SqliteCommand Command;

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            Command = new SqliteCommand(commandText, connection.Connection);
        }

        public void Dispose()
        {
            Command.Dispose();
        }
    }

    public class OleDbDataAdapter
    {
        private readonly OleDbCommand selectCommand;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            this.selectCommand = selectCommand;
        }

        public int Fill(DataTable dataTable)
        {
            using (SqliteDataAdapter adapter = new SqliteDataAdapter(selectCommand.Command))
            {
                return adapter.Fill(dataTable);
            }
        }
    }
}
