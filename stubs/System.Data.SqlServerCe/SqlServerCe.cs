// Stand-in for SQL Server Compact (System.Data.SqlServerCe), a Windows-only embedded engine that
// can't be had here: only the members the program calls, handing on to MySql.Data against the
// same MariaDB database.
using System.Data.Common;
using MySql.Data.MySqlClient;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Unlike SQL Server Compact's SqlCeConnection, a disposable DbConnection, this stub derives
    /// from nothing and has no Dispose.
    /// </summary>
    public class SqlCeConnection
    {
        internal MySqlConnection Connection;

        public SqlCeConnection() : this(string.Empty)
        {
        }

        public SqlCeConnection(string connectionString)
        {
            Connection = new MySqlConnection(connectionString);
        }

        public void Open()
        {
            Connection.Open();
        }

        public void Close()
        {
            Connection.Close();
        }
    }

    public class SqlCeCommand
    {
        MySqlCommand command;

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            command = new MySqlCommand(commandText, connection.Connection);
        }

        /// <summary>
        /// Returns MySql.Data's collection, where SQL Server Compact returns a
        /// SqlCeParameterCollection.
        /// </summary>
        public MySqlParameterCollection Parameters
        {
            get { return command.Parameters; }
        }

        public SqlCeDataReader ExecuteReader()
        {
            return new SqlCeDataReader(command.ExecuteReader());
        }

        public int ExecuteNonQuery()
        {
            return command.ExecuteNonQuery();
        }
    }

    public class SqlCeDataReader
    {
        MySqlDataReader reader;

        internal SqlCeDataReader(MySqlDataReader reader)
        {
            this.reader = reader;
        }

        public bool Read()
        {
            return reader.Read();
        }

        public object this[string name]
        {
            get { return reader[name]; }
        }
    }

    public class SqlCeException : DbException
    {
    }
}
