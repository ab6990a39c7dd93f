using System;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// Chooses where per-user data lives; every path it returns comes back as a string, with
    /// "ERROR" marking failure.
    /// </summary>
    class UserProfileDefaults
    {


        /// <summary>
        /// Finds or creates the data directory for your program. It first looks for folders created by
        /// previous versions, then uses the "My Documents" folder, and falls back to the root of the
        /// drive holding the executable when no documents folder is available
        /// </summary>
        /// <param name="qWorkingFolder"></param>
        /// <returns></returns>
        public static string CreateUserProfileDataDirectories(string qWorkingFolder)
        {
            string userProfilePath = "";
            string newPath = "ERROR";

            // On Linux the legacy Windows locations are not checked at all.
            if (ApplicationPath.IsLinux)
            {
                //try in Linux format
                return CreateLinuxDirectory(qWorkingFolder);
            }

            //determine if the directories were already created in an easier windows to find location

            string s = CheckLegacyMethods(qWorkingFolder);
            // Folders from earlier layouts win over the documents folder, so existing user data
            // stays where it was.
            if (s != "NOT FOUND")
            {
                return s;
            }

            //PRIMITIVE PATH TO FIND "MY DOCUMENTS"
            userProfilePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // An empty result means no documents folder is defined for this account.
            if (userProfilePath.Length == 0)
            {
                return CreateDirectoryIfNoFilePath(qWorkingFolder);
            }

            //CREATE AND RETURN FINAL LOCATION
            string topFolder = userProfilePath;
            newPath = CreateDirectoryLoop(topFolder, qWorkingFolder);
            if (newPath != "ERROR")
            {
                return newPath;
            }

            MessageBox.Show("Warning, unable to find or create the directory:\r\n\r\n" +
                       "User Data Path:  " + topFolder + "\r\n\r\n" +
                       "Working Folder:  " + qWorkingFolder, "Unable to Find or Create Directory", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            return "ERROR";
        }

        private static string CreateDirectoryLoop(string topFolder, string restOfPath)
        {

            string path = "";
            try
            {
                path = topFolder;
                bool folderExits = false;

                // Checks the full path first so an existing folder is returned without creating
                // anything.
                folderExits = ApplicationPath.DirectoryExists(ApplicationPath.LinuxForwardSlashes(path + @"\" + restOfPath));

                if (folderExits)
                {
                    return ApplicationPath.LinuxForwardSlashes(path + @"\" + restOfPath);
                }

                //if subfolder not found - create it through each step if needed

                //FIRST CHECK TOP FOLDER
                ApplicationPath.CheckAndCreateDirectory(path);
                folderExits = ApplicationPath.DirectoryExists(path);
                if (folderExits)
                {
                    //AFFIRMATIVE TO TOP FOLDER
                    char[] cWay = { '\\', '/' }; //to split into an array on either type of direction character
                    // Either separator splits the rest of the path, so "Radio\Logs" and
                    // "Radio/Logs" both give two levels.
                    string[] t = restOfPath.Split(cWay);
                    foreach (string subPath in t)
                    {
                        // After the first level that cannot be made, later levels are skipped and
                        // the failure falls through to the message below.
                        if (folderExits)
                        {
                            // Empty parts from doubled or trailing separators add an empty
                            // segment, which resolves to the same folder.
                            path = path + "\\" + subPath;
                            ApplicationPath.CheckAndCreateDirectory(ApplicationPath.LinuxForwardSlashes(path));
                            folderExits = ApplicationPath.DirectoryExists(ApplicationPath.LinuxForwardSlashes(path));
                        }
                    }
                    if (folderExits)
                    {
                        return ApplicationPath.LinuxForwardSlashes(path);
                    }

                }

                MessageBox.Show("Unable to successfully access data folder:\r\n" + path +
                            "\r\n\r\nPlease give this software the proper permissions in your protection program and then try again.", "Unable to Access Data Folder", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Application.Exit only queues a shutdown, so "ERROR" is still returned and
                // callers keep running until the message loop ends.
                Application.Exit();

                return "ERROR";
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to access data folder:\r\n" + path + "\r\n\r\n" + ex.Message + "\r\n\r\n" +
                    "Please give this software the proper permissions in your protection program and then try again.", "Unable to Access Data Folder", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Application.Exit();
                return "ERROR";
            }
        }

        /// <summary>
        /// Older version of software created custom directories on the system drive root path. Use function to create or find those paths.
        /// </summary>
        /// <param name="qWorkingFolder"></param>
        /// <returns></returns>
        public static string CreateUserDirectoriesOnRoot(string qWorkingFolder)
        {
            string RootPath = Environment.ExpandEnvironmentVariables(@"%SystemDrive%"); //"C:\"
            if (RootPath.Length > 0)
            {
                // A trailing backslash is dropped so joining with a backslash does not double it.
                if (RootPath.Substring(RootPath.Length - 1, 1) == @"\") { RootPath = RootPath.Substring(0, RootPath.Length - 1); }
            }


            string newPath = "ERROR";
            if (RootPath.Length > 0)
            {
                newPath = CreateDirectoryLoop(RootPath, qWorkingFolder);
                return newPath;
            }

            return newPath;
        }

        /// <summary>
        /// orherwise, create subfolders in %PROGRAMDATA% location
        /// </summary>
        /// <param name="qWorkingFolder"></param>
        /// <returns></returns>
        public static string CreateDirectoriesOnProgramDataFolder(string qWorkingFolder)
        {
            try
            {
                //"Windows XP", "C:\Documents and Settings\All Users\Application Data"

                string ProgramDataPath = Environment.ExpandEnvironmentVariables(@"%ALLUSERSPROFILE%");
                // Major version 5 or lower is treated as XP-era, where the all-users profile needs
                // an application data subfolder.
                if (Environment.OSVersion.Version.Major <= 5)
                {
                    //windows XP and below
                    ProgramDataPath = Environment.ExpandEnvironmentVariables(@"%ALLUSERSPROFILE%");
                    // Sixteen is the length of "APPLICATION DATA", compared case-insensitively
                    // against the path end.
                    if (ProgramDataPath.Length > 16)
                    {
                        if (ProgramDataPath.Substring(ProgramDataPath.Length - 16).ToUpper() != "APPLICATION DATA")
                        {
                            ProgramDataPath = ProgramDataPath + "\\Application Data";
                        }
                    }
                }

                // From major version 6 the all-users value is replaced by the separate program
                // data variable.
                if (Environment.OSVersion.Version.Major >= 6)
                {
                    //now using: "Windows Vista and above", "%PROGRAMDATA%"
                    ProgramDataPath = Environment.ExpandEnvironmentVariables(@"%PROGRAMDATA%");
                }

                return CreateDirectoryLoop(ProgramDataPath, qWorkingFolder);
            }
            catch (Exception)
            {
                return "ERROR";
            }


        }

        /// <summary>
        /// Linux equivalend of the function above
        /// </summary>
        /// <param name="qWorkingFolder"></param>
        /// <returns></returns>
        private static string CreateLinuxDirectory(string qWorkingFolder)
        {
            //see whether linux will play ball
            string RootPath = Environment.GetEnvironmentVariable("HOME").Replace(@"\", @"/");
            qWorkingFolder = qWorkingFolder.Replace(@"\", @"/");
            // Data goes under a "My Documents" folder inside the home folder, made if needed.
            return CreateDirectoryLoop(RootPath + "/My Documents", qWorkingFolder);
        }

        /// <summary>
        /// Fail safe that will default to file executable files path when all else fails
        /// so you don't end up with nowhere to save the profile from the settings file
        /// </summary>
        /// <param name="qWorkingFolder"></param>
        /// <returns></returns>
        private static string CreateDirectoryIfNoFilePath(string qWorkingFolder)
        {
            //last ditch effort
            string RootPath = System.IO.Path.GetPathRoot(AppDomain.CurrentDomain.BaseDirectory);
            if (RootPath.Length > 0)
            {
                if (RootPath.Substring(RootPath.Length - 1, 1) == @"\") { RootPath = RootPath.Substring(0, RootPath.Length - 1); }
            }

            return CreateDirectoryLoop(RootPath + @"\Documents", qWorkingFolder);
        }

        /// <summary>
        /// Method parses folders to find ones previous versions of the software may have already created
        /// </summary>
        /// <param name="qWorkingFolder"></param>
        /// <returns></returns>
        private static string CheckLegacyMethods(string qWorkingFolder)
        {
            string newPath = "NOT FOUND";
            string userProfilePath = Environment.ExpandEnvironmentVariables(@"%USERPROFILE%");

            if (userProfilePath.Length == 0)
            {
                // Without a profile variable only the root-of-drive legacy folder is tried.
                userProfilePath = System.IO.Path.GetPathRoot(AppDomain.CurrentDomain.BaseDirectory);
                if (userProfilePath.Length > 0)
                {
                    if (userProfilePath.Substring(userProfilePath.Length - 1, 1) == @"\") { userProfilePath = userProfilePath.Substring(0, userProfilePath.Length - 1); }
                }
                newPath = userProfilePath + @"\My Documents\" + qWorkingFolder;
                if (ApplicationPath.DirectoryExists(newPath)) { return newPath; }
            }
            else
            {
                // Order matters: the first existing folder wins, from documents, then older
                // documents, the profile root and the roaming folder.
                newPath = userProfilePath + @"\Documents" + @"\" + qWorkingFolder;
                if (ApplicationPath.DirectoryExists(newPath)) { return newPath; }

                newPath = userProfilePath + @"\My Documents" + @"\" + qWorkingFolder;
                if (ApplicationPath.DirectoryExists(newPath)) { return newPath; }

                newPath = userProfilePath + @"\" + qWorkingFolder;
                if (ApplicationPath.DirectoryExists(newPath)) { return newPath; }

                //secondary default path
                userProfilePath = Environment.ExpandEnvironmentVariables(@"%APPDATA%");
                newPath = userProfilePath + @"\" + qWorkingFolder;
                if (ApplicationPath.DirectoryExists(newPath)) { return newPath; }
            }

            // A sentinel string, not null; callers compare against this exact text.
            return "NOT FOUND";
        }

    }
}
