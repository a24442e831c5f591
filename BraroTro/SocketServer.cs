using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Text;

namespace BraroTro
{
    public class SocketServer
    {
        // Delegates for message handling

        public delegate void NewSocketClientEventHandler(object sender, SocketMessageEventArgs e);
        public event NewSocketClientEventHandler MessageEvent;

        private int _port;
        Socket _serverSocket;
        bool _serverStarted;

        List<Socket> _clients;
        List<Socket> _clientsRemoved;


        public SocketServer(int Port)
        {
            _port = Port;
            _serverStarted = false;
            _clients = new List<Socket>(2);
            _clientsRemoved = new List<Socket>(2);
        }

        public  bool StartServer()
        {
            if (_serverStarted)
                return false;

            _serverSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            IPEndPoint localEndPoint = new IPEndPoint(IPAddress.Any, _port);
            _serverSocket.Bind(localEndPoint);
            _serverSocket.Listen(5);

            // Start listening IncomingConnections
            try
            {
                StartServerAsync();
                _serverStarted = true;
                return true;
            }
            catch (Exception)
            {
                StopServer();
                throw;
            }
        }

        public  void StopServer()
        {
            // Stop IncomingConnectionListener
            try
            {
                if (_serverSocket.Connected)
                {
                    _serverSocket.Shutdown(SocketShutdown.Both);
                }
                _serverSocket.Close(2);
            }
            catch
            {
                // This is not a good place to throw an exception
                // Work is done is the "finally" block
            }
            finally
            {
                _serverSocket = null;
                _serverStarted = false;
            }
        }

        public  bool SendMessage(string Message)
        {
            if (!_serverStarted)
                return false;

            if (_clients.Count == 0)
                return false;
            
            if (!Monitor.TryEnter(_serverSocket, 1000))
                return false;

            try
            {
                // Add "\r\n" as message delimiter to be able to send the message in packets
                Message += "\r\n";

                foreach (Socket s in _clients)
                {
                    try
                    {
                        // Verify connection, if closed, remove client from list
                        if (s.Connected)
                        {
                            byte[] buffer = Encoding.UTF8.GetBytes(Message);
                            s.Send(buffer, buffer.Length, SocketFlags.None);
                        }
                        else
                        {

                            s.Shutdown(SocketShutdown.Both);
                            _clientsRemoved.Add(s);
                        }
                    }
                    catch
                    {
                        s.Shutdown(SocketShutdown.Both);
                        _clientsRemoved.Add(s);
                    }
                }

                // Close closed
                foreach (Socket s in _clientsRemoved)
                {
                    s.Close();
                    _clients.Remove(s);
                }
                _clientsRemoved.Clear();

                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                Monitor.Exit(_serverSocket);
            }
        }

        #region "Server Async"

        // Listen to incoming connections
        private void StartServerAsync()
        {
            SocketAsyncEventArgs socketAsyncEventArgs = new SocketAsyncEventArgs();
            // Wait for incoming connection (the handler before the call: the connection may come before the call returns)
            socketAsyncEventArgs.Completed += new EventHandler<SocketAsyncEventArgs>(ServerSocketAsyncEvent_Completed);

            if (!_serverSocket.AcceptAsync(socketAsyncEventArgs))
            {
                // Socket operation completed synchronously. Method won't be called again
                ServerSocketAsyncEvent_Completed(this, socketAsyncEventArgs);
            }
                
        }

        private void ServerSocketAsyncEvent_Completed(object sender, SocketAsyncEventArgs e)
        {
            byte[] buffer = new byte[256];
            Socket socket = null;
            try
            {
                socket = e.AcceptSocket;

                // Flush received data
                string receivedResponse = string.Empty;
                while (socket.Available > 0)
                {
                    int bytesRead = socket.Receive(buffer, 0, buffer.Length, SocketFlags.None);
                    receivedResponse += Encoding.UTF8.GetString(buffer, 0, bytesRead);
                }

                byte[] accepted = Encoding.UTF8.GetBytes("accepted\r\n");
                socket.Send(accepted, SocketFlags.None);

                _clients.Add(socket);
                new Thread(() => ReceiveMessages(socket, receivedResponse)) { IsBackground = true }.Start();

                StartServerAsync();     // Start a new connection
            }
            catch
            {
                if (_serverStarted)     // Not called by StopServer() 
                    throw;
            }
        }

        // Lines sent by a client (commands of the monitor) are raised as MessageEvent
        private void ReceiveMessages(Socket client, string received)
        {
            byte[] buffer = new byte[1024];
            try
            {
                int bytesRead = 0;
                do
                {
                    received += Encoding.UTF8.GetString(buffer, 0, bytesRead);
                    int end;
                    while ((end = received.IndexOf("\r\n")) >= 0)
                    {
                        string message = received.Substring(0, end);
                        received = received.Substring(end + 2);
                        if (message.StartsWith("listen"))   // the client's greeting has no delimiter
                            message = message.Substring(6);
                        if (message != string.Empty && MessageEvent != null)
                            MessageEvent(this, new SocketMessageEventArgs(message, client));
                    }
                }
                while ((bytesRead = client.Receive(buffer, 0, buffer.Length, SocketFlags.None)) > 0);
            }
            catch
            {
                // connection closed
            }
        }

        #endregion

    }

    public class SocketMessageEventArgs : EventArgs
    {
        public string Message { get; set; }
        public Socket Client { get; set; }

        public SocketMessageEventArgs(string Message)
        {
            this.Message = Message;
            Client = null;
        }

        public SocketMessageEventArgs(string Message, Socket Client)
        {
            this.Message = Message;
            this.Client = Client;
        }
    }
}
