using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BpApplication;
using WorkflowData;
using WorkflowEngineNS;
using Xunit;

namespace Workflow.Tests
{
    /// <summary>
    /// The BüroPlus functions and the BüroPlus table trigger run by the engine behind the licence gate
    /// (EngineTests) against the BüroPlus stand-in on a copy of Data/Bp: company "Muster",
    /// clients "Haupt" (main connection) and "Filiale" (connection "Filiale").
    /// </summary>
    public class BueroPlusFunctionTests : IDisposable
    {
        private readonly string _mandPfad;

        public BueroPlusFunctionTests()
        {
            EngineTests.BehindLicenceGate();
            TestFiles.BueroPlus(EngineTests.Folder);
            _mandPfad = Path.Combine(EngineTests.Folder, "BpNexT", "Muster", "Haupt");
        }

        public void Dispose()
        {
            BPApplication.ReleaseBpApp();
        }

        private static string Out(string name) => Path.Combine(EngineTests.Folder, name).Replace("\\", "\\\\");

        /// <summary>Runs the script as the one worker of a time trigger and returns what it wrote to out.txt.</summary>
        private static string RunScript(string script, List<MessageEventArgs> messages = null)
        {
            string file = EngineTests.SaveWorkflow(new Trigger { TriggerType = DataTypeEnum.Time }, new Worker { Title = "BüroPlus", Script = script });
            List<MessageEventArgs> seen = EngineTests.Run(file);
            messages?.AddRange(seen);
            string result = Path.Combine(EngineTests.Folder, "out.txt");
            Assert.True(File.Exists(result), string.Join("\n", seen.Where(m => m.MessageType == MessageTypeEnum.Error).Select(m => m.Message)));
            return File.ReadAllText(result);
        }

        private string Protokoll() => File.ReadAllText(Path.Combine(_mandPfad, "Protokoll.txt"));

