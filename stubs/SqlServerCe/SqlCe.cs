// Stand-in for SQL Server Compact (System.Data.SqlServerCe): the engine, connection, command and
// parameter classes the program uses, handing the work to SQLite through Mono.Data.Sqlite.
// The database is an ordinary SQLite file at the Data Source path (backslashes turned into
// slashes); the Password in the connect string is NOT applied, so the file is not encrypted.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeException : DbException
    {
        public SqlCeException(string message, Exception inner = null) : base(message, inner) { }
    }

    public class SqlCeEngine : IDisposable
    {
        private readonly string path;

        public SqlCeEngine(string connectString)
        {
            path = SqlCeConnection.DataSource(connectString);
        }

        // Creates an empty database file.
        public void CreateDatabase()
        {
            using (SqliteConnection sqlite = new SqliteConnection("Data Source=" + path))
                sqlite.Open();
        }

        public void Dispose() { }
    }

    public class SqlCeConnection : IDisposable
    {
        private readonly string path;

        public SqlCeConnection(string connectString)
        {
            path = DataSource(connectString);
        }

        internal SqliteConnection Sqlite { get; private set; }

        public ConnectionState State
        {
            get { return Sqlite == null ? ConnectionState.Closed : ConnectionState.Open; }
        }

        public void Open()
        {
            // Synchronous=Off: SQLite leaves flushing to the system, so the program's one-row-at-a-time
            // inserts are not each waiting for the disk (a crash of the program loses nothing).
            Sqlite = new SqliteConnection("Data Source=" + path + "; Synchronous=Off");
            Sqlite.Open();
        }

        public void Close()
        {
            if (Sqlite != null)
            {
                Sqlite.Dispose();
                Sqlite = null;
            }
        }

        public void Dispose()
        {
            Close();
        }

        public SqlCeCommand CreateCommand()
        {
            return new SqlCeCommand("", this);
        }

        // The file named by "Data Source = '\program files\tundra\tpd.sdf'; Password = secret".
        // SQLite opens files natively, past Mono's MONO_IOMAP, so \ becomes /.
        internal static string DataSource(string connectString)
        {
            foreach (string part in (connectString ?? "").Split(';'))
            {
                int equals = part.IndexOf('=');
                if (equals < 0)
                    continue;
                string key = part.Substring(0, equals).Replace(" ", "").ToLowerInvariant();
                if (key == "datasource")
                    return part.Substring(equals + 1).Trim().Trim('\'', '"').Replace('\\', '/');
            }
            throw new ArgumentException("The connect string names no Data Source: " + connectString);
        }
    }

    public class SqlCeParameter
    {
        public SqlCeParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public string ParameterName { get; set; }
        public object Value { get; set; }
    }

    public class SqlCeParameterCollection
    {
        internal readonly List<SqlCeParameter> Items = new List<SqlCeParameter>();

        public SqlCeParameter Add(SqlCeParameter parameter)
        {
            Items.Add(parameter);
            return parameter;
        }

        public void Clear()
        {
            Items.Clear();
        }
    }

    public class SqlCeCommand : IDisposable
    {
        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; set; }
        public SqlCeConnection Connection { get; set; }
        public SqlCeParameterCollection Parameters { get; } = new SqlCeParameterCollection();

        public int ExecuteNonQuery()
        {
            return Run(command => command.ExecuteNonQuery());
        }

        // The rows are read in full here, so the reader never holds SQLite open while the
        // program runs other statements (frmComm updates the rows it is still reading).
        public SqlCeDataReader ExecuteReader()
        {
            return Run(command =>
            {
                using (SqliteDataReader reader = command.ExecuteReader())
                    return new SqlCeDataReader(reader);
            });
        }

        // SQLite counts in Int64; the program casts count(*) to int, as SQL Server Compact gives.
        public object ExecuteScalar()
        {
            object value = Run(command => command.ExecuteScalar());
            if (value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue)
                return (int)(long)value;
            return value;
        }

        public void Dispose() { }

        private T Run<T>(Func<SqliteCommand, T> action)
        {
            using (SqliteCommand command = new SqliteCommand(SqlCeTranslate.Sql(CommandText), Connection.Sqlite))
            {
                foreach (SqlCeParameter p in Parameters.Items)
                    command.Parameters.Add(new SqliteParameter(p.ParameterName, SqlCeTranslate.Value(p.Value)));
                try
                {
                    return action(command);
                }
                catch (SqliteException e)
                {
                    throw new SqlCeException(e.Message + "\n" + CommandText, e);
                }
            }
        }
    }
}
