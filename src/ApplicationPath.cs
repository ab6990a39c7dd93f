/*
 * Static helpers for file and folder work, platform checks and a file-open dialog, used for
 * example by UserProfileDefaults and UserPreferencesGeneric. Several wrappers catch exceptions and
 * report them in a message box or as a fallback return value, so callers learn of failure only by
 * checking afterwards, as CheckAndCreateDirectory does with DirectoryExists. DirectoryExists,
 * DeleteDirectory, DeleteFile and the folder listings let exceptions through. IsLinux decides
 * whether LinuxForwardSlashes rewrites backslashes, and IsLinuxOrWine joins it with the winlogon
 * process check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Globalization;



namespace ZalleDor
{
    public static class ApplicationPath
    {
        #region "Application Paths and File References" 

        /// <summary>
        /// Base directory of the current AppDomain, where the running assembly was loaded from
        /// rather than the current working directory.
        /// </summary>
        public static string AppPath
        {
            get
            { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        /// <summary>
        /// Any exception from building the FileInfo, such as a null, empty or malformed path,
        /// becomes false, so a bad path and a missing file look the same to the caller.
        /// </summary>
        public static bool FileExists(string FileFullPath)
        {
            try
            {
                System.IO.FileInfo file = new FileInfo(FileFullPath);
                return file.Exists;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// File.Move fails when the destination already exists or the source is missing; the error
        /// is only shown to the user and the caller gets no signal.
        /// </summary>
        public static void RenameFile(string OldFileName, string NewFileName)
        {
            try
            {
                File.Move(OldFileName, NewFileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to rename file.\r\n\r\n" + ex.Message,
                    "Unable to Rename File", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// No try block here, so a null or empty path throws to the caller; CheckAndCreateDirectory
        /// relies on its own catch for that.
        /// </summary>
        public static bool DirectoryExists(string path)
        {
            System.IO.DirectoryInfo directory = new DirectoryInfo(path);
            return directory.Exists;
        }

        /// <summary>
        /// DirectoryInfo.Create also builds missing parent folders and does nothing when the folder
        /// already exists.
        /// </summary>
        public static void CreateDirectory(string path)
        {
            try
            {
                System.IO.DirectoryInfo directory = new DirectoryInfo(path);
                directory.Create();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to create directory!\r\n\r\n" + ex.Message + "\r\n\r\n" + path,
                    "Unable to Create Directory!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        public static void DeleteDirectory(string path)
        {
            System.IO.DirectoryInfo directory = new DirectoryInfo(path);
            // Non-recursive delete: it throws when the folder still holds files or subfolders.
            directory.Delete();
        }

        public static void DeleteFile(string path)
        {
            System.IO.FileInfo file = new FileInfo(path);
            // FileInfo.Delete does not throw when the file is already gone.
            file.Delete();
        }

        public static void CopyFile(string pathSource, string pathDestination)
        {
            try
            {
                // The true argument overwrites an existing destination file.
                File.Copy(pathSource, pathDestination, true);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to copy file.\r\n\r\n" + ex.Message + "\r\n\r\nSource: " + pathSource + "\r\n\r\nDestination: " + pathDestination);
            }
        }

        public static void CheckAndCreateDirectory(string d)
        {
            try
            {
                // CreateDirectory reports its own failures, so this catch mostly handles
                // exceptions thrown by DirectoryExists.
                if (!DirectoryExists(d))
                {
                    CreateDirectory(d);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to create directory (CheckAndCreateDirectory method).\r\n\r\n" + d + "\r\n\r\n" + ex.Message,
                        "Unable to Create Directory!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        //call this function to determine whether your code is being run by Linux/ MONO or by Windows .NET

        public static bool IsLinux
        {
            get
            {
                // The platform enum is read as its integer code; codes 4, 128 and 6 return true
                // and every other code returns false.
                int osType = (int)System.Environment.OSVersion.Platform;
                switch (osType)
                {
                    case 4:
                    case 128:
                        return true;
                    case 6:
                        return true;
                    default:
                        return false;
                }
            }
        }

        //use this function to properly format the file paths for Linux or Windows

        public static string LinuxForwardSlashes(string s, bool ReplaceRegardless = false)
        {
            // IsLinux is evaluated on each call; for example "Data\Logs" becomes "Data/Logs" on
            // those platforms or when ReplaceRegardless is true.
            if (IsLinux || ReplaceRegardless)
            {
                s = s.Replace(@"\", @"/");
            }

            return s;
        }

        public static string GetLastWriteTime(string path)
        {
            if (FileExists(path))
            {
                // The timestamp is local time formatted with the current culture; a missing file
                // gives an empty string instead.
                return File.GetLastWriteTime(path).ToString();
            }
            else
            { return ""; }
        }

        public static double getWindowsVersion()
        {
            try
            {
                double OSversion = -1;
                // Major and minor are joined as text and parsed with the invariant culture; 6.1
                // gives 6.1, but 6.10 would read the same as 6.1.
                double.TryParse(Environment.OSVersion.Version.Major.ToString(CultureInfo.InvariantCulture) + "." + Environment.OSVersion.Version.Minor.ToString(CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out OSversion);
                return OSversion;
            }
            catch (Exception ex)
            {
                // Only an exception reaches this branch and returns -1; a failed parse leaves
                // TryParse's out value of 0.
                MessageBox.Show("Unable to determine Windows Version\r\n\r\n" + ex.Message);
                return -1;
            }
        }

        /// <summary>
        /// Filter uses the "Description|*.ext" pairs of OpenFileDialog and FilterIndex is
        /// one-based; cancelling or any exception returns CancelValue.
        /// </summary>
        public static string OpenFileDialogue(string InitialDirectory, string Filter, string CancelValue = "", int FilterIndex = 1, bool RestoreDirectory = true)
        {
            try
            {
                using (OpenFileDialog fileDialog = new OpenFileDialog())
                {
                fileDialog.InitialDirectory = InitialDirectory;

                fileDialog.Filter = Filter;

                fileDialog.FilterIndex = FilterIndex;
                fileDialog.RestoreDirectory = RestoreDirectory;

                if (fileDialog.ShowDialog() == DialogResult.OK)
                { return fileDialog.FileName; }
                else
                { return CancelValue; }
                }
            }
            catch
            {
                return CancelValue;
            }
        }

        /// <summary>
        /// checks whether the windows process "winlogon" is missing on your pc. this indicates the program is running inside "WINE"
        /// </summary>
        public static bool IsWine
        {
            get
            {
                // True whenever no process named winlogon is visible to this process, whatever the
                // reason it is absent.
                return Process.GetProcessesByName("winlogon").Length == 0;
            }
        }

        public static bool IsLinuxOrWine
        {
            get
            {
                // Short-circuits, so the process list is only queried when IsLinux is false.
                return IsLinux || IsWine;
            }
        }

        public static List<string> GetFileNamesInFolder(string path)
        {
            List<string> name;      
            // Full paths of files directly in the folder, without subfolders; a missing folder
            // throws.
            name = Directory.GetFiles(path).ToList<string>();
            return name;
        }

        public static List<string> GetSubfolders(string parentPath, bool returnNestedSubDirectories = false)
        {
            string[] subdirectories = Directory.GetDirectories(parentPath);

            if (returnNestedSubDirectories)
            {
                // The top-level listing is replaced by a recursive one, so nested results also
                // include the direct children.
                subdirectories = Directory.GetDirectories(parentPath, "*", SearchOption.AllDirectories);
            }

            return subdirectories.ToList<string>();
        }

        /// <summary>
        /// copy the contents of the source LinkedList into the Destination Linked List
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destination">set this to the FIRST Linked List</param>
        /// <param name="source">set this to the SECOND Linked List</param>
        public static void MergeLinkedLists<T>(LinkedList<T> destination, LinkedList<T> source) 
        {
            // A null or empty source leaves the destination untouched; otherwise items are
            // appended in source order and the source is not changed.
            if (source == null) {return;}
            if (source.Count == 0) { return; }

            foreach (T file in source)
            {
                destination.AddLast(file);
            }
        }

        #endregion
    }
}
