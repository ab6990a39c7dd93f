/*
 * Static helpers that run SQL against Jet or ACE database files over OLE DB and create new files
 * through ADOX. The query methods each open a new connection for one command and close it in a
 * finally or using block. OpenAccessPersistentConnection, SendSQLCommandStayOpen and
 * CloseMDBConnection instead share one long-lived connection held in static fields. SendSQLCommand
 * and GetDataset share the static iterationCounter as a retry budget: on failure they sleep 500 ms
 * and call themselves until it reaches 6, and their ResetCounter variants zero it first. Errors
 * are shown to the user in message boxes and are usually copied to the clipboard instead of being
 * thrown.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

using System.Data.OleDb;
using System.Runtime.InteropServices;

namespace ZalleDor
{
    /// <summary>
    /// This class handles the communication and connections with an access database.
    /// </summary>
    class AccessDatabaseManager
    {
        /// <summary>
        /// Persistent connection and command used only by SendSQLCommandStayOpen and
        /// CloseMDBConnection. Both are null until OpenAccessPersistentConnection runs, which binds
        /// cmd to con.
        /// </summary>
        private static OleDbConnection con;
        private static OleDbCommand cmd;

        /// <summary>
        /// Statistics kept by the retry paths of SendSQLCommand and GetDataset. TotalIterationCount
        /// counts every retry, MaxIterationCount keeps the highest iterationCounter reached, and
        /// TotalErrorMessagesDisplayed counts the dialogs shown once retries run out.
        /// </summary>
        public static int TotalIterationCount = 0;
        public static int MaxIterationCount = 0;
        public static int TotalErrorMessagesDisplayed = 0;
        public static int TotalSuccessfulReads = 0;

        /// <summary>
        /// Builds a Jet connection string from the bare file path and binds a new command to it. It
        /// does not open the connection; SendSQLCommandStayOpen opens it on first use. If
        /// construction throws, the error is shown and con and cmd keep their earlier values.
        /// </summary>
        public static void OpenAccessPersistentConnection(string filePath)
        {
            try
            {
                string myExcelConnectionString = filePath;
                myExcelConnectionString = @"Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + myExcelConnectionString;
                con = new OleDbConnection(myExcelConnectionString);
                cmd = new OleDbCommand();
                cmd.Connection = con;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to open connection to:\r\n\r\n" + filePath + "\r\n\r\n" + ex.Message, "Error Opening Persistent Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Creates a new database file through ADOX with the Jet provider and returns true only
        /// when that creation succeeds. If creation fails and BaseDirectoryFileName is non-empty,
        /// it falls back to copying that file from the application directory to fileName. Every
        /// fallback outcome returns false, including a successful copy.
        /// </summary>
        public static bool CreateNewAccessDatabase(string fileName, string BaseDirectoryFileName = "")
        {

            CloseMDBConnection();
            try
            {
                Type tClassType = Type.GetTypeFromCLSID(new Guid("00000602-0000-0010-8000-00AA006D2EA4"));
                ADOX.Catalog objCatalog = new ADOX.Catalog();
                string strCreateDB = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fileName + "; Jet OLEDB:Engine Type=5";
                objCatalog.Create(strCreateDB);
                // Catalog.Create leaves the catalog holding a connection to the new file. That
                // connection is closed here whenever the cast to ADODB.Connection succeeds.
                ADODB.Connection objA = objCatalog.ActiveConnection as ADODB.Connection;
                if (objA != null)
                    objA.Close();
                return true;
            }
            catch (Exception ex)
            {
                // The source path is AppPath with BaseDirectoryFileName appended and no separator
                // added, so the name must supply any separator AppPath lacks.
                if (BaseDirectoryFileName.Length > 0)
                {
                    string originalFileName = ApplicationPath.AppPath + BaseDirectoryFileName;
                    try
                    {
                        // Both paths pass through LinuxForwardSlashes(…, false) before each check
                        // and the copy. An existing fileName is never overwritten, so in that case
                        // no copy happens and the method still returns false.
                        if (ZalleDor.ApplicationPath.FileExists(ZalleDor.ApplicationPath.LinuxForwardSlashes(originalFileName, false)))
                        {
                            if (!ZalleDor.ApplicationPath.FileExists(ZalleDor.ApplicationPath.LinuxForwardSlashes(fileName, false)))
                                ZalleDor.ApplicationPath.CopyFile(ZalleDor.ApplicationPath.LinuxForwardSlashes(originalFileName, false), ZalleDor.ApplicationPath.LinuxForwardSlashes(fileName, false));
                            // The copied base log already holds tblContacts, so the caller must not create it.
                            return false;
                        }
                    }
                    catch (Exception ex2)
                    {
                        MessageBox.Show("Unable to copy:\r\n\r\n" + ZalleDor.ApplicationPath.LinuxForwardSlashes(originalFileName, false) + "\r\n\r\n" + StringFunctions.GetExceptionDetails(ex2), "Error Copying Database from Base Directory", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Clipboard.SetText(StringFunctions.GetExceptionDetails(ex2));
                        return false;
                    }
                    // This point is reached only when the base file is missing, so the original
                    // creation error is the one reported.
                    MessageBox.Show("Unable to create:\r\n\r\n" + fileName + "\r\n\r\n" + StringFunctions.GetExceptionDetails(ex), "Error Creating Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Clipboard.SetText(StringFunctions.GetExceptionDetails(ex));
                    return false;
                }
                else
                {
                    MessageBox.Show("Unable to create:\r\n\r\n" + fileName + "\r\n\r\n" + StringFunctions.GetExceptionDetails(ex), "Error Creating Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Clipboard.SetText(StringFunctions.GetExceptionDetails(ex));
                    return false;
                }
            }
        }

        public static int iterationCounter = 0;
        /// <summary>
        /// Zeroes the shared counter so the call gets the full six retries. Plain SendSQLCommand
        /// starts from whatever count an earlier call left, for example 3 after a call that
        /// succeeded on its fourth attempt. GetDataset uses the same counter.
        /// </summary>
        public static bool SendSQLCommandResetCounter(string filePath, string SQLString)
        {
            iterationCounter = 0;
            return SendSQLCommand(filePath, SQLString);
        }



        /// <summary>
        /// Locks only the connection construction in SendSQLCommand and only the CommandText
        /// assignment in SendSQLCommandStayOpen, but the whole fill in GetDataset, retries
        /// included. Monitor locks are re-entrant, so GetDataset's recursive retries on the same
        /// thread do not block themselves.
        /// </summary>
        private static object SpinLock = new object();


        /// <summary>
        /// Runs one non-query statement on a new connection to filePath and returns whether it
        /// executed. Blank SQL returns false at once, and SQLString must not be null. Each
        /// exception sleeps 500 ms and recurses until iterationCounter reaches 6. From a zero
        /// counter that allows up to 7 attempts and 3 seconds of sleeps. After that the user is
        /// asked whether to retry, and Yes zeroes the counter for another full round.
        /// </summary>
        public static bool SendSQLCommand(string filePath, string SQLString)
        {
            if (SQLString.Trim().Length == 0)
                return false;
            OleDbConnection myConnection;
            OleDbCommand myCommand;

            string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + filePath;
            bool blnSuccess;
            lock (SpinLock)
            {
                myConnection = new OleDbConnection(connectionString);
            }
            myCommand = new OleDbCommand();
            myCommand.Connection = myConnection;
            myCommand.CommandText = SQLString;

            try
            {
                if (myCommand.Connection.State != ConnectionState.Open)
                    myCommand.Connection.Open();
                if (myCommand.Connection.State == ConnectionState.Open)
                {
                    myCommand.ExecuteNonQuery();
                    blnSuccess = true;
                }
                else
                {
                    // No exception is thrown on this branch, so it returns false without entering
                    // the retry path.
                    MessageBox.Show("Unable to perform the open connection command.  The file is currently inaccessible.\r\n\r\n" + filePath, "Could Not Connect", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    blnSuccess = false;
                }
            }
            catch (Exception ex)
            {
                if (iterationCounter < 6)
                {
                    System.Threading.Thread.Sleep(500);
                    iterationCounter++;
                    TotalIterationCount++;
                    if (iterationCounter > MaxIterationCount)
                        MaxIterationCount = iterationCounter;
                    // The retry uses its own new connection. This call's finally still closes and
                    // disposes this call's connection after the inner call returns.
                    blnSuccess = SendSQLCommand(filePath, SQLString);
                }
                else
                {
                    TotalErrorMessagesDisplayed++;
                    System.Media.SystemSounds.Exclamation.Play();
                    DialogResult result = MessageBox.Show("I couldn't execute the SendSQLCommand.  The most likely causes are that a network error, slow or intermittent connectivity caused this client to become disconnected, the file path is no longer valid, your permissions are not set to Update or the database is currently busy.\r\n\r\n" + ex.Message + "\r\n\r\n" + "Would you like to try again?", "Unable To Send SQL Command.  Try Again?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    Clipboard.SetText(StringFunctions.GetExceptionDetails(ex));

                    if (result == DialogResult.Yes)
                    {
                        iterationCounter = 0;
                        blnSuccess = SendSQLCommand(filePath, SQLString);
                    }
                    else
                        blnSuccess = false;
                }
            }
            finally
            {
                myCommand.Connection.Close();
                myConnection.Close();

                myCommand.Dispose();
                myConnection.Dispose();
            }

            return blnSuccess;
        }

        /// <summary>
        /// Closes the persistent connection, first through cmd and then through con, with each step
        /// skipped when its object is null. The objects are kept, so SendSQLCommandStayOpen can
        /// reopen the same connection later.
        /// </summary>
        public static void CloseMDBConnection()
        {
            try
            {
                if (cmd != null)
                {
                    if (cmd.Connection != null)
                        cmd.Connection.Close();
                }
                if (con != null)
                    con.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error closing connection.\r\n\r\n" + ex.Message, "Error Closing Connection", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }



        /// <summary>
        /// Runs one non-query statement on the persistent cmd/con, opening the connection if needed
        /// and leaving it open. Each statement runs in its own transaction, committed right after
        /// execution. OpenAccessPersistentConnection must have run first, because cmd is used
        /// before the try. There are no retries: any exception is reported, closes the persistent
        /// connection so the next call reopens it, and returns false.
        /// </summary>
        public static bool SendSQLCommandStayOpen(string SQLString)
        {
            lock (SpinLock)
            {
                cmd.CommandText = SQLString;
            }
            bool blnSuccess;
            try
            {
                if (cmd.Connection.State != ConnectionState.Open)
                    cmd.Connection.Open();
                if (cmd.Connection.State == ConnectionState.Open)
                {
                    OleDbTransaction objTrans = cmd.Connection.BeginTransaction();
                    cmd.Transaction = objTrans;
                    cmd.ExecuteNonQuery();
                    cmd.Transaction.Commit();
                    blnSuccess = true;
                }
                else
                {
                    MessageBox.Show("Unable to execute the SQL command.  I couldn't connect to database.\r\n\r\n", "Unable to connect to the database.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    blnSuccess = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\r\n\r\nI couldn't connect to the database to execute the SQL command.\r\n\r\n", "Error connecting to the database.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Clipboard.SetText(StringFunctions.GetExceptionDetails(ex));
                //must refresh
                CloseMDBConnection();
                blnSuccess = false;
            }

            return blnSuccess;


        }


        /// <summary>
        /// Attempts to read the database, retrying several times before giving up.  Returns an empty dataset if the database is unavailable.  Clears the counter.
        /// </summary>
        /// <returns></returns>
        public static DataSet GetDatasetResetCounter(string ConnectionString, string SQLString)
        {
            iterationCounter = 0;
            return GetDataset(ConnectionString, SQLString);
        }

        /// <summary>
        /// Attempts to read the database, retrying several times before giving up.  Returns an empty dataset if the database is unavailable.
        /// </summary>
        /// <returns></returns>
        public static DataSet GetDataset(string ConnectionString, string SQLString)
        {
            // ConnectionString holds the file path; the provider prefix is added here, as in
            // SendSQLCommand.
            string myExcelConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + ConnectionString;
            IDbConnection myConnection = new OleDbConnection(myExcelConnectionString);
            IDbCommand myCmd = new OleDbCommand();

            // The DataSet is created before the try, so the failure branch can return it with no
            // tables.
            DataSet tblDataSet = new DataSet();
            // The lock is held through every retry and its 500 ms sleeps. Other SpinLock users can
            // therefore wait about 3 seconds plus query time while one read is failing.
            lock (SpinLock)
            {
                try
                {
                    myCmd.CommandText = SQLString;
                    myCmd.Connection = myConnection;
                    OleDbDataAdapter Da = new OleDbDataAdapter();
                    Da.SelectCommand = (OleDbCommand)myCmd;
                    Da.Fill(tblDataSet);
                    return tblDataSet;
                }
                catch (Exception ex)
                {
                    // Uses the same budget as SendSQLCommand. After the last retry it shows one OK
                    // dialog and returns the empty DataSet, with no prompt to retry.
                    if (iterationCounter < 6)
                    {
                        System.Threading.Thread.Sleep(500);
                        iterationCounter++;
                        TotalIterationCount++;
                        if (iterationCounter > MaxIterationCount)
                            MaxIterationCount = iterationCounter;
                        return GetDataset(ConnectionString, SQLString);
                    }
                    else
                    {
                        MessageBox.Show("I couldn't retrieve the requested data in GetDataset.  The most likely causes are that a network error caused this client to become disconnected, the file path is no longer valid, your permissions are not set to Update or the database is currently busy.\r\n\r\nPlease click OK to try again.\r\n\r\n" + ex.Message + "\r\n\r\n" + ConnectionString, "Unable To Retrieve Data", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        Clipboard.SetText(StringFunctions.GetExceptionDetails(ex));
                        TotalErrorMessagesDisplayed++;
                        return tblDataSet;
                    }
                }
                finally
                {
                    // This runs after the return value is chosen, including after a recursive call
                    // returns its own DataSet. It closes and disposes only this call's connection.
                    myCmd.Connection.Close();
                    myConnection.Close();


                    myCmd.Dispose();
                    myConnection.Dispose();
                }
            }
        }

        /// <summary>
        /// Runs CommandText as a non-query on FileName, using the provider chosen by Provider(). A
        /// missing file returns false silently, any error returns false after a message, and
        /// otherwise the result is true. The using blocks dispose the connection and command on
        /// every path.
        /// </summary>
        public static bool AddIndexToFieldInFile(string FileName, string CommandText)
        {
            try
            {
                if (!ZalleDor.ApplicationPath.FileExists(FileName))
                    return false;
                using (OleDbConnection objConn = new OleDbConnection("Provider=" + Provider() + ";Data Source=" + FileName + ";Persist Security Info=False;"))
                {
                    objConn.Open();
                    using (OleDbCommand objCmd = new OleDbCommand())
                    {
                        objCmd.Connection = objConn;
                        objCmd.CommandText = CommandText;
                        objCmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\r\n\r\n" + CommandText, "Unable to Add Index", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reports whether the index schema rows for tableName contain an INDEX_NAME exactly equal
        /// to indexName, compared case-sensitively. A missing file or any error also returns false,
        /// so false cannot tell an absent index from a failed check.
        /// </summary>
        public static bool DetermineIfIndexExists(string FileName, string tableName, string indexName)
        {
            try
            {
                if (!ZalleDor.ApplicationPath.FileExists(FileName))
                    return false;
                using (OleDbConnection objConn = new OleDbConnection("Provider=" + Provider() + ";Data Source=" + FileName + ";Persist Security Info=False;"))
                {
                    objConn.Open();
                    using (OleDbCommand objCmd = new OleDbCommand())
                    {
                        objCmd.Connection = objConn;
                        //Fetch the index Information
                        //In order to fetch a table indexes you need to use the Indexes property of the Connection.
                        //Specifying the table schema Restriction.
                        DataTable tblIndexes = objConn.GetOleDbSchemaTable(OleDbSchemaGuid.Indexes, new object[] { null, null, null, null, tableName });
                        // The fifth restriction slot filters the rows by TABLE_NAME. A table with
                        // no indexes gives no rows, and blnfound stays false.
                        bool blnfound = false;
                        foreach (DataRow drIndex in tblIndexes.Rows)
                        {
                            if (drIndex["INDEX_NAME"].ToString() == indexName)
                            {
                                blnfound = true;
                                break;
                            }
                        }
                        return blnfound;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Unable to Determine if " + indexName + " is Indexed", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }


        /// <summary>
        /// Picks the provider by process bitness. IntPtr.Size is 8 in a 64-bit process, which gets
        /// ACE 12.0; a 32-bit process gets Jet 4.0. In this class only the two index methods call
        /// it, and the others name their provider directly.
        /// </summary>
        public static string Provider()
        {
            if (IntPtr.Size == 8)
            {
                //x64
                return "Microsoft.ACE.OLEDB.12.0";
            }
            else
            {
                //x32
                return "Microsoft.Jet.OleDb.4.0";
            }
        }

        /// <summary>
        /// Performs the same ADOX creation as CreateNewAccessDatabase but with the ACE 12.0
        /// provider and no engine type. It neither closes the persistent connection nor falls back
        /// to a base file.
        /// </summary>
        public static bool CreateNewAccessACCDBDatabase(string fileName)
        {
            try
            {
                Type tClassType = Type.GetTypeFromCLSID(new Guid("00000602-0000-0010-8000-00AA006D2EA4"));
                ADOX.Catalog objCatalog = new ADOX.Catalog();
                string strCreateDB = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + fileName + ";";
                objCatalog.Create(strCreateDB);
                ADODB.Connection objA = objCatalog.ActiveConnection as ADODB.Connection;
                if (objA != null)
                    objA.Close();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to create:\r\n\r\n" + fileName + "\r\n\r\n" + StringFunctions.GetExceptionDetails(ex), "Error Creating Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Clipboard.SetText(StringFunctions.GetExceptionDetails(ex));
                return false;
            }
        }

        public AccessDatabaseManager()
        {
        }
    }
}
