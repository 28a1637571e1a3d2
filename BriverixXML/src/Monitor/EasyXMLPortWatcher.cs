/*
 * Listens on a TCP port and writes the text that clients send into .xml files in a configured
 * directory. A callback chain drives the work: an accept goes to NewConnection, which starts a
 * SocketChatClient receive, and each completed receive lands in OnReceivedData, which re-arms the
 * receive. One writer is shared by all clients. A one-shot timer closes that writer after a quiet
 * interval, so the next data opens a new file. The timer handler and OnReceivedData are
 * synchronized on the instance.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Timers;


namespace Briverix.XML.Monitor
{
    public class EasyXMLPortWatcher
    {
        /// <summary>
        /// Runs once per start because AutoReset is false. Each received chunk restarts it, and
        /// when it fires the current file is closed.
        /// </summary>
        private System.Timers.Timer myTimer;
        /// <summary>
        /// Holds the open output file. It is null between files and is opened by the first chunk
        /// after a close.
        /// </summary>
        private StreamWriter myWriter;
        private string directoryToWrite;
        private EventLog theLog;
        int timeoutInterval; 
        /// <summary>
        /// Wrapped as synchronized because accept callbacks add clients and receive callbacks
        /// remove them, on pool threads.
        /// </summary>
        private ArrayList m_aryClients = ArrayList.Synchronized(new ArrayList ());
		private Socket m_sockListener;

		public EasyXMLPortWatcher() : this(9100, false, "c:\\", 600, null) { }
		public EasyXMLPortWatcher(EventLog LogToUse) : this(9100, false, "c:\\", 600, LogToUse) { }

        public EasyXMLPortWatcher(int PortToListenOn, bool Listening, string DirectoryToWrite, int TimeoutInterval, EventLog LogToUse)
        {
            directoryToWrite=DirectoryToWrite;
            // The trailing backslash lets OnReceivedData append a file name directly.
            if (!directoryToWrite.EndsWith(@"\")) 
            {
                directoryToWrite+=@"\";
            }

            theLog=LogToUse;
            timeoutInterval=TimeoutInterval;
           
            myTimer=new System.Timers.Timer();
            // Timer.Interval rejects values of zero or less, so zero keeps the timer's 100 ms
            // default. The interval is in milliseconds, so 600 closes a file after 0.6 s without
            // data.
            if (timeoutInterval!=0)
            {
                myTimer.Interval=timeoutInterval;
            }

            myTimer.Elapsed+=new ElapsedEventHandler(myTimer_Elapsed);
            myTimer.AutoReset=false;
            // The timer starts stopped. Only OnReceivedData enables it.
            myTimer.Stop();

            if (Listening)
                CreateListenerSocket(PortToListenOn);
        }

        /// <summary>
        /// The new timeout reaches the timer only on the next received chunk, since this method
        /// does not set myTimer.Interval. The listener is always closed and only recreated when
        /// Listening is true.
        /// </summary>
        public void SetXMLPortWatcher(int PortToListenOn, bool Listening, string DirectoryToWrite, int TimeoutInterval)
        {
            directoryToWrite=DirectoryToWrite;
            if (!directoryToWrite.EndsWith(@"\")) 
            {
                directoryToWrite+=@"\";
            }
            timeoutInterval=TimeoutInterval;
           
            CloseListenerSocket();

            if (Listening)
                CreateListenerSocket(PortToListenOn);
        }

        private void CloseListenerSocket()
        {
            // Close the existing socket and reset the variable
            if (m_sockListener != null)
            {
                // Shutdown errors are ignored so that Close and the reset to null still run.
                try 
                {
                    if (m_sockListener.Connected) m_sockListener.Shutdown(SocketShutdown.Both);
                }
                catch(Exception) {}

                m_sockListener.Close();
                m_sockListener = null;
            }
        }

        private void CreateListenerSocket (int PortToListenOn)
        {
            IPAddress[] aryLocalAddr = null;

            // Close the existing socket and reset the variable
            CloseListenerSocket();

            // Resolve the local endpoint and create a listening socket
            try
            {
                // NOTE: DNS lookups are nice and all but quite time consuming.
				IPHostEntry hostEntry = Dns.GetHostEntry(Dns.GetHostName());
				aryLocalAddr = hostEntry.AddressList;
			}
                
            catch (Exception ex) {theLog.WriteEntry("Error trying to get local address: " + ex.Message, EventLogEntryType.Error);}

            // Without a local address the method returns and leaves m_sockListener null, so
            // nothing is accepted.
            if (aryLocalAddr == null || aryLocalAddr.Length < 1)
            {
				theLog.WriteEntry("Unable to get local address", EventLogEntryType.Error);
				return;
			}

			// Create the listening socket...
			m_sockListener = new Socket (AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			// 'nonblocking' mode.
			m_sockListener.Blocking = false;
			// ReuseAddress allows the port to be bound again right after a previous listener
			// closes.
			m_sockListener.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);

			// Binds to the first IPv4 address in the host's list. Other addresses are skipped.
			for (int i = 0; i < aryLocalAddr.Length; i++)
			{
				if (aryLocalAddr[i].AddressFamily == AddressFamily.InterNetwork)
				{
					// Found one - use it...
					m_sockListener.Bind (new IPEndPoint (aryLocalAddr[i], PortToListenOn));
					break;
				}
			}

			// Allows up to 10 pending connections before accepts catch up.
			m_sockListener.Listen (10);
			// Setup a callback to be notified of connection requests
			m_sockListener.BeginAccept(new AsyncCallback(OnConnectRequest), m_sockListener);
        }

        // The timer and the clients' receive callbacks run on pool threads and share the writer
        // and the timer, so they run one at a time.
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void myTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Closing flushes the file. Setting the writer to null makes the next chunk open a
            // fresh file.
            if (myWriter!=null)
                myWriter.Close();
            myWriter=null;
            myTimer.Stop();
        }

        public void OnConnectRequest(IAsyncResult ar)
        {
            // AsyncState is the listener passed to BeginAccept.
            Socket sock = (Socket)ar.AsyncState;

            // If the listener has been closed, BeginAccept throws. This outer catch then ends the
            // accept chain silently.
            try
            {
                // Construct a client object and setup for receiving incoming data. A client that
                // fails here does not stop the next accept.
                try
                {
                    NewConnection(sock.EndAccept(ar));
                }
                catch (Exception)
                {
                }

                // Setup another connection request
                sock.BeginAccept(new AsyncCallback(OnConnectRequest), sock);
            }
            catch (Exception)
            {
            }
        }

        public void NewConnection(Socket sockClient)
        {
            SocketChatClient chatClient = new SocketChatClient (sockClient, theLog);
            m_aryClients.Add (chatClient);

            // Send back a welcome message with the current date and time
            String strResponse = "Connected to EASYLABEL XML service: " + DateTime.Now.ToString ("G")
                + "\n\r" + "Waiting for XML files...\n\r";

            chatClient.SendStringToClient (strResponse);
            // Receiving starts only after the greeting has been sent.
            chatClient.SetupReceiveCallback (this);
        }
		
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void OnReceivedData (IAsyncResult ar)
        {
            char[] chars;
            // Stopping the timer here and re-enabling it at the end restarts the full quiet
            // interval after each chunk.
            myTimer.Enabled=false;
            if(directoryToWrite!=null)
            {
                SocketChatClient client = (SocketChatClient)ar.AsyncState;
                chars = client.GetReceivedData(ar);
                // An empty result marks a disconnect: either EndReceive returned 0 or it threw.
                // The timer restarts only if a file is open, so that the file gets closed.
                if (chars.Length < 1)
                {
                    theLog.WriteEntry("XML Port Listener: Client " + client.Sock.RemoteEndPoint + " disconnected");
                    client.Sock.Close ();
                    m_aryClients.Remove (client);
                    if (myWriter!=null)
                    {
                        myTimer.Enabled=true;
                    }
                    return;
                }
                // Each received byte was copied into a char of the same code, so this string holds
                // one character per byte.
                string s = new string(chars);
                if(myWriter==null)
                {
                    // The extension of the random name is dropped, so a name such as
                    // "abcd1234.xyz" becomes "abcd1234.xml".
                    string WriteToFile=directoryToWrite + Path.GetFileNameWithoutExtension(Path.GetRandomFileName())+ ".xml";
                    myWriter=new StreamWriter(WriteToFile);
                    client.SendStringToClient("Receiving file.\n\r");
                }

                // Chunks from every client go into the same open file, in arrival order.
                myWriter.Write(s);
                client.SetupReceiveCallback(this);
            }
            // This runs even when directoryToWrite is null, so the timer keeps cycling without any
            // file.
            myTimer.Enabled=true;
            // A timeout of 0 keeps the timer's default interval, as in the constructor.
            if (timeoutInterval!=0)
                myTimer.Interval=timeoutInterval;
        }
    }
}
