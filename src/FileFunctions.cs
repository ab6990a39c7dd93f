/*
 * Reads, writes and appends whole text files, every method holding one shared static lock so calls
 * from different threads in this process run one at a time, even on different files. Errors are
 * caught and shown in a message box, which ReadAsciiFile and WriteAsciiFile can suppress, and the
 * readers then return what they had gathered instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// common text file functions that you can copy paste into most programs
    /// </summary>
    class FileFunctions
    {
        /// <summary>
        /// Static, so one lock serializes all four methods across every caller in the process.
        /// </summary>
        private static object lockThis = new object();

        public static List<string> ReadAsciiFile(string filePath, bool ShowErrorMessage = true)
        {
            List<string> AA = new List<string>();
            lock (lockThis)
            {
                try
                {
                    using (StreamReader sr = new StreamReader(filePath))
                    {
                        string strInput = "";
                        while ((strInput = sr.ReadLine()) != null)
                        {
                            // Lines are added as read, so a failure partway returns the lines read
                            // before it.
                            AA.Add(strInput);
                        }
                        sr.Close();
                        return AA;
                    }
                }
                catch (Exception ex)
                {
                    if (ShowErrorMessage)
                    {
                        MessageBox.Show(ex.Message + "\r\n\r\nError reading file " + filePath);
                    }
                    return AA;
                }
            }
        }

        public static void WriteAsciiFile(string dataToWrite, string filePath, bool ShowErrorMessage = true)
        {
            lock (lockThis)
            {
                try
                {
                    // StreamWriter(filePath) creates the file or truncates an existing one, so
                    // earlier contents are replaced.
                    using (StreamWriter sw = new StreamWriter(filePath))
                    {
                        sw.Write(dataToWrite.ToString());
                        sw.Close();
                    }
                }
                catch (Exception ex)
                {
                    if (ShowErrorMessage)
                    {
                        MessageBox.Show(ex.Message + "\r\n\r\nError writing file " + filePath);
                    }
                }
            }
        }

        public static void AppendAsciiFile(string dataToWrite, string filePath)
        {
            lock (lockThis)
            {
                try
                {
                    // AppendAllText creates a missing file; unlike the other methods its error
                    // message cannot be turned off.
                    File.AppendAllText(filePath, dataToWrite);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + "\r\n\r\nError writing file " + filePath);
                }
            }
        }

        public static string ReadAsciiFileEntirely(string filePath)
        {
            string s = "";
            lock (lockThis)
            {
                try
                {
                    using (StreamReader sr = new StreamReader(filePath))
                    {
                        s = sr.ReadToEnd();
                        sr.Close();
                        return s;
                    }
                }
                catch (Exception ex)
                {
                    // On any failure the caller receives an empty string, the same as for an empty
                    // file.
                    MessageBox.Show(ex.Message + "\r\n\r\nError reading file " + filePath,
                            "Unable to Read the File", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return s;
                }
            }
        }


    }
}
