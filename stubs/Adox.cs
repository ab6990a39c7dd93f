// Stand-in for the ADOX and ADODB COM libraries (Windows only): creating a new log database.
// The file is created by the OleDb stand-in's SQLite store (OleDb.cs).
namespace ADOX
{
    public class Catalog
    {
        public object ActiveConnection { get; private set; }

        // Creates the database file named in the connection string; an existing file is refused, as Jet does.
        public object Create(string connectionString)
        {
            ActiveConnection = new ADODB.Connection(System.Data.OleDb.JetSql.Open(connectionString, true));
            return ActiveConnection;
        }
    }
}

namespace ADODB
{
    public class Connection
    {
        private System.IDisposable inner;

        public Connection(System.IDisposable inner)
        {
            this.inner = inner;
        }

        public void Close()
        {
            inner?.Dispose();
            inner = null;
        }
    }
}
