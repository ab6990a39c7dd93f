using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Net;
using System.ComponentModel;
using System.Linq;

namespace ZalleDor
{
    class SetupDownloader
    {
        public delegate void StatusChangedHandler(string newStatus);
        public event DownloadProgressChangedEventHandler DownloadProgressChanged
        {
            add { this.client.DownloadProgressChanged += value; }
            remove { this.client.DownloadProgressChanged -= value; }
        }
        public event AsyncCompletedEventHandler DownloadFileCompleted
        {
            add { this.client.DownloadFileCompleted += value; }
            remove { this.client.DownloadFileCompleted -= value; }
        }
        public event StatusChangedHandler StatusChanged;

        private string downloadedFilePath;
        private WebClient client;

        public SetupDownloader()
        {
            client = new WebClient();
        }

        public bool DownloadAndRunSetup(string target, string saveDirectory = null)
        {
            return DownloadAndRunSetup(new Uri(target), saveDirectory);
        }

        public bool DownloadAndRunSetup(Uri target, string saveDirectory = null)
        {
            if (saveDirectory == null)
                saveDirectory = Path.GetTempPath();

            var fileName = target.Segments.Last();
            downloadedFilePath = Path.Combine(saveDirectory, fileName);

            try
            {
                StatusChanged("Downloading " + fileName);
                client.DownloadFileAsync(target, downloadedFilePath);
                client.DownloadFileCompleted += Client_DownloadFileCompleted;
            }
            catch (Exception e)
            {
                StatusChanged(e.Message);
                Console.WriteLine(e.Message);
                return false;
            }

            return true;
        }

        void Client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                StatusChanged(e.Error.Message);
                return;
            }

            try
            {
                var availableVersion = FileVersionInfo.GetVersionInfo(downloadedFilePath).ProductVersion.Trim();
                if (Application.ProductVersion == availableVersion)
                {
                    StatusChanged("Already at version " + Application.ProductVersion);
                }
                else
                {
                    StatusChanged("Installing Update");
                    Process process = Process.Start(downloadedFilePath, "/VERYSILENT");
                    Application.Exit();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Unable to Install.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

    }
}
