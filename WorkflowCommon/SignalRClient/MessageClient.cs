using System;
using System.Text;
using BraroTro;
using WorkflowData;

namespace WorkflowCommon.SignalRClient
{
    /// <summary>
    /// Verbindung des Dienst Monitors zum Workflow+ Dienst über BraroTro.SocketClient.
    /// Jede Nachricht ist eine Zeile "Typ|Daten", die Daten Base64 (UTF-8; Objekte als XML).
    /// </summary>
    public class MessageClient : IDisposable
    {
        public const string TypeMessage = "Message";
        public const string TypeProgress = "Progress";
        public const string TypeWorker = "Worker";
        public const string TypeWorkflowInfo = "WorkflowInfo";
        public const string CommandGetWorkflowInfo = "GetWorkflowInfo";
        public const string CommandGetMobileDeviceStateInfo = "GetMobileDeviceStateInfo";

        public delegate void MessageEventHandler(string message);
        public delegate void ProgressMessageDataEventHandler(ProgressMessageData data);
        public delegate void WorkerDataEventHandler(WorkerMessageData data);
        public delegate void WorkflowInfoEventHandler(WorkflowInfoList data);

        public event MessageEventHandler MessageEvent;
        public event ProgressMessageDataEventHandler ProgressMessageEvent;
        public event WorkerDataEventHandler WorkerDataEvent;
        public event WorkflowInfoEventHandler WorkflowInfoEvent;

        private SocketClient _client;

        public MessageClient(bool mobileForms)
        {
        }

        public bool Start(string server, int port)
        {
            _client = new SocketClient(server, port);
            if (!_client.StartListener())
            {
                return false;
            }
            _client.MessageEvent += Client_MessageEvent;
            return true;
        }

        public void GetWorkflowInfo()
        {
            SendCommonData(CommandGetWorkflowInfo, string.Empty);
        }

        public void GetMobileDeviceStateInfo()
        {
            SendCommonData(CommandGetMobileDeviceStateInfo, string.Empty);
        }

        public void SendCommonData(string name, string data)
        {
            _client.SendMessage(Encode(name, data));
        }

        public void Dispose()
        {
            if (_client != null)
            {
                _client.MessageEvent -= Client_MessageEvent;
                _client.StopListener();
                _client = null;
            }
        }

        /// <summary>
        /// Zeile "Typ|Daten" für den Socket
        /// </summary>
        public static string Encode(string type, string data)
        {
            return type + "|" + Convert.ToBase64String(Encoding.UTF8.GetBytes(data ?? string.Empty));
        }

        public static string Decode(string line, out string type)
        {
            int p = line.IndexOf('|');
            type = p < 0 ? line : line.Substring(0, p);
            return p < 0 ? string.Empty : Encoding.UTF8.GetString(Convert.FromBase64String(line.Substring(p + 1)));
        }

        private void Client_MessageEvent(object sender, SocketMessageEventArgs e)
        {
            if (e.Message == string.Empty || e.Message == "accepted")
            {
                return;
            }

            string type;
            string data = Decode(e.Message, out type);
            switch (type)
            {
                case TypeMessage:
                    MessageEvent?.Invoke(data);
                    break;
                case TypeProgress:
                    ProgressMessageEvent?.Invoke((ProgressMessageData)Utility.DeserializeObject(data, typeof(ProgressMessageData)));
                    break;
                case TypeWorker:
                    WorkerDataEvent?.Invoke((WorkerMessageData)Utility.DeserializeObject(data, typeof(WorkerMessageData)));
                    break;
                case TypeWorkflowInfo:
                    WorkflowInfoEvent?.Invoke((WorkflowInfoList)Utility.DeserializeObject(data, typeof(WorkflowInfoList)));
                    break;
            }
        }
    }
}
