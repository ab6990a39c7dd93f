using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// The network window (status and chat) and the handlers of the NetworkBandAndChat events,
    /// among them TCP network logging: a client sends its contacts to the server, the server stores them and relays them to all.
    /// </summary>
    public partial class Form1
    {
        private frmNetworkDisplay networkDisplay;

        private void SetupNetwork()
        {
            mnuSettings.DropDownItems.Add(new ToolStripMenuItem("&Network", null, mnuNetwork_Click) { ShortcutKeys = Keys.Control | Keys.N });
            NBaC.NewNetworkTransaction += delegate (string from, string transaction, string data)
            {
                // Under Mono, Form1.InvokeRequired was seen false on the network thread (its controls' was true), so a control marshals the call.
                listView1.Invoke((MethodInvoker)delegate { NetworkTransaction(transaction, data); });
            };
            NBaC.NewMessage += NBaC_NewMessage;
            NBaC.NewDXSpot += ProcessClusterLine;
            NBaC.NewBandOverlap += delegate (string station)
            {
                lblDialogue.BeginInvoke((MethodInvoker)delegate { lblDialogue.Text = "Band overlap: " + station + " is also on " + Variables.currentBand + "m."; });
            };
        }

        /// <summary>
        /// Opens the one network window; it only hides when closed, and shows itself again on a chat message.
        /// </summary>
        private void mnuNetwork_Click(object sender, EventArgs e)
        {
            if (networkDisplay == null)
            {
                networkDisplay = new frmNetworkDisplay(NBaC);
            }
            networkDisplay.Show();
            networkDisplay.BringToFront();
        }

        /// <summary>
        /// A chat message to this station, or to all, shows in a message box on the main form.
        /// </summary>
        private void NBaC_NewMessage(string message, string messageto, string messagefrom)
        {
            string to = messageto.ToUpper();
            if (messagefrom.ToUpper() != NetworkBandAndChat.thisClientName.ToUpper() &&
                (to.Length == 0 || to == NetworkBandAndChat.thisClientName.ToUpper() || to == Dns.GetHostName().ToUpper()))
            {
                lblDialogue.BeginInvoke((MethodInvoker)delegate { MessageBox.Show(this, message, "Message from " + messagefrom); });
            }
        }

        /// <summary>
        /// In TCP network logging the contact goes to the server, which stores it and sends it back to every station.
        /// </summary>
        private void SendContactToServer(DateTime utc, List<string> countiesSent)
        {
            foreach (string countyS in countiesSent)
            {
                VariablesQSORecord q = NewQSORecord(utc, countyS);
                ADIF.FinalCheckBeforeAdding(ref q);
                NBaC.UpdateNetworkforTransaction(NetworkBandAndChat.thisClientName, "ADD", NetworkLogging.CreateStringRecord(q));
            }
            ClearLocalAllEntryTextBoxes();
            lblDialogue.Text = "";
            txtEntryCall.Focus();
        }

        /// <summary>
        /// A TCP network logging record. A client's log is sent whole (CLEAR, one GET a contact, LIST); an ADD is stored by the
        /// server and kept in the list by the clients; the answer to a client's CHECK that differs from its list asks for the log again.
        /// </summary>
        private void NetworkTransaction(string transaction, string data)
        {
            switch (transaction)
            {
                case "CLEAR":
                    QSOList.QSOlist.Clear();
                    break;
                case "GET":
                    QSOList.QSOlist.Add(NetworkLogging.CreateQSORecord(data));
                    break;
                case "LIST":
                    ListCallsAPI(-1);
                    break;
                case "ADD":
                    VariablesQSORecord q = NetworkLogging.CreateQSORecord(data);
                    if (NetworkLogging.TCPNetworkClient)
                    {
                        QSOList.QSOlist.Add(q);
                    }
                    else
                    {
                        NetworkLogging.CheckFileAndSaveRecord(q);
                    }
                    ListCallsAPI(-1);
                    MainWorker.PostEnterProcessingTCP(this, txtEntryCall, txtEntryFrequency);
                    break;
                case "CHECK":
                    if (StringFunctions.ParseFieldInXMLRecord(data, "COUNT") != MainWorker.CCounter.ToString() ||
                        StringFunctions.ParseFieldInXMLRecord(data, "LAST") != MainWorker.LastLoadedPrimaryKeyNumberIncrement.ToString())
                    {
                        NBaC.SendFromClientToServer("<BOR><NTWK><OPEN>");
                    }
                    break;
            }
            if (NetworkLogging.TCPNetworkClient)
            {
                MainWorker.CCounter = QSOList.QSOlist.Count;
                MainWorker.LastLoadedPrimaryKeyNumberIncrement = QSOList.QSOlist.Count > 0 ? QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldPrimaryKey : 0;
            }
        }
    }
}
