/*
 * Links several PCs over TCP through AuroraEngine's Server and Client so they can share each
 * station's band and mode, chat messages, clock syncs, DX spots and log transactions. StartService
 * starts the server only when this host is the named server, then connects this PC's own client to
 * it, so the server PC is also a client. Records travel as tagged text of the form <BOR>...<EOR>.
 * The server relays most records to its clients but answers log-open and check requests only to
 * the asker. Each client accumulates incoming text, splits it into records and raises one event
 * per record type. A 30-second timer sends this station's band and mode, drops stations silent for
 * over 31 seconds and reconnects a dropped client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Windows.Forms;
using System.Threading;
using System.Net;

using System.Net.Sockets;
using System.IO;
using System.Net.NetworkInformation;
using System.Timers;

using AuroraEngine;


namespace ZalleDor
{
    /// <summary>
    /// Instances share static settings (port, names, timer, help and chat text and the NetworkList
    /// station list), while each instance owns its own server, client and receive buffer.
    /// </summary>
    public class NetworkBandAndChat
    {
        /// <summary>
        /// Raised whenever the station list may have changed: after every band/mode record and
        /// after every stale-entry sweep, even when nothing was removed.
        /// </summary>
        public delegate void StatusUpdate();
        public  event StatusUpdate NewStatus;
        /// <summary>
        /// Raised for every chat record with the formatted text, the TO field and the FROM field,
        /// whether or not the message is addressed to this station.
        /// </summary>
        public delegate void MessageUpdate(string message, string messageto, string messagefrom);
        public  event MessageUpdate NewMessage;

        /// <summary>
        /// Raised with the reporting station's name when a band/mode record names the same band
        /// this station is on and comes from a different station name.
        /// </summary>
        public delegate void BandOverlapUpdate(string messagefrom);
        public event BandOverlapUpdate NewBandOverlap;
        /// <summary>
        /// Raised with the spot text carried inside a DXSP record.
        /// </summary>
        public delegate void DXSpotUpdate(string t);
        public event DXSpotUpdate NewDXSpot;

        /// <summary>
        /// Raised for every NTWK record with its FROM, TRANSACTION and XMLDATA fields; what each
        /// transaction means is left to the subscriber.
        /// </summary>
        public delegate void NetworkTransaction(string transactionFrom, string Transaction, string data);
        public event NetworkTransaction NewNetworkTransaction;

        /// <summary>
        /// TCP port used by both server and clients. LoadNetworkDisplaySettings replaces it and
        /// falls back to 1000 when the stored value is missing, unparsable or zero.
        /// </summary>
        public static int port = 1000;

        /// <summary>
        /// Help text for the network form, which later also collects received chat messages. The
        /// port number in it is whatever port held at type initialization, because port is declared
        /// and initialized above this field, before any saved port is loaded.
        /// </summary>
        public static string frmNetworkChatText =
            "This form is used to set up networking of multiple PCs to a common data file.  If you are running this program 'Stand Alone', there is nothing that you'll need to configure here.\r\n\r\n" +
            "If you are interested in networking this program for a multi op contest, DXPedition or you just want to access your log from multiple PCs simultaneously at your home or club station, please read on!  Better yet, click the Help button to your right below, which will take you to a web page that not only includes a more recent version of this text, but lots of graphics as well!\r\n\r\n" +
            "There's lots of explanation below, including how to network your PCs, enable the band status and messaging.  If you are setting up for Field Day it is a MUST READ, but in short, to network multiple PCs, simply put your log file in a location that is accessible to all the PCs you wish to network by clicking File > Save As.  Then, from the other PCs, click File > Open, navigate to the file and select it.  Any contacts you enter should appear on all PCs in a minute or less (depending on the refresh rate you set).  That's all there is to it!\r\n\r\n" +
            "For the rest of the story, some of the emphasis is on Field Day as that environment is the ultimate test of any network, but the information below applies to networking all of our software.\r\n\r\n" +

            "There are now two methods for networking our software - File Share and TCP.  File Share has been used very successfully since we first introduced the networking versions of our software in the late 1990s with the vast majority of users.  We added TCP in July, 2013 as a second networking option that should help the few groups who encountered file share problems resulting from slow network connections and / or intermittent network connectivity.\r\n\r\n" +
            
            "Following Field Day 2013, we received lots of great reports from the vast majority of groups who networked with File Share using our new C# rewrite (Field Day Contest Log 4.0), but we did receive a few reports from a very small percentage of folks (only 7 groups, but that is 7 too many), who had intermittent problems with the program occasionally or frequently reporting 'unable to execute the SQL command'.\r\n\r\n" +

            "It appears that these problems were related to intermittent network connectivity, power surges (one group specifically reported all was fine until they experienced a power surge) and / or RF interference.  Other possible causes include Windows firewall restricting access and anti virus software delaying the communication and resulting in timeouts, which becomes more likely when using wireless.\r\n\r\n" +

            "Access databases require solid, fast, uninterrupted networks to work properly.  If even one of your networked PCs has a slow / intermittent connection, all the PCs will suffer, waiting their turn and eventually timing out, as the database struggles to service the problem PC.  Several groups commented that as soon as they found and fixed the problem PC, everything came to life and worked great.\r\n\r\n" +

            "Networking in environments such as Field Day with the potential for power surges from generators, lots of stray RF, wireless connections near the end of the transmitter range, intermittent connectivity drops for any number of reasons, PCs of sometimes questionable performance with multiple flavors of virus protection / Internet security software, using temporary, untested network setups is challenging!  In addition to your operating skills, Field Day will fully test the performance of your network too!\r\n\r\n" +

            "So, while the existing File Share networking option works fine on stable, fast networks, we decided to add another networking option, TCP.  TCP provides a second alternative for folks who may be struggling with intermittent network connectivity, which inhibits the normal, fast performance of the file sharing method.\r\n\r\n" +

            "The TCP method overcomes the delayed file share response problem since only one PC is actually connected to the file with the TCP method, ideally on its local hard drive.  This eliminates file network communication and sharing delays.  That said, even TCP can't overcome a network environment that is so unstable that even TCP communications become unreliable.  While the TCP option may be more forgiving, a reasonably stable network is required for any networking option!\r\n\r\n" +
                
            "Following Field Day 2014, we received lots of great reports on both File Share and TCP!  We did not receive a single report of consistent problems from anyone entering data using File Share, so it appears everyone did a great job setting up fast, reliable networks in 2014!\r\n\r\n" +

            "TCP also faired very well in 2014, with only two problem reports.  One group networked 10 PCs via TCP and found their server would occasionally lock up.  They switched to a faster PC for the server and everything worked fine.  Another group networked at least 16 PCs.  They also found the server to lock, so they switched to File Share and everything worked fine from then on.  TCP requires more of the server, so make sure you select your fastest PC, with plenty of processing power and RAM to perform that function.\r\n\r\n" +

            "Following Field Day 2015, we received lots of great feedback and we did not receive a single problem report for either File Share or TCP networking methods!\r\n\r\n" +

            "Field Day Network Stability - Lessons Learned...\r\n\r\n" +
            "While many clubs are successfully using WiFi networks at their Field Day sites, the small percentage of networking problem reports we receive are almost all from those attempting to use WiFi. The problem with WiFi is all the RF our Amateur Radio transmitters generate at the Field Day site that interferes with the ability of the WiFi device's ability to correctly receive and decode transmissions from one network device to another.  That's why in most cases LAN cables are an effective remedy.\r\n\r\n" +

            "Your likelihood of success is better using LAN cables.  With all the work that goes into setting up for Field Day, you don't want to be dealing with network connectivity problems and frustrated club members, when you should be having fun logging Qs!  We've heard from clubs over the years who have learned this the hard way and are very happy they have switched to LAN cables.\r\n\r\n" +

            "Don't risk the fun and success of your Field Day on the uncertain reliability of WiFi in an RF charged environment.\r\n\r\n" +

            "In summary, File Share and TCP can be compared as follows:\r\n\r\nFile Share:\r\n\r\n" +
            "-  The tried and true method, proven to work fine, supporting multiple connections on stable, fast networks that have NO DROP in connectivity.\r\n\r\n" +
            "-  Requires all PCs to each navigate to and select the shared data file on the network by clicking File > Open, navigating to the shared file (with file and directory permissions set to update, not just read) and selecting it.  Setting up file sharing and permissions on your network is required for File Share.\r\n\r\n" +
            "-  Does NOT require enabling Status and Chat functions (though you will likely want to enjoy those features too.)\r\n\r\n" +
            "-  Updates to the clients appear based on the refresh rate you set in the Settings > Refresh Rate option.\r\n\r\n" +
            "-  Global updates to the file such as resequencing the counter, sorting or global removal of duplicates (all from the File menu options) should only be done when one PC is connected to the file.  There is no way for the software to tell if other clients are connected to the data file, so make sure all other clients are disconnected before performing these functions.\r\n\r\n" +

            "TCP:\r\n\r\n" +
            "-  First coded in July 2013, this option piggybacks on the functionality of the Status and Chat functions, to distribute adds, edits and deletes via TCP.\r\n\r\n" +
            "-  All PCs must enable the Status and Chat functions, which connect to the server on port " + port.ToString() + ".  If you have virus / Internet protection software, you must set your protection software to allow this program to communicate on port " + port.ToString() + ".\r\n\r\n" +
            "-  Does NOT require each client to navigate to the log file, so you don't have to worry about file share permissions.\r\n\r\n" +
            "-  The server should host the file locally on its hard drive, not over the network, to eliminate any possibility of network file access delays.  Choose your PC with the fastest processor and most RAM for the server.\r\n\r\n" +
            "-  While loading the file may take longer via TCP, All Adds, Edits and Deletes should appear within one second on all clients.\r\n\r\n" +
            "-  ONLY the SERVER will have the ability to perform many of the File menu options.  This can be an advantage or disadvantage, depending on which functions you want the clients to be able to perform.\r\n\r\n" +
            "-  If this Network Status Display Form version reads 1.2 or later, in addition to the server, the TCP clients can also be set to write backups.\r\n\r\n" +
            "-  Do not mix and match networking options.  Either use File Share or TCP for every PC or you will likely lose data.\r\n\r\n" +
            "-  With the TCP method, more will be asked of the server, so processor timed sending of CW may be less precise.\r\n\r\n" +

            "To set up TCP, make sure this station's name and server name are IDENTICAL for the server and that the server name is entered properly on the rest of the clients.  Then click the TCP networking method option and check the Enable Status / Chat functions.  For TCP, the server and ALL clients MUST be set to TCP.  You can't mix and match TCP and File Share.\r\n\r\n" +

            "For file share, to network multiple PCs, sharing and updating a common log file from multiple clients simultaneously, from the main form, simply click File > New > Start a Contest with a New Database and save the file to a location that is accessible to all the PCs on your network.\r\n\r\n" +

            "From the other PCs, click File > Open, navigate to the file you just created and select it.  Every PC should see a QSO entered from any client within one minute or less, depending on your refresh rate and provided there isn't a value being typed in the call field.\r\n\r\n" +

            "If one or more of your clients are unable to update the database, make sure you have enabled the proper sharing and permissions, etc.  For more information on how to enable sharing, please Google 'Setting up a Home Network'.\r\n\r\n" +

            "This form provides a display of the stations on each band and the ability to send a chat message.  The functions this form provides are not required for File Share networking and can remain disabled for File Share, but they are REQUIRED for TCP Networking.\r\n\r\nTo enable band status and chat:\r\n\r\n" +

            "- Enter any name that you would like this station to be called in This Station's Name field (for TCP Networking, the server name and station name MUST be identical).\r\n\r\n" +

            "- Enter the exact name of the PC that will be used as the message server in the Server Name field (not the station name the server is using to identify itself if different (the server can't use an alternate name in TCP mode)).  With the file share method, to set the message server to the same PC that is hosting the log file, click Set Message Server to Log File Host.  If the button is disabled, it is already set to the PC hosting the log file.  The PC hosting the log file and the PC acting as the message server can be different PCs with file share, but should be the same for TCP.\r\n\r\n" +

            "- Click the Enable Status / Chat Functions check box.\r\n\r\n" +

            "- If all is set correctly, you will connect to the server, or if this PC is acting as the server, you should see the clients connect within 1 minute.  If for any reason you don't, click in the Server Name field (that will disable the attempt), correct it accordingly and then click the enable checkbox again.\r\n\r\n" +

            "A couple other notes:\r\n\r\n" +
            "We've had good reports from folks running both wired connections and wireless.  That said, it appears the folks who attempt wireless have trouble more frequently, even when the client is in very close proximity to the server.  While RFI getting into wired LAN cables happens occasionally, We've had more problem reports from folks trying wireless.  In many cases they follow up by saying they fixed the problem by replacing the wireless with cable.\r\n\r\n" +

            "- Connections are on port " + port.ToString() +
            ", so if you have any trouble connecting, make sure your virus protection software is allowing the connection (on both server and client machines).\r\n\r\n" +

            "- If the server is turned off, the clients will recognize that within one minute and attempt to reconnect automatically.\r\n\r\n" +

            "- To send a message, type your message in the message field and then press enter.  All messages are seen on all PCs regardless of the Message To field; however, a message box will only appear on the main form of the receiving PC if the Message To field either identifies that station or is left blank.  When blank, a broadcast message is assumed and the message box will appear on the main form of all the PCs.\r\n\r\n" +

            "- The list box of PCs shows all the PCs that have connected to the server.\r\n\r\n" +

            "- If you choose the TCP method but you forget to also set your server to TCP and erroneously leave it on File Share, it will appear that you are logging contacts on your clients when you press enter, BUT THEY ARE NOT BEING SAVED ANYWHERE. The server is relaying the ads by TCP as it does with all TCP data, but thinks you are in File Share, so it expects the clients to be adding the records to the file. Conversely, the clients think the server is saving their data, since they are in TCP mode. To be sure you are set up properly, enter some test data in a client, close the program, reopen it and see if your data appears. ALL PCs MUST SELECT THE SAME NETWORKING METHOD. You can not mix and match!\r\n\r\n" +

            "- If you are unable to log any contacts at all and consistently receive 'unable to execute SQL Command', your folder permissions are set to read, so you can see the file, but not update.  Setting your permissions properly will correct that.\r\n\r\n" +
            "- Clicking the Sync Clocks button will set all the PCs currently connected and running this program to the current date and time of this PC if they have enabled the Status / Chat function.  Note that the software must be running with Administrator privileges on all systems for this function to work with later operating systems.\r\n\r\n" +
            "- TCP Networking is NOT recommended for Amateur Contact Log.  For proper functionality and to fully enjoy all the feature's of AC Log, please select File Share.\r\n\r\n" +

            "- Keep ALL network equipment (especially your PCs, router and / or hubs) on a UPS!  Power fluctuations on the network and PC shut downs due to power loss will damage your data file, cause the loss of a block of records within your database or corrupt it completely.  If your PCs go down each time your generator runs out of gas, data loss is just a matter of time!\r\n\r\n";


        /// <summary>
        /// Name this station reports in band/mode records and compares against chat TO and FROM
        /// fields; defaults to the host name until saved settings replace it.
        /// </summary>
        public static string thisClientName = Dns.GetHostName();
        /// <summary>
        /// Host the client connects to. When it equals this host name, ignoring case, StartService
        /// also runs the server here, so with both defaults a PC serves itself.
        /// </summary>
        public static string ServerName = Dns.GetHostName();
        /// <summary>
        /// Loaded from saved settings; TryParse leaves it false when the stored text is not a
        /// boolean.
        /// </summary>
        public static bool NetworkFunctionsEnabled = false;
        /// <summary>
        /// Static, so across all instances only the first StartService call attaches the event
        /// handlers and creates the timer; later calls, including restarts after StopService, reuse
        /// them.
        /// </summary>
        private static bool AlreadySubscribed = false;

        /// <summary>
        /// Shared 30-second heartbeat timer. It exists only after the first StartService call,
        /// which StartTimer and StopService depend on.
        /// </summary>
        private static System.Timers.Timer aTimer;

        /// <summary>
        /// Client-side receive buffer. Data can arrive split in the middle of a record, so
        /// unfinished text stays here until its &lt;EOR&gt; arrives. Accessed under lock(this).
        /// </summary>
        private StringBuilder buffer = new StringBuilder();
        /// <summary>
        /// Built with the port value at construction time; StartService sets the port again before
        /// starting, so a port loaded afterwards still applies.
        /// </summary>
        private Server server = new Server(port);
        private Client client = new Client();

        /// <summary>
        /// Each raise helper checks for subscribers first, so raising with none attached does
        /// nothing. NewStatus can fire from the timer's thread-pool thread, so subscribers that
        /// touch form controls must marshal to the UI thread themselves.
        /// </summary>
        protected void OnNewStatus()
        {
            if (NewStatus != null)
            {
                NewStatus();
            }
        }

        protected void OnNewMessage(string message, string messageto, string messagefrom)
        {
            if (NewMessage != null)
            {
                NewMessage(message, messageto, messagefrom);
            }
        }

        protected void OnBandOverlap(string messagefrom)
        {
            if (NewBandOverlap != null)
            {
                NewBandOverlap(messagefrom);
            }
        }

        protected void OnDXSpot(string t)
        {
            if (NewDXSpot != null)
            {
                NewDXSpot(t);
            }
        }

        protected void OnNewNetworkTransaction(string transactionFrom, string Transaction, string data)
        {
            if (NewNetworkTransaction != null)
            {
                NewNetworkTransaction(transactionFrom, Transaction, data);
            }
        }
               
        /// <summary>
        /// Sends every chunk the client receives to client_DataProcess; runs once per process
        /// because of AlreadySubscribed.
        /// </summary>
        private void SubscribeAuroaClient(Client client)
        {
            client.DataProcess += new EventHandler<DataProcessEventArgs>(client_DataProcess);
        }

        /// <summary>
        /// Sends every chunk the server receives from any client to server_DataProcess, with that
        /// client as sender.
        /// </summary>
        private void SubscribeAuroaServer(Server server)
        {
            server.DataProcess += new EventHandler<DataProcessEventArgs>(server_DataProcess);
        }

        /// <summary>
        /// Reports the client's current connection; after a drop the timer tries to reconnect on
        /// its next tick.
        /// </summary>
        public bool ClientConnectionStatus()
        {
            return client.Connected;
        }

        /// <summary>
        /// Appends the chunk and parses any complete records inside the lock, so overlapping
        /// callbacks and the timer's sweep never work on the buffer or station list at the same
        /// time.
        /// </summary>
        private void client_DataProcess(object sender, DataProcessEventArgs e)
        {
            lock (this)
            {
                buffer.Append(e.IncomingData.ToString());
                ProcessBufferClient();
            }

        }

        /// <summary>
        /// Server-side handler for text from one client. It uses a local builder rather than the
        /// buffer field, so each chunk is examined on its own and nothing is carried over between
        /// chunks.
        /// </summary>
        private void server_DataProcess(object sender, DataProcessEventArgs e)
        {
            try
            {
                lock (this)
                {
                    StringBuilder buffer = new StringBuilder();

                    buffer.Append(e.IncomingData.ToString());

                    string t =  buffer.ToString();

                    // With TCP logging on, a log-open request is matched by substring alone, with
                    // no <EOR> needed, and is answered only to the requester with CLEAR, one GET
                    // record per QSO in QSOList order, then LIST. It is not relayed.
                    if (NetworkLogging.TCPNetworkLogging && t.ToString().IndexOf("<BOR><NTWK><OPEN>") > -1)
                    {

                        // The sender is the connection the request came in on, so these replies go
                        // to that client only.
                        Client theClient = (Client)sender;

                        theClient.WriteLine("<BOR><NTWK><TRANSACTION>CLEAR</TRANSACTION><EOR>");
                        string thisPCName = Dns.GetHostName();

                        for (int i = 0; i < QSOList.QSOlist.Count; i++)
                        {
                            VariablesQSORecord Vqso = new VariablesQSORecord();
                            Vqso = QSOList.QSOlist[i];

                            // Each QSO is serialized by NetworkLogging.CreateStringRecord inside
                            // XMLDATA; the FROM field carries this host name, not thisClientName.
                            theClient.WriteLine("<BOR><NTWK><FROM>" + thisPCName + "</FROM><TRANSACTION>GET</TRANSACTION><XMLDATA>" + NetworkLogging.CreateStringRecord(Vqso) + "</XMLDATA><EOR>");
                        }
                        theClient.WriteLine("<BOR><NTWK><TRANSACTION>LIST</TRANSACTION><EOR>");
                        return;
                    }

                    // A check request gets this PC's QSO counter and last loaded primary-key
                    // value, again only to the requester and without relaying.
                    if (NetworkLogging.TCPNetworkLogging &&  t.ToString().IndexOf("<BOR><NTWK><CHECK>") > -1)
                    {
                        Client theClient = (Client)sender;
                        theClient.WriteLine("<BOR><NTWK><FROM>" + thisClientName + "</FROM><TRANSACTION>CHECK</TRANSACTION><XMLDATA><COUNT>" + MainWorker.CCounter.ToString() + "</COUNT><LAST>" + MainWorker.LastLoadedPrimaryKeyNumberIncrement.ToString() + "</LAST></XMLDATA><EOR>");
            
                        return;
                    }

                    // Everything else, including band/mode, chat, clock and NTWK transactions, is
                    // relayed through the server to its clients unchanged.
                    SendFromServerToClients(t.ToString());

                    // After relaying a WHO request, the server sends one band/mode record per
                    // station it knows, so a newly connected client fills its list at once instead
                    // of waiting for 30-second heartbeats.
                    if (t.ToString().IndexOf("<BOR><WHO><EOR>") > -1)
                    {
                        foreach (VariablesNetworkList item in NetworkList.Networklist)
                        {
                            SendFromServerToClients("<BOR><BAMS><STATION>" + item.fldStationName + "</STATION><BAND>" + item.fldBand + "</BAND><MODE>" + item.fldMode + "</MODE><EOR>");
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Does no setup; nothing listens or connects until StartService.
        /// </summary>
        public NetworkBandAndChat()
        {
           
        }

        /// <summary>
        /// Order matters here: handlers and timer first, then the server (if this PC is the server)
        /// so that this PC's own client can connect to it, then the first heartbeat and the
        /// requests that need a connection. Any exception is swallowed, leaving later steps undone.
        /// </summary>
        public void StartService()
        {
            try
            {

                if (!AlreadySubscribed)
                {
                    SubscribeAuroaClient(client);
                    SubscribeAuroaServer(server);

                    // 30 000 ms interval; each tick sends a heartbeat, sweeps entries older than
                    // 31 seconds and reconnects when needed.
                    aTimer = new System.Timers.Timer(30000);// 1000 ms = 1 second
                    GC.KeepAlive(aTimer);
                    aTimer.Elapsed += new ElapsedEventHandler(OnTimedEvent);


                    AlreadySubscribed = true;
                }

                // Enabled on every call, so StartService after StopService resumes the heartbeat.
                StartTimer();

                string thisPCName = Dns.GetHostName();

                // Only the PC whose host name equals ServerName, ignoring case, listens; all
                // others run as clients only.
                if (thisPCName.ToUpper() == ServerName.ToUpper())
                {
                    server.Port = port;
                    server.Start();
                }

                // The server PC connects to itself too, so its own station enters the list and it
                // receives relayed records like any other client.
                client.Connect(ServerName, port);
                // Announces this station immediately instead of waiting up to 30 seconds for the
                // first tick.
                UpdateNetworkforBandAndMode();

                if (client.Connected)
                {
                    if (NetworkLogging.TCPNetworkLogging &&  NetworkLogging.TCPNetworkClient)
                    {
                        // A TCP logging client asks the server for the whole log; the reply starts
                        // with CLEAR and ends with LIST.
                        client.WriteLine("<BOR><NTWK><OPEN>");
                        
                    }
                    // Asks the server to list every station it knows; the answers arrive as
                    // band/mode records.
                    client.WriteLine("<BOR><WHO><EOR>");
                }
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Does nothing before the first StartService, since the timer does not exist until then.
        /// Handlers stay attached, and the station list and receive buffer are kept as they are.
        /// </summary>
        public void StopService()
        {

            if (AlreadySubscribed)
            {
                aTimer.Enabled = false;

                if (client.Connected)
                {
                    client.Close();
                }

                if (server.IsRunning)
                {
                    server.Stop();
                }
            }
        }

        /// <summary>
        /// Pulls each complete &lt;BOR&gt;...&lt;EOR&gt; record out of the buffer and dispatches
        /// it. Example: buffer "&lt;BOR&gt;&lt;MESG&gt;hi&lt;EOR&gt;&lt;BOR&gt;&lt;BA" gives iStart
        /// 0 and iEnd 13, so the record is "&lt;MESG&gt;hi"; Remove(0, 18) leaves
        /// "&lt;BOR&gt;&lt;BA", which has no &lt;EOR&gt;, ending the loop until more data arrives.
        /// </summary>
        private void ProcessBufferClient()
        {
            try
            {
                int iStart = buffer.ToString().IndexOf("<BOR>");

                // Length above 5 means there is text after the opening tag in which to search for
                // <EOR>.
                if (iStart > -1 && buffer.Length > 5)
                {

                    int iEnd = buffer.ToString().IndexOf("<EOR>", iStart + 5);

                    while (iStart > -1 && iEnd > -1)
                    	{
                    		string currentRecord = buffer.ToString().Substring(iStart+5, (iEnd - iStart-5));

                        // Removal starts at index 0, so any text before <BOR> is discarded
                        // together with the record.
                        buffer.Remove(0, iEnd + 5);


                        // The tag tests are independent, so a record containing more than one tag
                        // name, for example inside its data, runs every matching handler.
                        if (currentRecord.IndexOf("<BAMS>") > -1)
                        {
                            ProcessCurrentRecordServerBAMS(currentRecord);
                        }

                        if (currentRecord.IndexOf("<MESG>") > -1)
                        {
                            ProcessCurrentRecordServerMESG(currentRecord);
                        }

                        if (currentRecord.IndexOf("<SCLK>") > -1)
                        {
                            ProcessCurrentRecordServerSCLK(currentRecord);
                        }

                        if (currentRecord.IndexOf("<DXSP>") > -1)
                        {
                            ProcessCurrentRecordServerDXSP(currentRecord);
                        }

                        if (currentRecord.IndexOf("<NTWK>") > -1)
                        {
                            ProcessCurrentRecordServerNTWK(currentRecord);
                        }

                        // Searches for the next record; when no <BOR> remains, iStart is -1 and
                        // the loop ends with any leftover text kept for later chunks.
                        iStart = buffer.ToString().IndexOf("<BOR>");

                        if (iStart > -1 && buffer.Length > 5)
                        {
                            iEnd = buffer.ToString().IndexOf("<EOR>", iStart + 5);
                        }
                    }
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Updates the shared station list from a band/mode record. Stale entries are swept first;
        /// then the station is matched by exact, case-sensitive name and given the new band, mode
        /// and local receive time, or appended if it is not yet listed.
        /// </summary>
        private void ProcessCurrentRecordServerBAMS(string currentRecord)
        {
            try
            {

                RemoveOldEntries();

                DateTime dt = DateTime.Now;
                string station = StringFunctions.ParseFieldInXMLRecord(currentRecord, "STATION");
                string band = StringFunctions.ParseFieldInXMLRecord(currentRecord, "BAND");
                string mode = StringFunctions.ParseFieldInXMLRecord(currentRecord, "MODE");

                Boolean bFound = false;

                foreach (VariablesNetworkList item in NetworkList.Networklist)
                {
                    if (item.fldStationName == station)
                    {
                        bFound = true;
                        item.fldBand = band;
                        item.fldMode = mode;
                        item.fldDateTime = dt;
                        break;
                    }
                }


                if (!bFound)
                {
                    VariablesNetworkList item1 = new VariablesNetworkList();
                    item1.fldStationName = station;
                    item1.fldBand = band;
                    item1.fldMode = mode;
                    item1.fldDateTime = dt;

                    NetworkList.Networklist.Add(item1);
                }


                // NewStatus fires for every record, even when nothing changed. The overlap check
                // compares the band text exactly with Variables.currentBand and skips records
                // carrying this station's own name.
                OnNewStatus();
                if (band == Variables.currentBand && station != thisClientName)
                {
                    OnBandOverlap(station);
                }


            }
            catch
            {


            }
        }

        /// <summary>
        /// Formats a chat record as a header with TO, FROM and local receive time, then the text.
        /// </summary>
        private void ProcessCurrentRecordServerMESG(string currentRecord)
        {
            try
            {
                DateTime dt = DateTime.Now;
                string to = StringFunctions.ParseFieldInXMLRecord(currentRecord, "TO");
                string from = StringFunctions.ParseFieldInXMLRecord(currentRecord, "FROM");
                string message = StringFunctions.ParseFieldInXMLRecord(currentRecord, "MSGTXT");

                string completeMessage = "To:  " + to + "    From:  " + from + "   " + dt.ToString() + "\r\n\r\n" + message;


                string thisPCName = Dns.GetHostName();

                // The message is stored in the form text and beeps only when TO names this host or
                // client name (ignoring case), TO is blank, or FROM is this station; NewMessage
                // still fires for every message.
                if (to.ToUpper() == thisPCName.ToUpper() || to.ToUpper() == thisClientName.ToUpper() || to.Length == 0 || from.ToUpper() == thisClientName.ToUpper())
                {
                    frmNetworkChatText = frmNetworkChatText + "\r\n\r\n" + completeMessage + "\r\n";

                    // Trims once per message by dropping the first 200 characters, so the help
                    // text at the start is eaten first: a text of 10 150 characters becomes 9 950.
                    if (frmNetworkChatText.Length > 10000)
                        frmNetworkChatText = frmNetworkChatText.Substring(200);

                    System.Media.SystemSounds.Beep.Play();
                }

                OnNewMessage(completeMessage, to, from);            

            }
            catch
            {
            }
        }

        /// <summary>
        /// Passes each NTWK record's fields to NewNetworkTransaction subscribers before the check
        /// below, so the check sees the log as those subscribers left it.
        /// </summary>
        private void ProcessCurrentRecordServerNTWK(string currentRecord)
        {
            try
            {
                DateTime dt = DateTime.Now;
                string from = StringFunctions.ParseFieldInXMLRecord(currentRecord, "FROM");
                string transaction = StringFunctions.ParseFieldInXMLRecord(currentRecord, "TRANSACTION");
                string xmldata = StringFunctions.ParseFieldInXMLRecord(currentRecord, "XMLDATA");

                OnNewNetworkTransaction(from, transaction, xmldata);
               
                // Sends a check request when the log holds exactly one QSO after an ADD and this
                // PC is a connected TCP logging client; the server answers with its counter and
                // last key.
                if (QSOList.QSOlist.Count == 1 && transaction == "ADD" && client.Connected )
                {
                    if ( NetworkLogging.TCPNetworkClient && NetworkLogging.TCPNetworkLogging && client.Connected)
                    {
                        client.WriteLine("<BOR><NTWK><CHECK>");
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets this PC's clock from a clock-sync record. The current system time is read first so
        /// any fields not set here keep their values. A missing or non-numeric field makes
        /// UInt16.Parse throw before SetSystemTime is reached, and the exception is swallowed,
        /// leaving the clock unchanged.
        /// </summary>
        private void ProcessCurrentRecordServerSCLK(string currentRecord)
        {
            try
            {
                
                string syear = StringFunctions.ParseFieldInXMLRecord(currentRecord, "YEAR");
                string smonth = StringFunctions.ParseFieldInXMLRecord(currentRecord, "MONTH");
                string sday = StringFunctions.ParseFieldInXMLRecord(currentRecord, "DAY");
                string shour = StringFunctions.ParseFieldInXMLRecord(currentRecord, "HOUR");
                string sminute = StringFunctions.ParseFieldInXMLRecord(currentRecord, "MINUTE");
                string ssecond = StringFunctions.ParseFieldInXMLRecord(currentRecord, "SECOND");
                string smillisecond = StringFunctions.ParseFieldInXMLRecord(currentRecord, "MILLISECOND");

                GetAndSetSystemTime.SystemTime SystemTime;
                SystemTime = new GetAndSetSystemTime.SystemTime();
                SystemTime = GetAndSetSystemTime.GetSystemTime();

                SystemTime.Year = UInt16.Parse(syear);
                SystemTime.Month = UInt16.Parse(smonth);
                SystemTime.Day = UInt16.Parse(sday);
                SystemTime.Hour = UInt16.Parse(shour);
                SystemTime.Minute = UInt16.Parse(sminute);
                SystemTime.Second = UInt16.Parse(ssecond);
                SystemTime.Millisecond = UInt16.Parse(smillisecond);

                GetAndSetSystemTime.SetSystemTime(SystemTime);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The record reaches here as "&lt;DXSP&gt;text&lt;/DXSP&gt;" after the
        /// &lt;BOR&gt;/&lt;EOR&gt; strip, so the DXSP field is the spot text given to
        /// DistributeDXToOtherClients.
        /// </summary>
        private void ProcessCurrentRecordServerDXSP(string currentRecord)
        {
            try
            {
                string dxspot = StringFunctions.ParseFieldInXMLRecord(currentRecord, "DXSP");
                OnDXSpot(dxspot);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sends this PC's current system time as a clock-sync record through its client; the
        /// server relays it, and each receiving PC sets its clock in
        /// ProcessCurrentRecordServerSCLK. Values go unpadded, so month 3 is sent as "3", which
        /// UInt16.Parse accepts.
        /// </summary>
        public void SyncClocks()
        {
            try
            {
            GetAndSetSystemTime.SystemTime SystemTime;

            SystemTime = new GetAndSetSystemTime.SystemTime();
            SystemTime = GetAndSetSystemTime.GetSystemTime();

            string year = SystemTime.Year.ToString();
            string month = SystemTime.Month.ToString();
            string day = SystemTime.Day.ToString();
            string hour = SystemTime.Hour.ToString();
            string minute = SystemTime.Minute.ToString();
            string second = SystemTime.Second.ToString();
            string millisecond = SystemTime.Millisecond.ToString();

            string nowtime = "<BOR><SCLK><YEAR>" + year +
                "</YEAR><MONTH>" + month +
                "</MONTH><DAY>" + day +
                "</DAY><HOUR>" + hour +
                "</HOUR><MINUTE>" + minute +
                "</MINUTE><SECOND>" + second +
                "</SECOND><MILLISECOND>" + millisecond +
                "</MILLISECOND><EOR>";

            client.WriteLine(nowtime);

            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes straight to the server without the IsRunning check that SendFromServerToClients
        /// makes; errors are ignored.
        /// </summary>
        private void ServerSendData(string message)
        {
            try
            {
                server.WriteLine(message);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Requires aTimer, which exists only after the first StartService.
        /// </summary>
        private void StartTimer()
        {
            aTimer.Enabled = true;
        }

        /// <summary>
        /// Runs every 30 seconds on a thread-pool thread. The sweep takes the same lock as the
        /// receive path because both change the station list. The heartbeat goes out before the
        /// reconnect attempt, so after a reconnect this station reappears only on the next tick,
        /// and no WHO or log request is sent again.
        /// </summary>
        private void OnTimedEvent(Object source, ElapsedEventArgs e)
        {

            try
            {
                lock (this)
                {
                    RemoveOldEntries();
                }
                UpdateNetworkforBandAndMode();
                if (!client.Connected)
                {
                    client.Connect(ServerName, port);
                }
            }
            catch
            {
            }


        }

        /// <summary>
        /// Heartbeat record with this station's name, current band and the mode as returned by
        /// RigInterface.PH_CWorDig. Receivers drop a station whose last record is over 31 seconds
        /// old, so this must keep going out at least every 30 seconds.
        /// </summary>
        public void UpdateNetworkforBandAndMode()
        {
            try
            {
                if (client.Connected)
                {
                    client.WriteLine("<BOR><BAMS><STATION>" + thisClientName + "</STATION><BAND>" + Variables.currentBand + "</BAND><MODE>" + RigInterface.PH_CWorDig(Variables.currentMode) + "</MODE><EOR>");
                }
            }
            catch
            {
            }
            

        }

        /// <summary>
        /// Wraps a log transaction for the server to relay; each receiver raises
        /// NewNetworkTransaction with these three values. None of them may contain &lt;BOR&gt; or
        /// &lt;EOR&gt;, since receivers split records on those tags.
        /// </summary>
        public void UpdateNetworkforTransaction(string from, string transaction, string data)
        {
            try
            {

                if (client.Connected)
                {
                    client.WriteLine("<BOR><NTWK><FROM>" + from + "</FROM><TRANSACTION>" + transaction + "</TRANSACTION><XMLDATA>" + data + "</XMLDATA><EOR>");
                }
            }
            catch
            {
            }
		}

        /// <summary>
        /// Drops stations not heard from in more than 31 seconds; a station whose last record is 40
        /// seconds old is removed. Matches are collected first and removed afterwards, because
        /// removing from the list inside its foreach would throw. NewStatus fires even when nothing
        /// was removed.
        /// </summary>
        private void RemoveOldEntries()
        {
            try

            {
                DateTime dtNow = DateTime.Now;
                List<VariablesNetworkList> list = new List<VariablesNetworkList>();
                VariablesNetworkList item;
                item = new VariablesNetworkList();

                foreach (VariablesNetworkList listitem in NetworkList.Networklist)
                {
                    if (dtNow.Subtract(listitem.fldDateTime).TotalSeconds > 31)
                    {
                        list.Add(listitem);
                    }
                }

                foreach (VariablesNetworkList x in list)
                {
                    NetworkList.Networklist.Remove(x);
                }
                OnNewStatus();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Does nothing while disconnected. The text is sent as given, so callers must supply the
        /// full &lt;BOR&gt;...&lt;EOR&gt; framing.
        /// </summary>
        public  void SendFromClientToServer(string text)
        {
            try
            {
                if (client.Connected)
                {
                    client.WriteLine(text);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only the PC running the server sends; everywhere else the call does nothing.
        /// </summary>
        public  void SendFromServerToClients(string text)
        {
            try
            {
                if (server.IsRunning)
                {
                    server.WriteLine(text);
                }
            }
            catch
            {
            }
            
        }

        /// <summary>
        /// Has effect only on the server PC: wraps the spot in DXSP tags and sends it to the
        /// clients, which raise NewDXSpot.
        /// </summary>
        public void DistributeDXToOtherClients(string text)
        {
            try
            {
                if (server.IsRunning)
                {
                    server.WriteLine("<BOR><DXSP>" + text + "</DXSP><EOR>");
                }
            }
            catch
            {
            }


        }

        /// <summary>
        /// Reads saved network settings from the given file, but only when it holds more than one
        /// character of data. Each key is read with "" as the default. TryParse sets
        /// NetworkFunctionsEnabled to false and port to 0 on bad text, and a zero port is reset to
        /// 1000. New values take effect at the next StartService.
        /// </summary>
        public static void LoadNetworkDisplaySettings(string path)
        {
            try
            {
                UserPreferencesGeneric UserPrefs = new UserPreferencesGeneric();

                UserPrefs.LoadSettingsFile(path);

                if (UserPrefs.preferenceData.Length > 1)
                {
                    thisClientName = UserPrefs.GetUserPerferences("thisClientName", "");
                    ServerName = UserPrefs.GetUserPerferences("ServerName", "");

                    string snfe = UserPrefs.GetUserPerferences("NetworkFunctionsEnabled", "");
                    bool.TryParse(snfe, out NetworkFunctionsEnabled);

                    string sport = UserPrefs.GetUserPerferences("Port", "");
                    int.TryParse(sport, out port);

                    if (port == 0)
                    {
                        port = 1000;   // legacy: assume that if port isn't written as part of the records, that it must be 1000
                    }

                }

              
            }
            catch
            {
            }

            return;

        }


    }
}
