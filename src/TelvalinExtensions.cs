/*
 * Manages an optional add-on that supplies CefSharp for embedded web content, including the world
 * map. IsEnabled reads the install path and version from the 32-bit HKLM registry view. If the
 * add-on is missing or too old, it offers a download that runs the installer when it finishes.
 * Otherwise it binds the process to that folder once: an assembly resolver, a PATH entry and a
 * single CefSharp initialization whose custom scheme serves files from the folder. The shared
 * worldMap field and IsWorldMapActive tell the plotting helpers whether markers can be added.
 */
using CefSharp;
using CefSharp.Internals;
using CefSharp.SchemeHandler;
using CefSharp.WinForms;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// All state is static and shared by the whole process.
    /// </summary>
    public static class TelvalinExtensions
    {
        /// <summary>
        /// Kept so the same delegate can be unsubscribed before a new one is attached.
        /// </summary>
        public static ResolveEventHandler resolveEventHandler = null;
        /// <summary>
        /// A single client whose IsBusy flag keeps a second download from starting while one is
        /// running.
        /// </summary>
        public static WebClient webclient = new WebClient();
        public static DownloadForm downloadForm = new DownloadForm();
        /// <summary>
        /// The installer is saved under a fixed name in the temp folder, so each download replaces
        /// the previous file.
        /// </summary>
        public static string downloadPath = Path.Combine(Path.GetTempPath(), "TelvalinExtensionsSetup.exe");
        /// <summary>
        /// Kept so the Exited handler can read the installer's exit code.
        /// </summary>
        public static Process installProcess = null;
        /// <summary>
        /// The folder the process is bound to; null until the first successful IsEnabled, and it is
        /// also the root folder of the CefSharp custom scheme.
        /// </summary>
        private static string initializedPath = null;

        /// <summary>
        /// Runs once before first use of the class, so the download handlers are attached exactly
        /// once.
        /// </summary>
        static TelvalinExtensions()
        {
            webclient.DownloadProgressChanged += Webclient_DownloadProgressChanged;
            webclient.DownloadFileCompleted += Webclient_DownloadFileCompleted;
        }

        private static void Webclient_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            downloadForm.Hide();
            try
            {
                // Throwing here reuses the catch below, so an error or cancellation shows the same
                // message as a failed installer launch.
                if (e.Error != null || e.Cancelled)
                {
                    throw new Exception("Download did not complete.", e.Error);
                }
                installProcess = Process.Start(downloadPath);
                // Without EnableRaisingEvents, Process does not raise Exited, and the success
                // message would never appear.
                installProcess.EnableRaisingEvents = true;
                installProcess.Exited += Process_Exited;
            }
            catch (Exception)
            {
                MessageBox.Show("An error occurred downloading Telvalin Extensions.  Please ensure an internet connection is available or try again later.", "Telvalin Extensions", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private static void Process_Exited(object sender, EventArgs e)
        {
            // Only exit code 0 is reported; any other code ends silently.
            if (installProcess.ExitCode == 0)
            {
                MessageBox.Show("Telvalin Extensions has been successfully installed and the dependent features are now enabled.", "Telvalin Extensions");
            }
        }

        private static void Webclient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Show is called on every progress event; once the form is visible this changes
            // nothing, and the bar receives the 0–100 percentage.
            downloadForm.Show();
            downloadForm.progressBar.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Binds the process to one install folder: it resolves missing assemblies from there, adds
        /// the folder to PATH, and initializes CefSharp.
        /// </summary>
        private static void InitializeExtensions(string path)
        {
            if (initializedPath == path)
            {                                                 //It's already bound to this path
                return;
            }

            if (initializedPath != null)
            {                                                 //Cannot change the path after this
                throw new Exception("The install path to Telvalin Extensions appears to have changed.  Please restart this program to use the new location.");
            }

            // The path is recorded before the setup steps, so a later call with the same path
            // returns at the first check even if a step below threw.
            initializedPath = path;

            AppDomain currentDomain = AppDomain.CurrentDomain;

            //This will load DLL in dependent folder
            //  Remove it first to make sure it's not already there, then add it.
            currentDomain.AssemblyResolve -= resolveEventHandler;
            resolveEventHandler = (object sender, ResolveEventArgs args) =>
            {
                // Only the simple name is kept; for example, "CefSharp.Core, Version=…,
                // Culture=neutral" looks for "CefSharp.Core.dll" in the folder.
                string assemblyPath = Path.Combine(path, new AssemblyName(args.Name).Name + ".dll");
                if (!File.Exists(assemblyPath))
                {
                    // Returning null lets the runtime continue with its normal failure or other
                    // resolvers when the file isn't in the folder.
                    return null;
                }

                System.Reflection.Assembly result = Assembly.LoadFrom(assemblyPath);
                return result;
            };

            currentDomain.AssemblyResolve += resolveEventHandler;

            //Make sure the immediate folder to this is in the PATH environment variable.
            //  This is necessary because CefSharp passes all spawningof its own executables
            //  that run as child processes to this.
            Environment.SetEnvironmentVariable("PATH", Environment.GetEnvironmentVariable("PATH") + ";" + path);

            //Make sure CefSharp is initialized for other processes that want to use it in this program.
            InitializeCefSharp();
        }

        /// <summary>
        /// Initializes CefSharp at most once per process. The custom scheme's root folder is
        /// initializedPath, so this should follow InitializeExtensions.
        /// </summary>
        public static void InitializeCefSharp()
        {
            #region CefSharp Init Settings

            if (!Cef.IsInitialized)
            {
                CefSettings settings = new CefSettings();

                CefCustomScheme customScheme = new CefCustomScheme()
                {
                    SchemeName = "localfolder",
                    DomainName = "telvalin-extensions",
                    SchemeHandlerFactory = new FolderSchemeHandlerFactory(
                            rootFolder: initializedPath,
                            hostName: "telvalin-extensions",
                            defaultPage: "index.html"),
                    IsFetchEnabled = true,
                };
                settings.RegisterScheme(customScheme);

                // The browser cache lives under the shared user folder instead of the install
                // folder.
                settings.CachePath = Path.Combine(MainWorker.userPathShared, "CefsharpCache");
                settings.CefCommandLineArgs.Add("disable-gpu", "1");

                Cef.Initialize(settings);
            }
            #endregion
        }

        /// <summary>
        /// Returns true only when the registry shows an install path and a version at least
        /// minimumVersion, and binding to that path succeeds. Otherwise it may start a download and
        /// returns false, so the caller has to ask again after installation.
        /// </summary>
        public static bool IsEnabled(string minimumVersion = "1.0.0", bool offerDownload = true)
        {
            Version requiredVersion = new Version(minimumVersion);

            //Force reading registry::32, because that's where Telvalin lives.
            //  (Because 32-bit software will want to read it, but 32-bit software can't read 64-bit registry keys.)
            //Read it at HKLM, because that's where the versions lie.
            RegistryKey register = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
            object path = null;
            // The "0.0" default makes a missing Version value lower than any required version; for
            // example, "0.0" < "1.0.0".
            object versionString = "0.0";
            RegistryKey key = register.OpenSubKey(@"SOFTWARE\Telvalin\Telvalin Extensions");
            if (key != null)
            {
                path = key.GetValue("InstallPath", path);
                versionString = key.GetValue("Version", versionString);
                key.Dispose();
            }
            register.Dispose();

            // Version compares field by field, so "1.2.0" meets a requirement of "1.0.0", while
            // "1.0" is lower than "1.0.0" because its build field is undefined.
            if (path == null || requiredVersion > new Version(versionString.ToString()))
            {
                // The check for a running download comes first, so a repeat request only shows a
                // notice.
                if (webclient.IsBusy)
                {
                    MessageBox.Show("Telvalin Extensions is currently being downloaded to enable this feature.", "Telvalin Extensions");
                }
                else if (offerDownload &&
                    MessageBox.Show("This feature requires the Telvalin Extensions " + minimumVersion + " add-on which provides the ability to display embedded web-content.  Would you like to install and enable this feature?  (about 70MB download)", "Telvalin Extensions",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)                    
                {
                    webclient.DownloadFileAsync(new Uri("https://www.contestlog.example/programs/TelvalinExtensionsSetup.exe"), downloadPath);
                }

                // Returns false even when a download has just started, since the installer hasn't
                // run yet.
                return false;
            }
            else
            {
                try
                {
                    // InitializeExtensions throws if a different path was bound earlier; the catch
                    // below turns that into a message box and a false result.
                    InitializeExtensions(path.ToString());

                    return true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("Unable to access Telvalin Extensions at: {0} \r\n\r\n{1}", path, ex.Message),
                                          "Unable to load Telvalin Extensions", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return false;
                }
            }
        }

        /// <summary>
        /// Appends a separator and a "World Map..." item, then another separator and a "HamDash..."
        /// item, to the given menu.
        /// </summary>
        public static void AppendMenuItems(ToolStripMenuItem menuitem)
        {
            // The menu item must already sit on a tool strip inside a form; that form becomes the
            // owner of each new world map.
            Form owner = menuitem.GetCurrentParent().FindForm();
            ToolStripMenuItem item;

            item = new ToolStripMenuItem();
            item.Text = "World Map...";
            item.Click += delegate (object sender, EventArgs args)
            {
                // Any open map is closed before a new one replaces it, so worldMap refers to one
                // map at a time.
                if (worldMap != null) worldMap.Close();
                worldMap = new WorldMap(owner, Variables.userLatitude, Variables.userLongitude * -1);
            };  
            menuitem.DropDownItems.Add(new ToolStripSeparator());
            menuitem.DropDownItems.Add(item);

            item = new ToolStripMenuItem();
            item.Text = "HamDash...";
            item.Click += delegate (object sender, EventArgs args)
            {
                try
                {
                    // Opens the address through the shell; any failure is ignored.
                    Process.Start("https://hamdash.example/");
                }
                catch
                {
                }
            };
            menuitem.DropDownItems.Add(new ToolStripSeparator());
            menuitem.DropDownItems.Add(item);
        }

        public static WorldMap worldMap;

        public static bool IsWorldMapActive
        {
            get
            {
                // A map counts as active only if it exists, hasn't been disposed and is visible,
                // so hiding it also stops all plotting.
                return worldMap != null && !worldMap.IsDisposed && worldMap.Visible;
            }
        }

        /// <summary>
        /// One shared instance shows download progress; the completion handler hides it.
        /// </summary>
        public class DownloadForm : Form
        {
            public ProgressBar progressBar = new ProgressBar { Dock = DockStyle.Bottom };
            public Label status = new Label();

            public DownloadForm()
            {
                this.Text = "Telvalin Extensions";
                status.Text = "Downloading Telvalin Extensions...";
                this.Controls.Add(status);
                this.Controls.Add(progressBar);
                status.SendToBack();
                this.Height = 100;
                this.Width = 300;
                TopMost = true;
                // With no control box and TopMost set, the user can't close the form, and it stays
                // in front while the download runs.
                ControlBox = false;
                CenterToScreen();
            }
        }

    }
}
