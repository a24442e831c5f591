using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WorkflowData;
using WorkflowEngineNS;
using WorkflowEngineNS.Functions;
using Xunit;

namespace Workflow.Tests
{
    /// <summary>
    /// The engine behind the licence gate: there is no key, so the tests stand for a passed check
    /// (FunctionInfo.LicenseDate) and call WorkflowProcess as the engine's timer would after it.
    /// </summary>
    public class EngineTests
    {
        internal static string Folder;

        internal static void BehindLicenceGate()
        {
            FunctionInfo.LicenseDate = new DateTime(2099, 1, 1);
            Folder = TestFiles.NewFolder();
            Settings.WorkingDirectory = Folder;
        }

        /// <summary>A workflow with one trigger and workers chained in the given order, saved as .nwf.</summary>
        internal static string SaveWorkflow(Trigger trigger, params Worker[] workers)
        {
            var wf = new WorkflowData.Workflow { Filename = Path.Combine(Folder, "Test" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".nwf") };
            trigger.IdNextElement = workers[0].IdWorker;
            for (int i = 0; i < workers.Length - 1; i++) workers[i].IdNextElement = workers[i + 1].IdWorker;
            wf.AddTrigger(trigger);
            foreach (Worker w in workers) wf.AddWorker(w);
            wf.SaveWorkflow();
            return wf.Filename;
        }

        internal static List<MessageEventArgs> Run(string file)
        {
            var messages = new List<MessageEventArgs>();
            var process = new WorkflowProcess(file);
            process.DebugEvent += (s, e) => messages.Add(e);
            process.ExecuteWorkflow(true);
            process.Dispose();
            return messages;
        }

        private static string Out(string name) => Path.Combine(Folder, name).Replace("\\", "\\\\");

        [Fact]
        public void ScriptComputesWithBlocksLoopsAndNestedCalls()
        {
            BehindLicenceGate();
            string script = $@"-- Zählen
Declare total as Integer
Declare i as Integer
Declare n as Integer
Declare text as String
For i = 1 To 10
  If i = 4 Then
    ExitFor
  ElseIf i = 2 Then
    total = total + i * 10
  Else
    total = total + i
  EndIf
Next
While(n < 3)
  n = n + 1
WEnd
text = ToUpper(Left(""abcdef"", Length(""xyz""))) + ""-"" + total + ""-"" + n
If not (n = 3 and text Like ""ABC-*"") or text StartsWith ""x"" Then
  text = ""falsch""
EndIf
FileWriteText(""{Out("out.txt")}"", text)";
            Run(SaveWorkflow(new Trigger { TriggerType = DataTypeEnum.Time }, new Worker { Title = "Rechnen", Script = script }));

            Assert.Equal("ABC-24-3", File.ReadAllText(Path.Combine(Folder, "out.txt")));
        }

        [Fact]
        public void ChainedWorkersRunInOrderAndNextExecutionIsWrittenBack()
        {
            BehindLicenceGate();
            var trigger = new Trigger { TriggerType = DataTypeEnum.Time, Interval = 2, IntervalUnit = IntervalUnitEnum.Hours };
            string file = SaveWorkflow(trigger,
                new Worker { Title = "Eins", Script = $"FileWriteText(\"{Out("log.txt")}\", \"eins;\", true)" },
                new Worker { Title = "Zwei", Script = $"FileWriteText(\"{Out("log.txt")}\", \"zwei;\", true)" });

            Run(file);

            Assert.Equal("eins;zwei;", File.ReadAllText(Path.Combine(Folder, "log.txt")));
            Trigger saved = WorkflowData.Workflow.LoadWorkflow(file).Triggers.Single();
            Assert.InRange(saved.NextExecution, DateTime.Now.AddHours(2).AddMinutes(-1), DateTime.Now.AddHours(2));
            Assert.Equal(0, saved.FaultCount);
        }

