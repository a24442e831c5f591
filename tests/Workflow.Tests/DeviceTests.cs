using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using WorkflowData;
using WorkflowEngineNS;
using Xunit;

namespace Workflow.Tests
{
    /// <summary>Serial port, clipboard and printing functions, run by the interpreter behind the licence gate.</summary>
    public class DeviceTests
    {
        private static string Out(string name) => Path.Combine(EngineTests.Folder, name).Replace("\\", "\\\\");

        private static List<MessageEventArgs> Run(string script) =>
            EngineTests.Run(EngineTests.SaveWorkflow(new Trigger { TriggerType = DataTypeEnum.Time }, new Worker { Title = "Gerät", Script = script }));

        [Fact]
        public void SerialPortNumberReachesThePseudoTerminalThatMonoCannotDriveAsPort()
        {
            EngineTests.BehindLicenceGate();
            // Mono opens the port name COM47 as a path, relative to the current directory: there a link to a socat pty.
            // Mono opens it and sets its line, then fails on the modem-line ioctl (DTR) a pty lacks: the port stays closed.
            string link = Path.Combine(Environment.CurrentDirectory, "COM47");
            var socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={link} pty,raw,echo=0") { UseShellExecute = false });
            try
            {
                for (int i = 0; i < 50 && !File.Exists(link); i++) Thread.Sleep(100);
                Assert.True(File.Exists(link));
                string script = $@"Declare r as String
r = SerialPortOpen(47, 9600, ""N"", 8, ""1"") + "";"" + SerialPortIsOpen(47) + "";"" + SerialPortWrite(47, ""x"")
r = r + "";"" + SerialPortBytesInBuffer(47) + "";"" + SerialPortRead(47) + "";"" + SerialPortClose(47)
FileWriteText(""{Out("serial.txt")}"", r)
SerialPortWrite(47)";

                List<MessageEventArgs> messages = Run(script);

                Assert.Equal("False;False;False;0;;False", File.ReadAllText(Path.Combine(EngineTests.Folder, "serial.txt")));
                Assert.Contains(messages, m => m.Message.StartsWith("Fehler beim Öffnen von COM47: ") && m.Message.IndexOf("ioctl", StringComparison.OrdinalIgnoreCase) > 0);
                Assert.Contains(messages, m => m.Message.StartsWith("Fehler beim Lesen von Daten auf COM47"));
                Assert.Contains(messages, m => m.Message.Contains("Zeile 5") && m.Message.Contains("Ungültige Anzahl Parameter in Funktionsaufruf"));
            }
            finally
            {
                socat.Kill();
                socat.WaitForExit();
                File.Delete(link);
            }
        }

        [Fact]
        public void ClipboardGivesBackTheTextOnTheEnginesWorkflowThread()
        {
            EngineTests.BehindLicenceGate();
            string script = $@"ClipboardSetText(""Grüße aus Workflow+"")
FileWriteText(""{Out("clip.txt")}"", ClipboardGetText())
ClipboardSetText(""a"", ""b"")";
            List<MessageEventArgs> messages = null;

            // as WorkflowEngine.StartWorkflow does: a thread of its own, apartment left as it comes
            var thread = new Thread(() => messages = Run(script));
            thread.Start();
            Assert.True(thread.Join(60000));

            Assert.Equal("Grüße aus Workflow+", File.ReadAllText(Path.Combine(EngineTests.Folder, "clip.txt")));
            Assert.Contains(messages, m => m.Message.Contains("Zeile 3") && m.Message.Contains("Ungültige Anzahl Parameter in Funktionsaufruf"));
        }

        [Fact]
        public void PrintDirectSendsTheFileBytesToThePrintersAddressAndPort()
        {
            EngineTests.BehindLicenceGate();
            byte[] job = { 0x1B, (byte)'E', (byte)'R', (byte)'E', 0x00, 0xC4, 0xFF, 0x0C };
            File.WriteAllBytes(Path.Combine(EngineTests.Folder, "job.prn"), job);
            var printer = new TcpListener(IPAddress.Loopback, 0);
            printer.Start();
            try
            {
                int port = ((IPEndPoint)printer.LocalEndpoint).Port;
                string script = $@"If PrintDirect(""{Out("job.prn")}"", ""127.0.0.1:{port}"") and not PrintDirect(""{Out("fehlt.prn")}"", ""127.0.0.1:{port}"") Then
  FileWriteText(""{Out("printed.txt")}"", ""ja"")
EndIf";

                List<MessageEventArgs> messages = Run(script);

                Assert.True(printer.Pending());
                using (TcpClient client = printer.AcceptTcpClient())
                using (var received = new MemoryStream())
                {
                    client.GetStream().CopyTo(received);
                    Assert.Equal(job, received.ToArray());
                }
                Assert.False(printer.Pending());
                Assert.True(File.Exists(Path.Combine(EngineTests.Folder, "printed.txt")));
                Assert.Contains(messages, m => m.Message == "File nicht vorhanden");
            }
            finally
            {
                printer.Stop();
            }
        }
    }
}
