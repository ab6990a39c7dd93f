/*
 * Accepts TCP connections on Port from every interface on a background thread. Each socket is
 * wrapped in a Client using the server's TerminalSignal and Encoding and kept in a locked list.
 * Every message a client receives is raised again as the server's DataProcess with that Client as
 * sender. A client's disconnect removes it from the list, and WriteLine sends to a snapshot of the
 * current clients. Stop ends the accept loop, which then closes all clients and raises
 * ServerClosed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.Threading;

namespace AuroraEngine
{
    public class Server
    {
        public int Port { get; set; }
        public bool IsRunning
        {
            get { return tcpListener != null; }
        }
        public int ConnectedClients
        {
            get { return clientList.Count; }
        }

        public System.Text.Encoding Encoding { get; set; }
        public string TerminalSignal { get; set; }

        public event EventHandler ServerClosed;

        public event EventHandler<DataProcessEventArgs> DataProcess;

        TcpListener tcpListener;
        Thread service;
        LinkedList<Client> clientList;

        public Server(int port)
        {
            this.Port = port;
            clientList = new LinkedList<Client>();
            
            Encoding = System.Text.Encoding.Unicode;
            TerminalSignal = new string(new char[] { '\x03', '\x04', '\x07' });
        }

        public void Start()
        {
            // Starts only when no listener exists. A bind failure clears tcpListener so Start can
            // be tried again, then rethrows.
            if (tcpListener == null)
            {
                try
                {
                    tcpListener = new TcpListener(IPAddress.Any, this.Port);
                    tcpListener.Start();
                    service = new System.Threading.Thread(new ThreadStart(ListenForNewConnections));
                    service.Start();
                }
                catch (Exception e)
                {
                    tcpListener = null;
                    Console.WriteLine(e.Message);
                    throw e;
                }
            }
            else
                Console.WriteLine("Server already running");
        }

        /// <summary>
        /// Stopping the listener makes the blocked AcceptTcpClient throw, which ends the accept
        /// thread. Join waits, with no timeout, for that thread to close all clients and raise
        /// ServerClosed before the field is cleared.
        /// </summary>
        public void Stop()
        {
            if (tcpListener != null)
            {
                this.tcpListener.Stop();
                this.service.Join();
                this.tcpListener = null;
            }
        }

        /// <summary>
        /// Listen for new connections
        /// </summary>
        private void ListenForNewConnections()
        {
            try
            {
                while (tcpListener != null)
                { 
                    // The accepted socket is already connected, so Client's constructor starts its
                    // reader thread at once, with this server's handlers attached.
                    Client newClient = new Client(this.tcpListener.AcceptTcpClient(), new EventHandler(this.ClientDisconnected), new EventHandler<DataProcessEventArgs>(this.ReceivedClientData), this.TerminalSignal, this.Encoding);
                    lock (clientList)
                    {
                        clientList.AddLast(newClient);
                    }
                    Console.WriteLine(newClient.IP?.ToString() + " connected");
                }
            }
            catch(Exception ex)
            {
                // All clients are closed on any exit from accepting. Exceptions whose TargetSite
                // is not named Accept are rethrown, and ServerClosed is then not raised.
                this.CloseAllConnections();
                if (ex.TargetSite.Name != "Accept")
                    throw ex;
            }

            // BeginInvoke queues the call and returns. Stop may have a UI thread waiting in Join,
            // and a blocking Invoke to that thread could never complete.
            if (this.ServerClosed != null)
                foreach (EventHandler Handler in this.ServerClosed.GetInvocationList())
                    if (Handler.Target is System.Windows.Forms.Control)
                        ((System.Windows.Forms.Control)Handler.Target).BeginInvoke(Handler, new object[] { this, null });
                    else
                        Handler(this, null);
        }

        /// <summary>
        /// Client disconnect handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClientDisconnected(object sender, EventArgs e)
        {
            // Runs on each Client's reader thread, so it shares the list lock with the accept loop
            // and ClientsNow.
            lock (clientList)
            {
                clientList.Remove((Client)sender);
            }
        }

        /// <summary>
        /// Handles when client data has arrived
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReceivedClientData(object sender, DataProcessEventArgs e)
        {
            // Each handler gets a fresh copy of the arguments, so TrimPrefix in one handler leaves
            // the others' data intact. The sender stays the originating Client, so a handler can
            // reply to it.
            if (this.DataProcess == null)
                return;

            foreach (EventHandler<DataProcessEventArgs> Handler in this.DataProcess.GetInvocationList())
                if (Handler.Target is System.Windows.Forms.Control)
                    ((System.Windows.Forms.Control)Handler.Target).Invoke(Handler, new object[] { sender, new DataProcessEventArgs(e.IncomingData) });
                else
                    Handler(sender, new DataProcessEventArgs(e.IncomingData));
        }

        /// <summary>
        /// Takes a copy under the lock so callers can iterate while clients remove themselves.
        /// </summary>
        private Client[] ClientsNow()
        {
            lock (clientList)
                return this.clientList.ToArray();
        }

        public void CloseAllConnections()
        {
            foreach (Client client in ClientsNow())
            {
                client.Close();
            }
        }

        public void WriteLine(string value)
        {
            foreach (Client client in ClientsNow())
            {
                client.WriteLine(value);
            }
        }

        public void DisplayDataProcessList()
        {
            Console.WriteLine("Server data processes:");
            foreach (Delegate Handler in this.DataProcess.GetInvocationList())
                Console.WriteLine(Handler.Target.ToString());

            Console.WriteLine("Client data processes:");
            foreach (Client client in clientList)
                client.DisplayDataProcessList();
        }

        public void DisplayDisconnectProcessList()
        {
            Console.WriteLine("Client disconnect processes:");
            foreach (Client client in clientList)
                client.DisplayDisconnectProcessList();
        }
    }

}
