/*
 * "New version available" dialog, shown by MainWorker.CheckForNewVersion when the program list
 * names a newer version. Download and Install runs SetupDownloader, which fetches the installer
 * to the temp folder, starts it and ends this program; the bar and the status line follow its
 * events. Remind Me Later just closes. Skip This Version stores the version in
 * Variables.DontRemindForUpdateVersion, which CheckForNewVersion compares before showing this
 * dialog again. When the running version is below the list's minimum allowed version, the text
 * says so and the skip button is hidden.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace ZalleDor
{
    public class frmSetupDownloader : Form
    {
        private Label lblMessage;

        private ProgressBar progressBar1;

        private Label lblStatus;

        private Button btnDownload;

        private Button btnLater;

        private Button btnSkip;

        private readonly string newVersion;

        private readonly string downloadLink;

        private SetupDownloader setupDownloader;

        /// <summary>
        /// True from Download until the download has completed (or failed), while the form refuses
        /// to close so the progress stays visible.
        /// </summary>
        private bool downloading;

        public frmSetupDownloader(string newVersion, string newName, string minAllow, string downloadLink)
        {
            InitializeComponent();
            this.newVersion = newVersion;
            this.downloadLink = downloadLink;
            string message = newName + " version " + newVersion + " is available.\r\n"
                + "You are running version " + Constants.ProgramVersion + ".\r\n\r\n"
                + "Would you like to download and install it now?  The program closes while the update is installed.";
            // VersionCompare gives -1 only when both parse and the running version is older.
            if (!string.IsNullOrEmpty(minAllow) && StringFunctions.VersionCompare(Constants.ProgramVersion, minAllow) == -1)
            {
                message += "\r\n\r\nYour version is older than the oldest supported version (" + minAllow + "), so please update.";
                btnSkip.Visible = false;
            }
            lblMessage.Text = message;
            if (string.IsNullOrEmpty(downloadLink))
            {
                btnDownload.Enabled = false;
            }
            // Focus starts on Later, so an Enter meant for the log does not start an install.
            ActiveControl = btnLater;
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            btnDownload.Enabled = false;
            btnSkip.Enabled = false;
            btnLater.Enabled = false;
            progressBar1.Value = 0;
            progressBar1.Visible = true;
            downloading = true;
            setupDownloader = new SetupDownloader();
            // StatusChanged is raised without a null check, so it must be subscribed first.
            setupDownloader.StatusChanged += SetupDownloader_StatusChanged;
            setupDownloader.DownloadProgressChanged += SetupDownloader_DownloadProgressChanged;
            setupDownloader.DownloadFileCompleted += SetupDownloader_DownloadFileCompleted;
            bool started;
            try
            {
                started = setupDownloader.DownloadAndRunSetup(downloadLink);
            }
            catch (Exception ex)
            {
                // A malformed link throws from the Uri constructor before any status is raised.
                SetupDownloader_StatusChanged(ex.Message);
                started = false;
            }
            if (!started)
            {
                DownloadEnded();
            }
        }

        private void SetupDownloader_StatusChanged(string newStatus)
        {
            RunOnFormThread(delegate
            {
                lblStatus.Text = newStatus;
            });
        }

        private void SetupDownloader_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            RunOnFormThread(delegate
            {
                progressBar1.Value = Math.Max(0, Math.Min(100, e.ProgressPercentage));
            });
        }

        private void SetupDownloader_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // This runs before SetupDownloader's own handler, which on success starts the
            // installer and exits; on failure or an unchanged version the dialog can be closed.
            RunOnFormThread(delegate
            {
                if (e.Error == null && !e.Cancelled)
                {
                    progressBar1.Value = 100;
                }
                DownloadEnded();
            });
        }

        private void DownloadEnded()
        {
            downloading = false;
            btnDownload.Enabled = true;
            btnSkip.Enabled = true;
            btnLater.Enabled = true;
            btnLater.Text = "&Close";
        }

        private void RunOnFormThread(MethodInvoker action)
        {
            if (IsDisposed)
            {
                return;
            }
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(action);
                }
                else
                {
                    action();
                }
            }
            catch
            {
            }
        }

        private void btnLater_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnSkip_Click(object sender, EventArgs e)
        {
            Variables.DontRemindForUpdateVersion = newVersion;
            Close();
        }

        private void frmSetupDownloader_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (downloading && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
            }
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.progressBar1 = new ProgressBar();
            this.lblStatus = new Label();
            this.btnDownload = new Button();
            this.btnLater = new Button();
            this.btnSkip = new Button();
            base.SuspendLayout();
            this.lblMessage.Location = new Point(20, 15);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(500, 130);
            this.lblMessage.TabIndex = 0;
            this.progressBar1.Location = new Point(20, 150);
            this.progressBar1.Maximum = 100;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(500, 22);
            this.progressBar1.TabIndex = 1;
            this.progressBar1.Visible = false;
            this.lblStatus.AutoEllipsis = true;
            this.lblStatus.Location = new Point(20, 178);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(500, 22);
            this.lblStatus.TabIndex = 2;
            this.btnDownload.Location = new Point(20, 212);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new Size(190, 34);
            this.btnDownload.TabIndex = 3;
            this.btnDownload.Text = "&Download and Install";
            this.btnDownload.UseVisualStyleBackColor = true;
            this.btnDownload.Click += new EventHandler(this.btnDownload_Click);
            this.btnLater.Location = new Point(220, 212);
            this.btnLater.Name = "btnLater";
            this.btnLater.Size = new Size(150, 34);
            this.btnLater.TabIndex = 4;
            this.btnLater.Text = "Remind Me &Later";
            this.btnLater.UseVisualStyleBackColor = true;
            this.btnLater.Click += new EventHandler(this.btnLater_Click);
            this.btnSkip.Location = new Point(380, 212);
            this.btnSkip.Name = "btnSkip";
            this.btnSkip.Size = new Size(140, 34);
            this.btnSkip.TabIndex = 5;
            this.btnSkip.Text = "&Skip This Version";
            this.btnSkip.UseVisualStyleBackColor = true;
            this.btnSkip.Click += new EventHandler(this.btnSkip_Click);
            base.CancelButton = this.btnLater;
            base.AutoScaleMode = AutoScaleMode.None;
            base.ClientSize = new Size(540, 262);
            base.Controls.Add(this.btnSkip);
            base.Controls.Add(this.btnLater);
            base.Controls.Add(this.btnDownload);
            base.Controls.Add(this.lblStatus);
            base.Controls.Add(this.progressBar1);
            base.Controls.Add(this.lblMessage);
            this.Font = new Font("Arial", 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmSetupDownloader";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "New Version Available";
            base.FormClosing += new FormClosingEventHandler(this.frmSetupDownloader_FormClosing);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
