using System;
using System.Threading;
using System.Windows.Forms;
using BraroTro;
using WorkflowCommon;
using WorkflowCommon.SettingsForm;
using WorkflowCommon.SignalRClient;
using WorkflowData;
using WorkflowEngineNS;

namespace WorkflowPlus
{
    /// <summary>
    /// Start von Workflow+: "service" (was der Windows Dienst "WorkflowPlus Service" tat), "settings", "monitor"
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            string verb = args.Length > 0 ? args[0].ToLower() : string.Empty;
            switch (verb)
            {
                case "service":
                    CMain.ReadConfig();
                    PluginHelper.InstallPlugins(true);   // heruntergeladene und entfernte Plugins beim Programmstart
                    RunService();
                    return 0;

                case "settings":
                    CMain.ReadConfig();
                    PluginHelper.InstallPlugins(true);
                    Application.EnableVisualStyles();
                    var settings = new frmSettings2(frmSettings2.SettingsModeEnum.Engine, frmSettings2.SettingsTabEnum.MainSettings, string.Empty);
                    settings.SaveSettingsEvent += CMain.SaveConfig;
                    Application.Run(settings);
                    return 0;

                case "monitor":
                    CMain.ReadConfig();
                    Application.EnableVisualStyles();
                    Application.Run(new frmServiceMonitor());
                    return 0;

                default:
                    Console.WriteLine("Aufruf: WorkflowPlus.exe service | settings | monitor");
                    return 1;
            }
        }

        /// <summary>
        /// Engine starten, ihre Meldungen auf die Konsole schreiben und an die Monitore senden, bis ServiceStop oder Ctrl+C
        /// </summary>
        private static void RunService()
        {
            var stopped = new ManualResetEvent(false);
            var server = new SocketServer(Settings.MessageServerPort);
            var engine = new WorkflowEngine();

            engine.DebugEvent += (sender, e) =>
            {
                if (e.MessageType != MessageTypeEnum.Debug || Settings.LogAllMessages)
                {
                    Console.WriteLine("{0:dd.MM.yyyy HH:mm:ss} {1}: {2}", DateTime.Now, e.WorkflowName, e.Message);
                }
                server.SendMessage(MessageClient.Encode(MessageClient.TypeMessage, $"{e.WorkflowName}: {e.Message}"));
            };
            string loaded = string.Empty;
            engine.WorkflowInfoEvent += list =>
            {
                string names = string.Join(", ", list.ConvertAll(w => w.WorkflowName));
                if (names != loaded)
                {
                    loaded = names;
                    Console.WriteLine("{0:dd.MM.yyyy HH:mm:ss} Workflows: {1}", DateTime.Now, names);
                }
                server.SendMessage(MessageClient.Encode(MessageClient.TypeWorkflowInfo, Utility.SerializeObject(list)));
            };
            engine.ProgressEvent += (sender, e) => server.SendMessage(MessageClient.Encode(MessageClient.TypeProgress,
                Utility.SerializeObject(new ProgressMessageData(e.WorkflowName, e.TriggerName, e.Progress, e.MaxValue, e.StartTime))));
            engine.WorkerInfoEvent += (sender, e) => server.SendMessage(MessageClient.Encode(MessageClient.TypeWorker,
                Utility.SerializeObject(new WorkerMessageData(e.WorkflowName, e.Text))));
            engine.ServiceStop += (sender, e) => stopped.Set();

            // Befehle der Monitore
            server.MessageEvent += (sender, e) =>
            {
                string command;
                string data = MessageClient.Decode(e.Message, out command);
                switch (command)
                {
                    case MessageClient.CommandGetWorkflowInfo:
                        engine.SendWorkflowInfoToMonitor();
                        break;
                    case MessageClient.CommandGetMobileDeviceStateInfo:
                        server.SendMessage(MessageClient.Encode(MessageClient.TypeMessage, $"#MobileDeviceState:{MobileDeviceInfoList.LoadDeviceList().Count}"));
                        break;
                    case "WorkflowCommand":
                        string[] split = data.Split(';');
                        if (split[0] == "break" && split.Length > 1)
                        {
                            Console.WriteLine("{0:dd.MM.yyyy HH:mm:ss} Abbruch von {1} durch den Monitor", DateTime.Now, split[1]);
                            engine.BreakWorkflow(split[1]);
                        }
                        break;
                }
            };
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stopped.Set();
            };

            server.StartServer();
            Console.WriteLine("Workflow+ Dienst gestartet: {0}, Monitor-Port {1}", Settings.WorkingDirectory, Settings.MessageServerPort);
            engine.Start();
            stopped.WaitOne();

            engine.Stop();
            server.StopServer();
            Console.WriteLine("Workflow+ Dienst beendet");
        }
    }
}
