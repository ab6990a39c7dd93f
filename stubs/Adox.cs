// Stand-in for the ADOX and ADODB COM libraries (Windows only): creating a new log database.
// The file is created by the OleDb stand-in's SQLite store (OleDb.cs).
namespace ADOX
{
    public class Catalog
    {
        public object ActiveConnection { get; private set; }

        public object Create(string connectionString)
        {
            ActiveConnection = new ADODB.Connection(null); // TODO helper: create the SQLite file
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