        [Fact]
        public void RecordsAreReadWrittenCountedLoopedOverARangeAndCopied()
        {
            string script = $@"Declare t as DataTable
Declare namen as String
Declare anzahl as Integer
anzahl = GetRecordCount(""Adressen"")
SetTableValue(""Adressen.Ort"", ""Potsdam"")
t = GetTableAsDataTable(""Adressen"", ""Nr"", ""AdrNr"", ""10002"", ""AdrNr, Na1"")
GetTableRange(""Adressen"", ""Nr"", ""AdrNr"", ""10001"", ""10002"")
Loop(""Adressen"")
  namen = namen + GetTableValue(""Adressen.Na1"") + "";""
EndLoop
FileWriteText(""{Out("out.txt")}"", anzahl + ""|"" + namen + ""|"" + DataTableGetValue(t, ""Na1"", 0) + ""|"" + AddressCopy(""10001"", """", ""Filiale"", false) + ""|"" + RecordCopy(""Artikel"", 2, ""Filiale"") + ""|"" + RecordCopy(""Anschriften"", 2, ""Filiale"", """", """", """", ""AdrNrAnsNr"", ""AdrNr"", ""50000"", ""AnsNr"", 3))";

            Assert.Equal("3|Müller GmbH;Schmidt KG;|Schmidt KG|50000|1|3", RunScript(script));
            BPDataset address = BPApplication.GetDataset("Adressen");
            Assert.True(address.SetFilter("Nr", "AdrNr", "10001"));
            Assert.Equal("Potsdam", address.GetValueString("Ort"));
            BPDataset copy = BPApplication.GetDataset("Filiale:Adressen");
            Assert.True(copy.SetFilter("Nr", "AdrNr", "50000"));
            Assert.Equal("Müller GmbH", copy.GetValueString("Na1"));
            BPDataset anschriften = BPApplication.GetDataset("Filiale:Anschriften");
            anschriften.SetRangeFilter("AdrNrAnsNr", "AdrNr", "50000");
            Assert.Equal(2, anschriften.RecordCount);
            Assert.Equal("Anna Müller", BPApplication.GetDataset("Filiale:Ansprechpartner").GetValueString("Na"));
            Assert.Equal("A002", BPApplication.GetDataset("Filiale:Artikel").GetValueString("ArtNr"));
        }

        [Fact]
        public void NumbersLookupsAndLoginAreAnswered()
        {
            string script = $@"FileWriteText(""{Out("out.txt")}"", GetNextAddressNumber("""", ""10001"") + ""|"" + GetNextArticleNumber(""Filiale"", ""A001"") + ""|"" + GetArtNrByBarcode(""4000000000024"") + ""|"" + GetArtNrByBarcode(""4000000000099"") + ""|"" + DateTimeFormat(GetArbeitsdatum(), ""yyyy-MM-dd"") + ""|"" + GetBueroPlusLoginInfo(""Mandant"", ""Filiale"") + ""|"" + GetBueroPlusMandant() + ""|"" + GetBueroPlusUser())";

            Assert.Equal($"10003|A001|A002||{DateTime.Now:yyyy-MM-dd}|Filiale|Haupt|Admin", RunScript(script));
        }

        [Fact]
        public void DocumentsGetPositionsDiscountAndACopy()
        {
            string script = $@"Declare beleg as String
Declare beleg2 as String
Declare kopie as String
Declare ok as String
beleg = VorgangAdd(""10001"", 1)
beleg2 = VorgangAdd2(""10002"", 2, """", XmlElementCreate(""<Vorgang><GebuchtKz>1</GebuchtKz></Vorgang>""))
ok = VorgangPositionAdd(beleg, ""A001"", 5) + "","" + VorgangPositionAdd2(beleg, ""A002"", 2.5, ""Stk"", """") + "","" + VorgangPositionAdd(beleg2, ""A001"", 1, ""Stk"", XmlElementCreate(""<Pos><RabSz>3</RabSz></Pos>""))
ok = ok + "","" + VorgangPositionSetRabatt(beleg, 2, 10) + "","" + VorgangPositionStueckliste(beleg, 1, ""Aufloesen"")
kopie = VorgangCopy(beleg, 3)
FileWriteText(""{Out("out.txt")}"", beleg + ""|"" + beleg2 + ""|"" + ok + ""|"" + kopie)";

            Assert.Equal("100018|100019|True,True,True,True,False|100020", RunScript(script));
            BPDataset vorgang = BPApplication.GetDataset("Vorgang");
            Assert.True(vorgang.SetFilter("BelegNr", "BelegNr", "100019"));
            Assert.True(vorgang.GetValueBoolean("GebuchtKz"));
            Assert.True(vorgang.SetFilter("BelegNr", "BelegNr", "100020"));
            Assert.Equal(3, vorgang.GetValueInteger("Art"));
            BPDataset positions = BPApplication.GetDataset("VorgangPosition");
            positions.SetRangeFilter("Nr", "BelegNr", "100020");
            Assert.Equal(2, positions.RecordCount);
            positions.FetchLast();
            Assert.Equal(new object[] { "A002", 2.5, "Stk", 10.0 }, new object[] { positions.GetValueString("ArtNr"), positions.GetValueFloat("Mge"), positions.GetValueString("Einh"), positions.GetValueFloat("RabSz") });
            positions.SetRangeFilter("Nr", "BelegNr", "100019");
            Assert.Equal(3, positions.GetValueFloat("RabSz"));
        }

        [Fact]
        public void PrintsImportsExportsLogsArchivesAndCallsBueroPlus()
        {
            string layout = Path.Combine(EngineTests.Folder, "Adressen.lay");
            File.WriteAllText(layout, "Layout");
            string link = Path.Combine(EngineTests.Folder, "link.sh");
            File.WriteAllText(link, $"#!/bin/sh\ntouch '{Path.Combine(EngineTests.Folder, "link.txt")}'\n");
            System.Diagnostics.Process.Start("chmod", "+x " + link).WaitForExit();
            string script = $@"Declare t as DataTable
Declare ok as String
ok = Print(""Adressen"", ""Liste"", ""Ad"", ""AdrDr"", ""Nr"", ""AdrNr"", ""10001"", ""10002"") + "","" + PrintVorgang(""Rechnung"") + "","" + PrintVorgang2(""Lieferschein"", """", 30)
ok = ok + "","" + ExportBueroPlus(""Ad"", ""Export"", ""{Out("Adressen.lay")}"") + "","" + ImportBueroPlus(""Ad"", ""Import"", ""{Out("Adressen.lay")}"")
ok = ok + "","" + ProtokollEintrag(""Import fertig"", ""Workflow"", 2, false) + "","" + Benutzernachricht(""Bitte Preise prüfen"", 0, false)
ok = ok + "","" + MoveFromToArchiv(""Adressen"", ""Nr"", ""AdrNr"", ""10002"") + "","" + CopyFromToArchiv(""Artikel"", ""Nr"", ""ArtNr"", ""A001"")
t = ModificationMonitorGet("""", ""Adressen"", ""Adressen"", ""Test"", ""AdrNr,Na1"")
ok = ok + "","" + DataTableRowCount(t) + "","" + BueroPlusFunctionCall(""GetAdress"", ""Adressen"", ""10001"") + "","" + BpRefLink(""{Out("link.sh")}"")
FileWriteText(""{Out("out.txt")}"", ok)";

            Assert.Equal("True,True,True,True,True,True,True,True,True,0,,True", RunScript(script));
            string log = Protokoll();
            Assert.Contains("Vorschau\tAd\tAdrDr\tListe\tAdressen\t1,2", log);
            Assert.Contains("Vorschau\tAu\tVogDrVorgang\tRechnung\tVorgang\t1", log);
            Assert.Contains("Vorschau\tAu\tVogDrVorgang\tLieferschein\tVorgang\t1", log);
            Assert.Contains("Export\tAd\tExport\t" + layout, log);
            Assert.Contains("Import\tAd\tImport\t" + layout, log);
            Assert.Contains("Import fertig", log);
            Assert.Contains("Bitte Preise prüfen", log);
            Assert.Contains("Funktion\t[GetAdress]|Adressen|[10001]", log);
            Assert.False(BPApplication.GetDataset("Adressen").SetFilter("Nr", "AdrNr", "10002"));
            Assert.Contains("\"10002\"", File.ReadAllText(Path.Combine(_mandPfad, "Archiv", "Adressen.xml")));
            Assert.Contains("\"A001\"", File.ReadAllText(Path.Combine(_mandPfad, "Archiv", "Artikel.xml")));
            Assert.True(System.Threading.SpinWait.SpinUntil(() => File.Exists(Path.Combine(EngineTests.Folder, "link.txt")), 10000));
        }

        [Fact]
        public void BookingsAndPaymentsReachBueroPlus()
        {
            string script = $@"Declare id as Integer
Declare ok as String
id = BuchungErstellen(1, ""FiBu"", XmlElementCreate(""<Buchung><Text>Miete</Text></Buchung>""))
ok = id + "","" + BuchungBuchen(1, ""FiBu"", id) + "","" + OffenerPostenAusgleich(""Vorgang"", 100, ""EUR"", 2, false, true, false, ""2024-06-30"")
ok = ok + "","" + ZahlungsverkehrAuftragBuchen(true, false) + "","" + ZahlungsverkehrFibuBuchen(true, true, 1) + "","" + ZahlungsverkehrOnlineAktualisieren(""10010010"", ""123456"", 1, ""2024-06-01"", ""2024-06-30"", """", """", true)
FileWriteText(""{Out("out.txt")}"", ok)";

            Assert.Equal("1,True,True,False,False,True", RunScript(script));
            Assert.Equal("Miete", BPApplication.GetDataset("Buchungen").GetValueString("Text"));
            string log = Protokoll();
            Assert.Contains("Buchen\tFiBu\t1\t1", log);
            Assert.Contains("OP-Ausgleich\tVorgang\t1\t100\tEUR\t2\t2024-06-30", log);
            Assert.Contains("Zahlungsverkehr\tAuftrag", log);
            Assert.Contains("Zahlungsverkehr\tFiBu 1", log);
            Assert.Contains("Banking\t10010010\t123456\t1\t2024-06-01\t2024-06-30", log);
        }

        [Fact]
        public void TableTriggerRunsTheWorkerPerRecordOfTheRangeAndWritesChangesBack()
        {
            // Vorgang 100017 and its copy are of 2024-05-02, a Vorgang of today lies outside LastExecutionDate .. NowDate-1
            var bp = new BPApplication();
            string copy = bp.VorgangCopy(string.Empty, "100017", string.Empty, -1, false);
            string today = bp.VorgangAdd(string.Empty, "10001", 1, null);
            var trigger = new Trigger
            {
                TriggerType = DataTypeEnum.NextTable, TriggerElement = "Vorgang", FilterIndex = "Dat", FilterField = "Dat",
                FilterMinValue = "LastExecutionDate", FilterMaxValue = "NowDate-1", LastExecution = new DateTime(2024, 5, 1)
            };
            string script = $@"FileWriteText(""{Out("out.txt")}"", GetTableValue(""Vorgang.BelegNr"") + "";"", true)
SetTableValue(""Vorgang.Art"", 4)";

            EngineTests.Run(EngineTests.SaveWorkflow(trigger, new Worker { Title = "Vorgang", Script = script }));

            Assert.Equal("100017;" + copy + ";", File.ReadAllText(Path.Combine(EngineTests.Folder, "out.txt")));
            BPDataset vorgang = BPApplication.GetDataset("Vorgang");
            Assert.True(vorgang.SetFilter("BelegNr", "BelegNr", "100017"));
            Assert.Equal(4, vorgang.GetValueInteger("Art"));
            Assert.Equal("Admin", vorgang.GetValueString("AendBzr"));
            Assert.True(vorgang.SetFilter("BelegNr", "BelegNr", copy));
            Assert.Equal(4, vorgang.GetValueInteger("Art"));
            Assert.True(vorgang.SetFilter("BelegNr", "BelegNr", today));
            Assert.Equal(1, vorgang.GetValueInteger("Art"));
        }

        [Fact]
        public void UnknownTableAndMissingRecordTakeTheFunctionsErrorPath()
        {
            var messages = new List<MessageEventArgs>();
            string script = $@"FileWriteText(""{Out("out.txt")}"", MoveFromToArchiv(""Lieferscheine"", ""Nr"", ""Nr"", ""1"") + "","" + CopyFromToArchiv(""Artikel"", ""Nr"", ""ArtNr"", ""X999"") + "","" + RecordCopy(""Artikel"", 99, ""Filiale"") + "","" + BuchungBuchen(1, ""FiBu"", 99))";

            Assert.Equal("False,False,-1,False", RunScript(script, messages));
            Assert.Contains(messages, m => m.MessageType == MessageTypeEnum.Error && m.Message.Contains("Tabelle 'Lieferscheine' nicht vorhanden"));
            Assert.Contains(messages, m => m.MessageType == MessageTypeEnum.Error && m.Message == "Datensatz nicht gefunden");

            // a table trigger on an unknown table is aborted and put off
            var trigger = new Trigger { Title = "Lieferscheine", TriggerType = DataTypeEnum.NextTable, TriggerElement = "Lieferscheine", FilterIndex = "Nr", FilterField = "Nr", FilterMinValue = "1", FilterMaxValue = "9" };
            string file = EngineTests.SaveWorkflow(trigger, new Worker { Title = "Nie", Script = $"FileWriteText(\"{Out("nie.txt")}\", \"x\")" });
            messages = EngineTests.Run(file);
            Assert.Contains(messages, m => m.MessageType == MessageTypeEnum.Error && m.Message.Contains("Trigger: Lieferscheine"));
            Assert.False(File.Exists(Path.Combine(EngineTests.Folder, "nie.txt")));
            Assert.True(WorkflowData.Workflow.LoadWorkflow(file).Triggers.Single().NextExecution > DateTime.Now.AddMinutes(30));
        }
    }
}
