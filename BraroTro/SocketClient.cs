using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace BraroTro
{
    public class SocketClient
    {

        // Delegates for Event Handling

        public delegate void SocketMessageEventHandler(object sender, SocketMessageEventArgs e);
        public event SocketMessageEventHandler MessageEvent;

        Socket _clientSocket;

        public string HostName { get; set; }

        public int Port { get; set; }

        public string LastMessage { get; private set; }

        // Buffer for messages coming from the server
        StringBuilder _messageBuffer;

        public SocketClient(string HostName, int Port)
        {
            this.HostName = HostName;
            this.Port = Port;
            _clientSocket = null;
            _messageBuffer = new StringBuilder(1024);
        }

        public bool StartListener()
        {
            // Get the IP address of the HostName that was entered
            try
            {
                IPAddress[] ips;

                ips = Dns.GetHostEntry(HostName).AddressList;

                // It's possible to have multiple addresses per host name. Use the first IPv4 address, otherwise the first one.
                IPEndPoint ipe = null;
                foreach (IPAddress address in ips)
                {
                    if (address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        ipe = new IPEndPoint(address, Port);
                        break;
                    }
                }
                if (ipe == null)
                {
                    ipe = new IPEndPoint(ips[0], Port);
                }

                // Create the socket
                _clientSocket = new Socket(ipe.AddressFamily, SocketType.Stream, ProtocolType.Tcp);

                // Connect to the server and wait for a response
                _clientSocket.Connect(ipe);

                // Flush the response data
                if (_clientSocket.Connected)
                {
                    
                    // Channel is open
                    byte[] buffer = Encoding.UTF8.GetBytes("listen");
                    _clientSocket.Send(buffer, buffer.Length, SocketFlags.None);

                    buffer = new byte[256];
                    int bytesRead = 0;
                    string response = string.Empty;

                    while (_clientSocket.Available > 0)
                    {
                        bytesRead = _clientSocket.Receive(buffer, 0, buffer.Length, SocketFlags.None);
                        response += Encoding.UTF8.GetString(buffer, 0, bytesRead);
                    }

                    StartReceiveAsync();
                }
                else
                {
                    return false;
                }
                return true;

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sendet eine Zeile an den Server (z.B. einen Befehl des Monitors)
        /// </summary>
        public void SendMessage(string Message)
        {
            byte[] buffer = Encoding.UTF8.GetBytes(Message + "\r\n");
            _clientSocket.Send(buffer, buffer.Length, SocketFlags.None);
        }

        public void StopListener()
        {
            if (_clientSocket == null)
                return;
            try
            {
                _clientSocket.Shutdown(SocketShutdown.Both);
                _clientSocket.Close(2);
            }
            catch
            {
            }
            _clientSocket = null;
        }

        // Listen to incoming messages
        private void StartReceiveAsync()
        {

            byte[] receiveBuffer = new byte[1024];

            SocketAsyncEventArgs socketAsyncEventArgs = new SocketAsyncEventArgs();
            socketAsyncEventArgs.SetBuffer(receiveBuffer, 0, receiveBuffer.Length); 
            // Socket operations completed asynchronously (the handler before the call: data may come before the call returns)
            socketAsyncEventArgs.Completed += new EventHandler<SocketAsyncEventArgs>(ClientSocketAsyncEvent_Completed);
            if (!_clientSocket.ReceiveAsync(socketAsyncEventArgs))
            {
                // Socket operation completed synchronously. Method won't be called again
                ClientSocketAsyncEvent_Completed(this, socketAsyncEventArgs);
            }
        }

        // Callback if socket comleted asynchronously
        private void ClientSocketAsyncEvent_Completed(object sender, SocketAsyncEventArgs e)
        {
            if (e.BytesTransferred > 0)
            {
                _messageBuffer.Append(Encoding.UTF8.GetString(e.Buffer, 0, e.BytesTransferred));
            }

            // Messages always end with "\r\n"
            string currentBuffer = _messageBuffer.ToString();
            if (currentBuffer.Contains("\r\n"))
            {
                // received string is not finished with "\r\n". We must wait until we have a complete message
                if (!currentBuffer.EndsWith("\r\n"))
                {
                    int lastPos = currentBuffer.LastIndexOf("\r\n");
                    currentBuffer = _messageBuffer.ToString(0, lastPos);
                    _messageBuffer.Remove(0, lastPos+2);
                }
                else
                {
                    currentBuffer = _messageBuffer.ToString(0, _messageBuffer.Length - 2);
                    _messageBuffer.Clear();
                }
                    
                string[] message = currentBuffer.Split("\r\n"); // Maybe more than one message was received

                foreach (string m in message)
                {
                    if (MessageEvent != null)
                    {
                        MessageEvent.Invoke(this, new SocketMessageEventArgs(m));
                    }
                    LastMessage = m;
                }
            }

            // restart receive function, if not disconnected
            if (e.BytesTransferred > 0 && e.SocketError == SocketError.Success && _clientSocket != null && _clientSocket.Connected)
            {
                StartReceiveAsync();
            }
        }
    }
}
