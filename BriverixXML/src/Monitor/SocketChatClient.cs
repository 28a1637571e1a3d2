using System;
using System.Diagnostics;
using System.Net.Sockets;
using System.Text;

namespace Briverix.XML.Monitor
{
    /// <summary>
    /// Wraps one accepted socket and its 10000-byte receive buffer. Only one receive may be
    /// pending, because the buffer is reused.
    /// </summary>
    class SocketChatClient
    {
        public SocketChatClient(Socket sock, EventLog LogToUse)
        {
            m_sock = sock;
            myLog=LogToUse;
        }

        public Socket Sock { get { return m_sock; }}

        public void SendStringToClient(string StringToSend)
        {
            // Convert the reply to byte array
            byte[] byReply = Encoding.ASCII.GetBytes(StringToSend.ToCharArray());

            // Send data to the client. A client that has already gone gets no reply; its
            // receive reports the disconnect.
            try
            {
                Sock.Send(byReply, byReply.Length, SocketFlags.None);
            }
            catch {}
        }

        public void SetupReceiveCallback (EasyXMLPortWatcher  app)
        {
            try
            {
                // The client is passed as state so that OnReceivedData can find it. On failure, no
                // further data is read from this client.
                m_sock.BeginReceive (m_byBuff, 0, m_byBuff.Length, SocketFlags.None, new AsyncCallback (app.OnReceivedData), this);
            }
            catch (Exception ex) 
            { 
                myLog.WriteEntry("XML Port Listener error: " + ex.Message, EventLogEntryType.Error);
            }
        }

        public char[] GetReceivedData (IAsyncResult ar)
        {
            // Get the number of bytes received.
            int nBytesRec = 0;
            try
            {
                // A failed EndReceive counts as 0 bytes, which the caller treats as a disconnect.
                nBytesRec = m_sock.EndReceive (ar);
            }
            catch {}

            // Converting byte array to char array, could convert the data to
            // any other format too depending upon your protocol
            char[] chars = new char [nBytesRec];

            // Copy the received data into new buffer
            System.Array.Copy (m_byBuff, chars, nBytesRec);

            return chars;
        }

        private Socket           m_sock;                  // Connection to client
        private byte[]           m_byBuff = new byte[10000]; // Receive data buffer
        private EventLog myLog;
    }
}