        [Fact]
        public void ErrorsAreReportedWithLineAndTheErrorScriptRuns()
        {
            BehindLicenceGate();
            var onError = new Worker { Title = "Fehler", Script = $"FileWriteText(\"{Out("error.txt")}\", ExceptionMessage)" };
            var trigger = new Trigger { TriggerType = DataTypeEnum.Time, IdErrorElement = onError.IdWorker, SoftErrorDelay = 7 };
            string file = SaveWorkflow(trigger,
                new Worker { Title = "Unbekannt", Script = "Declare x as Integer\nx = GibtEsNicht(1)" },
                onError);

            List<MessageEventArgs> messages = Run(file);

            Assert.Contains(messages, m => m.LineNumber == 1 && m.Message.Contains("Zeile 2") && m.Message.Contains("Unbekannte Funktion: GibtEsNicht"));
            Assert.Contains("Unbekannte Funktion: GibtEsNicht", File.ReadAllText(Path.Combine(Folder, "error.txt")));
            Trigger saved = WorkflowData.Workflow.LoadWorkflow(file).Triggers.Single();
            Assert.Equal(1, saved.FaultCount);
            Assert.InRange(saved.NextExecution, DateTime.Now.AddMinutes(6), DateTime.Now.AddMinutes(7));

            // a function given a wrong argument count takes its own error path
            messages = Run(SaveWorkflow(new Trigger { TriggerType = DataTypeEnum.Time }, new Worker { Title = "Falsch", Script = "Left(\"abc\")" }));
            Assert.Contains(messages, m => m.LineNumber == 0 && m.Message.Contains("Ungültige Anzahl Parameter in Funktionsaufruf"));
        }

        [Fact]
        public void FileTriggerHandsEachMatchingFileToTheWorker()
        {
            BehindLicenceGate();
            string inbox = Path.Combine(Folder, "eingang");
            Directory.CreateDirectory(inbox);
            File.WriteAllText(Path.Combine(inbox, "a.csv"), "A1;x\nA2;y\n");
            File.WriteAllText(Path.Combine(inbox, "b.csv"), "B1;z\n");
            File.WriteAllText(Path.Combine(inbox, "c.txt"), "nicht;dabei\n");
            var trigger = new Trigger { TriggerType = DataTypeEnum.File, TriggerElement = Path.Combine(inbox, "*.csv"), FileType = FileTypeEnum.CSV, CSVSeparator = ";" };
            string script = $@"FileLoop(""InputFile"")
  FileWriteText(""{Out("seen.txt")}"", FileGetText(""InputFile"", 0) + "","", true)
FileEndLoop";

            Run(SaveWorkflow(trigger, new Worker { Title = "Lesen", Script = script }));

            Assert.Equal("A1,A2,B1,", File.ReadAllText(Path.Combine(Folder, "seen.txt")));
        }

        [Fact]
        public void GlobalsSubScriptsIndexesAndExitScript()
        {
            BehindLicenceGate();
            var helper = new Worker { Title = "Helfer", Script = "g = g * 2\nExitScript\ng = 0" };
            string script = $@"Global g as Integer
Declare a as Array
Declare d as Dictionary
g = 5
ExecuteScript(""Helfer"")
a = Split(""x;y;z"", "";"")
a[1] = ""Y""
d[""k""] = a[MaxIndex(a)]
If GetValueString(NULL, ""leer"") = ""leer"" and d[""k""] <> NULL Then
  FileWriteText(""{Out("globals.txt")}"", g + a[1] + d[""k""])
EndIf";
            string file = SaveWorkflow(new Trigger { TriggerType = DataTypeEnum.Time }, new Worker { Title = "Haupt", Script = script });
            var wf = WorkflowData.Workflow.LoadWorkflow(file);
            wf.AddWorker(helper);
            wf.SaveWorkflow();

            Run(file);

            Assert.Equal("10Yz", File.ReadAllText(Path.Combine(Folder, "globals.txt")));
        }
    }
}
