using System;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// Settings > Application Program Interface (the TCP API server, the client to another logging program) and
    /// Settings > WSJT-X (UDP), plus File > Transfer Log via API.
    /// </summary>
    public partial class Form1
    {
        private ToolStripMenuItem mnuAPIServerEnabled, mnuAPIEntityCheck, mnuWSJTEnabled;

        private void SetupApi()
        {
            mnuAPIServerEnabled = new ToolStripMenuItem("Enable TCP API Server", null, mnuAPIServerEnabled_Click) { Checked = Variables.N3FJPTCPEnabled };
            mnuAPIEntityCheck = new ToolStripMenuItem("Check Entity Confirmation in the API Connected Log", null, mnuAPIEntityCheck_Click) { Checked = N3FJPAPIClient.APIClientEntityLookupEnabled };
            ToolStripMenuItem api = new ToolStripMenuItem("Application Program Interface (API)");
            api.DropDownItems.Add(mnuAPIServerEnabled);
            api.DropDownItems.Add(new ToolStripMenuItem("Server Port...", null, mnuAPIServerPort_Click));
            api.DropDownItems.Add(new ToolStripSeparator());
            api.DropDownItems.Add(new ToolStripMenuItem("Client Host...", null, mnuAPIClientHost_Click));
            api.DropDownItems.Add(new ToolStripMenuItem("Client Port...", null, mnuAPIClientPort_Click));
            api.DropDownItems.Add(mnuAPIEntityCheck);
            mnuSettings.DropDownItems.Add(api);

            mnuWSJTEnabled = new ToolStripMenuItem("Enable WSJT-X Integration", null, mnuWSJTEnabled_Click) { Checked = WSJTWorker.WSJTEnabled };
            ToolStripMenuItem wsjt = new ToolStripMenuItem("WSJT-X");
            wsjt.DropDownItems.Add(mnuWSJTEnabled);
            wsjt.DropDownItems.Add(new ToolStripMenuItem("UDP Address...", null, mnuWSJTAddress_Click));
            wsjt.DropDownItems.Add(new ToolStripMenuItem("UDP Port...", null, mnuWSJTPort_Click));
            mnuSettings.DropDownItems.Add(wsjt);

            mnuFile.DropDownItems.Add(new ToolStripMenuItem("Transfer Log via API", null, delegate { N3FJPAPIClient.AddDirect(); }));
        }

        private void mnuAPIServerEnabled_Click(object sender, EventArgs e)
        {
            Variables.N3FJPTCPEnabled = !Variables.N3FJPTCPEnabled;
            mnuAPIServerEnabled.Checked = Variables.N3FJPTCPEnabled;
            MainWorker.SaveSettings();
            if (Variables.N3FJPTCPEnabled)
            {
                N3FJPTCP.Open();
            }
            else
            {
                N3FJPTCP.Close();
            }
        }

        private void mnuAPIServerPort_Click(object sender, EventArgs e)
        {
            string port = Variables.N3FJPTCPPort.ToString();
            if (InputBox.Display("Application Program Interface", "TCP API server port (default 1100):", ref port) != DialogResult.OK || !int.TryParse(port, out int p) || p <= 0)
            {
                return;
            }
            Variables.N3FJPTCPPort = p;
            MainWorker.SaveSettings();
            if (N3FJPTCP.serverTCP.IsRunning)
            {
                N3FJPTCP.Close();
                N3FJPTCP.Open();
            }
        }

        private void mnuAPIClientHost_Click(object sender, EventArgs e)
        {
            string host = N3FJPAPIClient.Host;
            if (InputBox.Display("Application Program Interface", "Host of the logging program this program connects to as a client (empty = this computer):", ref host) == DialogResult.OK)
            {
                N3FJPAPIClient.Host = host.Trim();
                MainWorker.SaveSettings();
            }
        }

        private void mnuAPIClientPort_Click(object sender, EventArgs e)
        {
            string port = N3FJPAPIClient.Port.ToString();
            if (InputBox.Display("Application Program Interface", "Port of that program's API server (default 1100):", ref port) == DialogResult.OK && int.TryParse(port, out int p) && p > 0)
            {
                N3FJPAPIClient.Port = p;
                MainWorker.SaveSettings();
            }
        }

        private void mnuAPIEntityCheck_Click(object sender, EventArgs e)
        {
            N3FJPAPIClient.APIClientEntityLookupEnabled = !N3FJPAPIClient.APIClientEntityLookupEnabled;
            mnuAPIEntityCheck.Checked = N3FJPAPIClient.APIClientEntityLookupEnabled;
            MainWorker.SaveSettings();
        }

        private void mnuWSJTEnabled_Click(object sender, EventArgs e)
        {
            WSJTWorker.WSJTEnabled = !WSJTWorker.WSJTEnabled;
            mnuWSJTEnabled.Checked = WSJTWorker.WSJTEnabled;
            MainWorker.SaveSettings();
            if (WSJTWorker.WSJTEnabled)
            {
                if (RigInterface.PollingRig)
                {
                    WSJTWorker.OptionToUpdateRigInterfaceSettings();
                }
                WSJTWorker.StartListening(WSJTWorker.WSJTport, WSJTWorker.WSJTip);
            }
            else
            {
                WSJTWorker.StopListening();
            }
        }

        private void mnuWSJTAddress_Click(object sender, EventArgs e)
        {
            string ip = WSJTWorker.WSJTip;
            if (InputBox.Display("WSJT-X", "WSJT-X UDP server address (a multicast group such as 239.255.0.1, or empty):", ref ip) == DialogResult.OK)
            {
                WSJTWorker.WSJTip = ip.Trim();
                RestartWSJT();
            }
        }

        private void mnuWSJTPort_Click(object sender, EventArgs e)
        {
            string port = WSJTWorker.WSJTport.ToString();
            if (InputBox.Display("WSJT-X", "WSJT-X UDP server port (default 2237):", ref port) == DialogResult.OK && int.TryParse(port, out int p) && p > 0)
            {
                WSJTWorker.WSJTport = p;
                RestartWSJT();
            }
        }

        private void RestartWSJT()
        {
            MainWorker.SaveSettings();
            if (WSJTWorker.WSJTEnabled)
            {
                WSJTWorker.StartListening(WSJTWorker.WSJTport, WSJTWorker.WSJTip);
            }
        }
    }
}
