// Stand-in for System.Data.OleDb with the Jet provider: the OleDb names the program calls, working
// over an SQLite file through Mono.Data.Sqlite. The connection string's "data source=" names the
// file; "?" placeholders take the parameters in the order they were added, as OleDb does.
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal readonly SqliteConnection Inner;

        public OleDbConnection(string connectionString)
        {
            string file = "";
            foreach (string part in connectionString.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && part.Substring(0, eq).Trim().ToLowerInvariant() == "data source")
                    file = part.Substring(eq + 1).Trim().Replace('\\', '/');
            }
            // Like Jet, opening a file that is not there fails instead of creating it.
            Inner = new SqliteConnection("Data Source=" + file + ";FailIfMissing=True");
        }

        public void Open() { Inner.Open(); }

        public void Close() { Inner.Close(); }
    }

    public class OleDbParameter
    {
        public string ParameterName;
        public object Value;
    }

    public class OleDbParameterCollection
    {
        internal readonly List<OleDbParameter> Items = new List<OleDbParameter>();

        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            OleDbParameter p = new OleDbParameter();
            p.ParameterName = parameterName;
            p.Value = value;
            Items.Add(p);
            return p;
        }
    }

    public class OleDbCommand
    {
        private readonly string commandText;
        private readonly OleDbConnection connection;
        private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            commandText = cmdText;
            this.connection = connection;
        }

        public OleDbParameterCollection Parameters { get { return parameters; } }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = Build()) return cmd.ExecuteNonQuery();
        }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(Build().ExecuteReader());
        }

        private SqliteCommand Build()
        {
            SqliteCommand cmd = new SqliteCommand(commandText, connection.Inner);
            // Unnamed parameters bind to the "?" placeholders by position.
            foreach (OleDbParameter p in parameters.Items)
            {
                SqliteParameter sp = new SqliteParameter();
                sp.Value = p.Value;
                cmd.Parameters.Add(sp);
            }
            return cmd;
        }
    }

    public class OleDbDataReader
    {
        private readonly SqliteDataReader inner;

        internal OleDbDataReader(SqliteDataReader inner) { this.inner = inner; }

        public bool Read() { return inner.Read(); }

        public object GetValue(int ordinal) { return inner.GetValue(ordinal); }

        public void Close() { inner.Close(); }
    }
}
