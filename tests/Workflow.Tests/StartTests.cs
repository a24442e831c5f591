using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WorkflowCommon.Controls;
using System.Threading;
using BraroTro;
using WorkflowCommon;
using WorkflowData;
using Xunit;

namespace Workflow.Tests
{
    /// <summary>
    /// The program as a user starts it: WorkflowPlus.exe with its settings in the registry (CMain).
    /// </summary>
    public class StartTests
    {
        /// <summary>Settings for the service: a working directory with the BüroPlus stand-in's data and a free monitor port.</summary>
        internal static void ConfigureService()
        {
            CMain.ReadConfig();
            EngineTests.Folder = TestFiles.NewFolder();
            TestFiles.BueroPlus(EngineTests.Folder);
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            Settings.MessageServerPort = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Settings.ServerName = "127.0.0.1";
            CMain.SaveConfig();
        }

        internal class Service : IDisposable
        {
            public readonly Process Process;
            public readonly BlockingCollection<string> Lines = new BlockingCollection<string>();

            public Service()
            {
                string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WorkflowPlus.exe");
                bool mono = Utility.IsMono;
                var info = new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : string.Empty) + "service")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                };
                Process = Process.Start(info);
                Process.OutputDataReceived += (s, e) => { if (e.Data != null) Lines.Add(e.Data); };
                Process.BeginOutputReadLine();
            }

            public string WaitFor(string text)
            {
                string line;
                while (Lines.TryTake(out line, 30000))
                {
                    if (line.Contains(text)) return line;
                }
                throw new TimeoutException("Keine Ausgabe mit " + text);
            }

            public void Dispose()
            {
                if (!Process.HasExited) Process.Kill();
            }
        }

        [Fact]
        public void ServiceLoadsWorkflowsReachesBueroPlusAndStopsWithoutLicence()
        {
            ConfigureService();
            DateTime start = DateTime.Now.AddSeconds(-1);
            string ran = Path.Combine(EngineTests.Folder, "ran.txt");
            string due = EngineTests.SaveWorkflow(new Trigger { TriggerType = DataTypeEnum.Time }, new Worker { Script = $"FileWriteText(\"{ran.Replace("\\", "\\\\")}\", \"x\")" });
            string later = EngineTests.SaveWorkflow(new Trigger { TriggerType = DataTypeEnum.Time, NextExecution = DateTime.Now.AddDays(1) }, new Worker { Script = "Sleep(1)" });

            using (var service = new Service())
            {
                service.WaitFor("Com Activ Initialisiert");
                string loaded = service.WaitFor("Workflows:");
                Assert.Contains(Path.GetFileName(due), loaded);
                Assert.Contains(Path.GetFileName(later), loaded);
                service.WaitFor("Workflow+ Dienst beendet");
                Assert.True(service.Process.WaitForExit(10000));
            }
            Assert.NotEmpty(Utility.GetEventLogEntries(DateTime.Now, "Lizenzkey ungültig oder abgelaufen", start));
            Assert.False(File.Exists(ran));
        }

        [Fact]
        public void MonitorShowsTheServicesMessagesAndWorkflowsAndSendsBreak()
        {
            ConfigureService();
            Settings.ServiceLifeSignIntervalSec = 1;
            CMain.SaveConfig();
            string file = EngineTests.SaveWorkflow(new Trigger { Title = "Morgen", TriggerType = DataTypeEnum.Time, NextExecution = DateTime.Now.AddDays(1) }, new Worker { Script = "Sleep(1)" });
            string name = Path.GetFileName(file);

            using (var service = new Service())
            using (var dialogs = new Windows.Dialogs())
            using (var monitor = new frmServiceMonitor())   // a failed test leaves no monitor that reconnects in later tests
            {
                service.WaitFor("Workflows:");
                monitor.Show();
                var flags = BindingFlags.Instance | BindingFlags.NonPublic;
                var cards = (UCWorkflowInfoList)typeof(frmServiceMonitor).GetField("ucWorkflowInfoList", flags).GetValue(monitor);
                var info = Windows.Find<RichTextBox>(monitor, "txtInfo");
                Windows.Pump(() => cards.Controls.Find("flowLayoutPanel1", true).Single().Controls.Count > 0 && info.Text.Contains("LifeSign"));

                UCWorkflowInfo card = cards.Controls.Find("flowLayoutPanel1", true).Single().Controls.OfType<UCWorkflowInfo>().Single();
                Assert.Equal(name, card.WorkflowName);
                Assert.Contains("LifeSign (1s)", info.Text);
                Assert.Equal("0", Windows.Find<Label>(monitor, "lblDeviceCount").Text);
                Assert.Empty(dialogs.Texts);

                // "break" on the card (offered while the workflow runs) reaches the service
                typeof(frmServiceMonitor).GetMethod("ucWorkflowInfoList_WorkflowCommand", flags).Invoke(monitor, new object[] { card, "break" });
                Assert.Contains(name, service.WaitFor("durch den Monitor"));
                monitor.Close();
            }
        }
    }
}
