using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using WorkflowData;
using WorkflowEngineNS;
using Xunit;

namespace Workflow.Tests
{
    /// <summary>
    /// The workflow functions by group, each through a script run by WorkflowProcess behind the licence gate: the right
    /// result on input the test makes, and one harmless mistake taking the function's own error path.
    /// </summary>
    public class FunctionTests
    {
        private static string Dir => EngineTests.Folder;

        /// <summary>Runs the script (with the variables dir = the test folder, and r) as a workflow's worker; returns the messages and what it wrote to out.txt.</summary>
        private static List<MessageEventArgs> Run(string script, out string result, Trigger trigger = null)
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            string file = Path.Combine(Dir, "out.txt");
            script = $"Declare dir as String\nDeclare r as String\ndir = \"{Dir}\"\n{script}";
            List<MessageEventArgs> messages = EngineTests.Run(EngineTests.SaveWorkflow(trigger ?? new Trigger { TriggerType = DataTypeEnum.Time }, new Worker { Title = "Test", Script = script }));
            result = File.Exists(file) ? File.ReadAllText(file) : null;
            return messages;
        }

        /// <summary>The text of a wkhtmltopdf PDF in one font, without spaces: its glyph codes read back through the ToUnicode map.</summary>
        private static string PdfText(string file)
        {
            byte[] bytes = File.ReadAllBytes(file);
            Encoding latin1 = Encoding.GetEncoding(28591);
            string pdf = latin1.GetString(bytes);
            var map = new Dictionary<int, char>();
            foreach (Match m in Regex.Matches(pdf, @"<(\w{4})> <\w{4}> \[([^\]]*)\]"))
            {
                int code = Convert.ToInt32(m.Groups[1].Value, 16);
                foreach (Match u in Regex.Matches(m.Groups[2].Value, @"<(\w{4})>")) map[code++] = (char)Convert.ToInt32(u.Groups[1].Value, 16);
            }
            var text = new StringBuilder();
            foreach (Match s in Regex.Matches(pdf, @"/FlateDecode[^>]*>>\s*stream\r?\n"))
            {
                int start = s.Index + s.Length + 2; // nach dem zlib-Kopf
                string content = new StreamReader(new DeflateStream(new MemoryStream(bytes, start, bytes.Length - start), CompressionMode.Decompress), latin1).ReadToEnd();
                foreach (Match g in Regex.Matches(content, @"<(\w{4})> Tj")) text.Append(map[Convert.ToInt32(g.Groups[1].Value, 16)]);
            }
            return Regex.Replace(text.ToString(), @"\s", string.Empty);
        }

        private static void AssertError(List<MessageEventArgs> messages, string text)
        {
            Assert.Contains(messages, m => m.MessageType == MessageTypeEnum.Error && m.Message.Contains(text));
        }

        [Fact]
        public void StringsAndConversion()
        {
            EngineTests.BehindLicenceGate();
            var messages = Run(@"r = Left(""Hallo"", 2) + Right(""Hallo"", 2) + Substring(""Hallo"", 1, 3) + Length(""äöü"") + Trim(""  t "") + ToLower(""AB"") + ToUpper(""cd"")
r = r + ""|"" + Replace(""aXbx"", ""x"", ""-"") + IndexOf(""abcabc"", ""c"", 3) + Contains(""Hallo"", ""ALL"") + Take(""a,b,c"", "","", 1) + Select(1, ""p"", ""q"") + FillupLeft(""7"", ""0"", 3) + FillupRight(""7"", ""_"", 3)
r = r + ""|"" + RemoveChar(""a"" + cTab + ""b"" + cCrLf, 0, 31, ""."") + StringFormat(""{0}-{1}"", ""x"", 5) + Asc(""A"") + Chr(66) + Split(""x;y"", "";"")[1]
r = r + ""|"" + RegexIsMatch(""abc123"", ""^\w+\d$"") + RegexMatch(""Nr. 4711"", ""\d+"") + RegexMatchCount(""a1b2c3"", ""\d"") + RegexReplace(""a1b2"", ""\d"", ""#"")
r = r + ""|"" + NumberFormat(""1234,5"", ""0.00"") + CheckBit(5, 2) + CheckBit(5, 1) + ConvertIntToBitString(10) + Length(CreateGuid())
FileWriteText(dir + ""/out.txt"", r)
r = StringFormat(""ohne Werte"")", out string result);

            Assert.Equal("Haloall3tabCD|a-b-5Truebq0077__|a.b..x-565By|True47113a#b#|1234.50TrueFalse101036", result);
            AssertError(messages, "Ungültige Anzahl Parameter in Funktionsaufruf");
        }

        [Fact]
        public void VariablesArraysDictionariesAndGetValue()
        {
            EngineTests.BehindLicenceGate();
            var messages = Run(@"Declare a as Array
Declare b as Array
Declare d as Dictionary
Declare e as Dictionary
r = ArrayAdd(a, ""b"") + ArrayAdd(a, ""c"") + ArrayAdd(a, ""a"")
ArraySort(a, ""desc"")
r = r + a[0] + ArrayRemoveAt(a, 0) + ArrayRemoveAt(a, 5) + ArraySearch(a, ""A"") + ArraySearch(a, ""x"", 0, ""Part"")
b = Duplicate(a)
ArrayClear(a)
r = r + ""|"" + MaxIndex(a) + MaxIndex(b) + b[1]
d[""x""] = 1
d[""y""] = ""z""
e = Duplicate(d)
r = r + ""|"" + DictionaryContainsKey(d, ""x"") + DictionaryRemove(d, ""x"") + DictionaryRemove(d, ""x"") + DictionaryGetKeys(d)[0] + DictionaryGetValues(d)[0] + DictionaryClear(d) + MaxIndex(DictionaryGetKeys(d)) + e[""x""]
r = r + ""|"" + HasValue(NULL) + HasValue("""") + GetValueBoolean("""", true) + GetValueInteger(""12"", 0) + GetValueDecimal(""x"", 2.5) + GetValueString(NULL, ""leer"") + DateTimeFormat(GetValueDateTime(NULL, ""2024-02-01""), ""yyyyMMdd"")
FileWriteText(dir + ""/out.txt"", r)
r = MaxIndex(""kein Array"")", out string result);

            Assert.Equal("6cTrueFalse1-1|-11a|TrueTrueFalseyzTrue-11|FalseTrueTrue122.5leer20240201", result);
            AssertError(messages, "Der Parameter muss vom Typ Array oder XmlElementList sein");
        }

        [Fact]
        public void DateAndTime()
        {
            EngineTests.BehindLicenceGate();
            var messages = Run(@"Declare d as Date
d = DateTimeParse(""28.02.2024 13:45:10"", ""dd.MM.yyyy HH:mm:ss"")
r = Day(d) + ""."" + Month(d) + ""."" + Year(d) + "" "" + DateTimeFormat(d, ""HH:mm:ss"") + ""|"" + HasValue(DateTimeParse(""30.02.2024"", ""dd.MM.yyyy""))
r = r + ""|"" + DateTimeFormat(DateTimeAddDays(d, 1), ""MM-dd"") + DateTimeFormat(DateTimeAddMonths(d, 1), "" MM-dd"") + DateTimeFormat(DateTimeAddYears(d, 1), "" yyyy-MM-dd"")
r = r + ""|"" + DateTimeFormat(DateTimeAddHours(d, 11), ""dd HH"") + DateTimeFormat(DateTimeAddMinutes(d, 15), "" HH:mm"") + DateTimeFormat(DateTimeAddSeconds(d, 50), "" mm:ss"") + DateTimeFormat(DateTimeAddWorkingDays(d, 3), "" MM-dd"")
r = r + ""|"" + DateTimeFormat(DateTimeGetFirstDayOfMonth(d), ""MM-dd"") + DateTimeFormat(DateTimeGetFirstDayOfNextMonth(d), "" MM-dd"") + DateTimeFormat(DateTimeGetLastDayOfMonth(d), "" MM-dd"") + DateTimeFormat(DateTimeGetFirstDayOfWeek(2024, 9), "" MM-dd"")
r = r + ""|"" + DateTimeGetWeekDay(d) + DateTimeGetWeekNumber(d) + DateTimeGetWeekNumber(DateTimeParse(""31.12.2018"", ""dd.MM.yyyy"")) + DateTimeIsLastDayOfMonth(d) + DateTimeIsLastDayOfMonth(DateTimeAddDays(d, 1)) + DateTimeIsLeapYear(d)
r = r + ""|"" + DateDiff(d, DateTimeAddHours(d, 36), ""d"") + "" "" + DateDiff(d, DateTimeAddDays(d, 1), ""m"") + "" "" + GetWorkdays(DateTimeAddDays(d, -2), d) + GetWorkdays(d, DateTimeAddDays(d, 14), ""Sa"", ""So"", ""Mi"")
r = r + ""|"" + (Year(Now) = Year(NowDate)) + DateTimeFormat(NowDate, ""HH:mm"")
FileWriteText(dir + ""/out.txt"", r)
r = DateDiff(d, Now, ""w"")", out string result);

            Assert.Equal("28.2.2024 13:45:10|False|02-29 03-28 2025-02-28|29 00 14:00 46:00 03-04|02-01 03-01 02-29 02-26|291FalseTrueTrue|1.5 1440 28|True00:00", result);
            AssertError(messages, "Dritter Parameter kann folgenden Inhalt haben");
        }

        [Fact]
        public void MathFunctions()
        {
            EngineTests.BehindLicenceGate();
            var messages = Run(@"Declare s as String
r = Round(Log(8, 2), 0.001) + "" "" + Round(Log(1), 0.1) + "" "" + Round(Log10(1000), 1) + "" "" + Pow(2, 10) + "" "" + Pow(3) + "" "" + Sqrt(16) + "" "" + Round(Sqrt(27, 3), 0.01)
r = r + ""|"" + Round(Sin(30), 0.01) + "" "" + Round(Cos(60), 0.01) + "" "" + Round(2.345, 0.01) + "" "" + RoundDown(2.349, 0.01) + "" "" + RoundUp(2.341, 0.01) + "" "" + Round(""1234.5"", 10)
r = r + ""|"" + Random(5, 5) + (Random(3) <= 3) + ""|""
s = RandomString(8, 8, true, false, true)
r = r + RegexIsMatch(s, ""^(?=.*[A-Z])(?=.*[0-9])[A-Z0-9]{8}$"") + RegexIsMatch(RandomString(4, 6, false, true, false, ""#"", ""abc"", true), ""^[d-z#]{4,6}$"")
FileWriteText(dir + ""/out.txt"", r)
r = RandomString(4, 6, false, false, false)", out string result);

            Assert.Equal("3.000 0.0 3 1024 9 4 3.00|0.50 0.50 2.35 2.34 2.35 1230|5True|TrueTrue", result);
            AssertError(messages, "Es wurden keine Zeichen definiert");
        }

        [Fact]
        public void DataTables()
        {
            EngineTests.BehindLicenceGate();
            var messages = Run(@"Declare t as DataTable
Declare f as DataTable
Declare g as DataTable
Declare i as Integer
DataTableAddColumn(t, ""Name"", ""String"", 10)
DataTableAddColumn(t, ""Menge"", ""Integer"")
DataTableAddColumn(t, ""Preis"", ""Decimal"", 10, 2)
DataTableNewRow(t, ""A"", 2, 1.5)
DataTableNewRow(t, ""B"", 1, 4)
DataTableNewRow(t, ""A"", 3, 2)
i = DataTableNewRow(t)
DataTableSetValue(t, ""Name"", i, ""C"")
r = DataTableRowCount(t) + DataTableGetValue(t, ""Name"", i) + DataTableDeleteRow(t, i) + DataTableDeleteRow(t, 9) + DataTableRowCount(DataTableGetTableData(""t""))
f = DataTableFilter(t, ""Name = 'A'"", ""Menge DESC"")
r = r + ""|"" + DataTableRowCount(f) + DataTableGetValue(f, ""Menge"", 0) + DataTableGetIndexOf(t, ""Name = 'B'"") + DataTableGetIndexOf(t, ""Name = 'X'"")
r = r + ""|"" + DataTableAggregate(t, ""Preis"", ""Sum"") + "" "" + DataTableAggregate(t, ""Menge"", ""Max"") + "" "" + DataTableAggregate(t, ""Name"", ""Count"")
g = DataTableGroupBy(t, ""Name"", ""Sum(Menge),Count(Name),Max(Preis)"")
r = r + ""|"" + DataTableRowCount(g) + DataTableGetValue(g, ""Sum(Menge)"", 0) + DataTableGetValue(g, ""Count(Name)"", 0) + DataTableGetValue(g, ""Max(Preis)"", 0)
DataTableMerge(f, t)
r = r + ""|"" + DataTableRowCount(f) + DataTableClear(f) + DataTableRowCount(f)
FileWriteText(dir + ""/out.txt"", r)
DataTableAddColumn(t, ""Farbe"", ""Color"")", out string result);

            Assert.Equal("4CTrueFalse3|231-1|7.5 3 3|2522|5True0", result);
            AssertError(messages, "Ungültiger Datentyp: Color");
        }

        [Fact]
        public void XmlAndJson()
        {
            EngineTests.BehindLicenceGate();
            File.WriteAllText(Path.Combine(Dir, "daten.xml"), "<Liste><Artikel><Nr>1</Nr><Preis>2.5</Preis><Datum>2024-02-28T10:00:00</Datum><Aktiv>true</Aktiv></Artikel><Artikel id=\"x\"><Nr>2</Nr></Artikel></Liste>");
            var messages = Run(@"Declare x as XmlElement
Declare l as XmlElementList
Declare y as XmlElement
XmlOpenFile(dir + ""/daten.xml"")
XmlLoop(""daten.xml"")
  r = r + XmlGetText(""daten.xml"", ""Artikel"", ""Nr"") + "",""
XmlEndLoop
r = r + XmlFetchFirst(""daten.xml"") + XmlFetchNext(""daten.xml"") + XmlFetchNext(""daten.xml"") + XmlEof(""daten.xml"")
x = XmlGetElement(""daten.xml"")
l = XmlGetElementList(x, ""Artikel"")
r = r + ""|"" + MaxIndex(l) + XmlGetAttribut(l[1], ""id"") + XmlElementExists(l[0], ""preis"") + XmlGetNodeNames(x)[1] + XmlGetNodeNames(x, ""Artikel"")[2] + XmlGetInnerText(XmlGetElement(l[0], ""Nr""))
r = r + ""|"" + XmlGetText(x, ""Nr"", ""Artikel"", 1) + XmlGetInteger(l[0], ""Nr"") + XmlGetDecimal(l[0], ""Preis"") + DateTimeFormat(XmlGetDateTime(l[0], ""Datum""), ""yyyyMMdd"") + XmlGetBoolean(l[0], ""Aktiv"") + XmlGetText(l[0], ""Fehlt"") + HasValue(XmlGetDateTime(l[0], ""Fehlt""))
y = XmlElementCreate(""Bestellung"")
XmlSetText(y, ""Kunde/Name"", ""Huber"")
XmlSetInteger(y, ""Menge"", ""7"")
XmlSetDecimal(y, ""Preis"", 1.5)
XmlSetBoolean(y, ""Eilig"", true)
XmlSetDateTime(y, ""Datum"", DateTimeParse(""2024-02-28"", ""yyyy-MM-dd""))
XmlSetAttribute(y, ""Menge"", ""Einheit"", ""Stk"")
r = r + ""|"" + XmlGetXmlString(y) + ""|"" + ConvertXmlToJson(y) + ""|"" + XmlGetText(ConvertJsonToXml(""{""""a"""":{""""b"""":""""c""""}}""), ""b"", ""a"")
FileWriteText(dir + ""/out.txt"", r)
r = XmlGetText(""daten.xml"", ""Nr"")", out string result);

            Assert.Equal("1,2,TrueTrueFalseTrue|1xTrueArtikelDatum1|212.520240228TrueFalse|"
                + "<Bestellung><Kunde><Name>Huber</Name></Kunde><Menge Einheit=\"Stk\">7</Menge><Preis>1.5</Preis><Eilig>true</Eilig><Datum>2024-02-28T00:00:00</Datum></Bestellung>|"
                + "{\"Kunde\":{\"Name\":\"Huber\"},\"Menge\":{\"@Einheit\":\"Stk\",\"#text\":\"7\"},\"Preis\":\"1.5\",\"Eilig\":\"true\",\"Datum\":\"2024-02-28T00:00:00\"}|c", result);
            AssertError(messages, "Ungültige Anzahl Parameter in Funktionsaufruf");
        }

        [Fact]
        public void FileSystem()
        {
            EngineTests.BehindLicenceGate();
            var messages = Run(@"Declare t as DataTable
Declare a as Array
r = r + DirectoryCreate(dir + ""/a"") + DirectoryCreate(dir + ""/a"") + DirectoryCreate(dir + ""/a/sub"") + DirectoryExists(dir + ""/a/sub"")
FileWriteText(dir + ""/a/eins.txt"", ""Hal"", false, ""utf8nobom"")
FileWriteText(dir + ""/a/eins.txt"", ""lo"", true)
r = r + ""|"" + SaveBase64String(""SGFsbG8="", dir + ""/a/zwei.txt"") + FileReadText(dir + ""/a/zwei.txt"") + FileGetFileSize(dir + ""/a/eins.txt"") + (FileGetHash(dir + ""/a/eins.txt"") = FileGetHash(dir + ""/a/zwei.txt""))
r = r + (DateDiff(FileGetFileDate(dir + ""/a/eins.txt""), Now, ""s"") < 60) + (DateDiff(FileGetFileCreationDate(dir + ""/a/eins.txt""), Now, ""s"") < 60)
r = r + ""|"" + FileCopy(dir + ""/a/eins.txt"", dir + ""/a/drei.txt"") + FileMove(dir + ""/a/drei.txt"", dir + ""/a/vier.txt"") + FileExists(dir + ""/a/drei.txt"") + FileMove(dir + ""/a/vier.txt"", dir + ""/a/vier.txt"") + FileExists(dir + ""/a/vier.txt"") + FileCopy(dir + ""/a/fehlt.txt"", dir + ""/a/x.txt"")
a = DirectoryGetFiles(dir + ""/a"", ""*.txt"")
ArraySort(a, ""asc"")
r = r + ""|"" + a[0] + a[1] + a[2] + DirectoryGetFolders(dir + ""/a"")[0] + FileDelete(dir + ""/a/vier.txt"") + MaxIndex(DirectoryGetFiles(dir + ""/a"")) + DirectoryDelete(dir + ""/a/sub"") + DirectoryExists(dir + ""/a/sub"")
DataTableAddColumn(t, ""Nr"", ""Integer"")
DataTableAddColumn(t, ""Name"", ""String"")
DataTableNewRow(t, 1, ""A;B"")
r = r + ""|"" + ExportTableData(t, dir + ""/export.csv"", "";"", true, ""Name"", ""utf8"", true)
FileWriteText(dir + ""/out.txt"", r)
FileWriteText(""InputFile"", r)", out string result);

            Assert.Equal("TrueFalseTrueTrue|TrueHallo5TrueTrueTrue|TrueTrueFalseTrueTrueFalse|eins.txtvier.txtzwei.txtsubTrue1TrueFalse|True", result);
            Assert.Equal("Name\n\"A;B\"\n", File.ReadAllText(Path.Combine(Dir, "export.csv")).Replace("\r", ""));
            AssertError(messages, "InputFile nicht vorhanden!");
        }

        [Fact]
        public void DataFilesCsvTxtXlsAndXmlInput()
        {
            EngineTests.BehindLicenceGate();
            string inbox = Directory.CreateDirectory(Path.Combine(Dir, "eingang")).FullName;
            File.WriteAllText(Path.Combine(inbox, "auftrag.xml"), "<Auftrag><Position><Nr>A1</Nr><Menge>2</Menge></Position><Position><Nr>A2</Nr><Menge>5</Menge></Position></Auftrag>");
            File.WriteAllText(Path.Combine(Dir, "liste.csv"), "A1;Äpfel;2,5;28.02.2024\nA2;Birnen;3;01.03.2024\n");
            TestFiles.CopyData("Functions/tabelle.xls", Dir, "tabelle.xls");
            var trigger = new Trigger { TriggerType = DataTypeEnum.File, TriggerElement = Path.Combine(inbox, "*.xml"), FileType = FileTypeEnum.XML };
            var messages = Run(@"r = FileGetInputFileName(false) + "":""
FileLoop(""InputFile"")
  r = r + XmlGetText(""InputFile"", ""Position"", ""Nr"") + ""x"" + XmlGetInteger(""InputFile"", ""Position"", ""Menge"") + "",""
FileEndLoop
r = r + ""|"" + FileOpen(dir + ""/liste.csv"", ""csv"", "";"") + FileFetchFirst(""liste.csv"") + FileGetText(""liste.csv"", 1) + FileGetDecimal(""liste.csv"", 2) + DateTimeFormat(FileGetDateTime(""liste.csv"", 3, ""dd.MM.yyyy""), ""yyyyMMdd"")
r = r + FileFetchNext(""liste.csv"") + FileGetInteger(""liste.csv"", 2) + FileFetchNext(""liste.csv"") + FileEof(""liste.csv"") + FileFind(""liste.csv"", 1, ""bir"", ""Begin"") + FileGetText(""liste.csv"", 0)
FileSetText(""liste.csv"", 2, ""4"")
FileAddData(""liste.csv"", ""A3"", ""Kirschen"", 1, ""02.03.2024"")
r = r + FileSave(""liste.csv"") + ""|"" + FileOpen(dir + ""/neu.txt"", ""txt"", ""tab"") + FileAddData(""neu.txt"", Split(""x;1"", "";"")) + FileSave(""neu.txt"", true)
r = r + FileOpen(dir + ""/neu.txt"", ""txt"", ""tab"") + FileGetText(""neu.txt"", 1)
r = r + ""|"" + FileOpen(dir + ""/tabelle.xls"", ""xls"") + FileGetText(""tabelle.xls"", 1) + FileGetDecimal(""tabelle.xls"", 2) + DateTimeFormat(FileGetDateTime(""tabelle.xls"", 3), ""yyyyMMdd"") + FileFetchNext(""tabelle.xls"") + FileGetText(""tabelle.xls"", 0) + DateTimeFormat(FileGetDateTime(""tabelle.xls"", 3), ""yyyyMMdd"")
FileWriteText(dir + ""/out.txt"", r)
r = FileGetText(""InputFile"", 0)", out string result, trigger);

            Assert.Equal("auftrag.xml:A1x2,A2x5,|TrueTrueÄpfel2.520240228True3FalseTrueTrueA2True|FalseTrueTrueTrue1|TrueÄpfel2.520240228TrueA220240301", result);
            Assert.Equal("A1;Äpfel;2,5;28.02.2024\nA2;Birnen;4;01.03.2024\nA3;Kirschen;1;02.03.2024\n", File.ReadAllText(Path.Combine(Dir, "liste.csv")).Replace("\r", ""));
            AssertError(messages, "Das File 'inputfile' ist kein CSV oder XLS File");
        }

        [Fact]
        public void DocumentsRtfToHtmlToPdf()
        {
            EngineTests.BehindLicenceGate();
            var messages = Run(@"r = ConvertRtfToHtml(""{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0 Summe: \b 42\b0\par}"") + ConvertRtfToHtml("""")
FileWriteText(dir + ""/out.txt"", r)
ConvertHtmlToPdf(""<html><style>strong { font-weight: normal }</style><body>"" + r + ""</body></html>"", dir + ""/bericht.pdf"", ""A5"", true)
ConvertHtmlToPdf(r)", out string result);

            Assert.Equal("<div style=\"font-size:12pt;\"><p style=\"font-family:Arial;margin:0;\">Summe: <strong>42</strong></p></div>", result);
            Assert.Contains("Summe:42", PdfText(Path.Combine(Dir, "bericht.pdf")));
            AssertError(messages, "Ungültige Anzahl Parameter in Funktionsaufruf");
        }

        [Fact]
        public void ProgramsAndEngine()
        {
            EngineTests.BehindLicenceGate();
            string program = Path.Combine(Dir, "prog.sh");
            File.WriteAllText(program, "echo \"$@\" > \"$(dirname \"$0\")/prog.txt\"\n");
            var trigger = new Trigger { Title = "Zeit", TriggerType = DataTypeEnum.Time };
            // an unknown trigger: TriggerSetActive gives false and writes its message to the event log only
            Run(@"Declare t as Date
t = Now
r = r + StartProgram(""/bin/sh"", dir + ""/prog.sh eins zwei"", 5) + Sleep(300) + (DateDiff(t, Now, ""ms"") >= 300)
r = r + ""|"" + GetWindowsUser() + ""|"" + GetWorkflowInfo(""Trigger"") + GetWorkflowInfo(""Skript"") + ""|"" + GetWorkflowInfo(""Workflow"")
r = r + ""|"" + TriggerSetActive(false) + TriggerSetActive(true, ""Gibtsnicht"")
FileWriteText(dir + ""/out.txt"", r)", out string result, trigger);

            string file = Directory.GetFiles(Dir, "*.nwf").Single();
            Assert.Equal($"TrueTrueTrue|{Environment.UserName}|ZeitTest|{file}|TrueFalse", result);
            Assert.Equal("eins zwei\n", File.ReadAllText(Path.Combine(Dir, "prog.txt")));
            Assert.False(WorkflowData.Workflow.LoadWorkflow(file).Triggers.Single().Active);
        }

        [Fact]
        public void PluginFromThePluginFolder()
        {
            EngineTests.BehindLicenceGate();
            string folder = Directory.CreateDirectory(Path.Combine(Dir, "plugins")).FullName;
            var options = new System.CodeDom.Compiler.CompilerParameters(new[] { "System.dll", typeof(WorkflowPlugin.IWfPluginBasic).Assembly.Location }, Path.Combine(folder, "Rechner.dll"));
            var compiled = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(options, @"
public class Verdoppeln : WorkflowPlugin.IWfPluginBasic
{
    public string FunctionName { get { return ""Verdoppeln""; } }
    public WorkflowPlugin.WorkflowDataType ReturnType { get { return WorkflowPlugin.WorkflowDataType.Integer; } }
    public string[] Overloads { get { return new[] { ""Verdoppeln(Zahl)"" }; } }
    public string Description { get { return ""Verdoppelt eine Zahl""; } }
    public event WorkflowPlugin.SendMessageDelegate SendMessage;
    public object Execute(object[] Parameter)
    {
        SendMessage(""Plugin rechnet"", WorkflowPlugin.MessageTypeEnum.Important);
        return System.Convert.ToInt32(Parameter[0]) * 2;
    }
}");
            Assert.Empty(compiled.Errors);
            string before = Settings.PluginFolder;
            Settings.PluginFolder = folder;
            try
            {
                var messages = Run(@"r = Rechner.Verdoppeln(21)
FileWriteText(dir + ""/out.txt"", r)
r = Rechner.Halbieren(4)", out string result);

                Assert.Equal("42", result);
                Assert.Contains(messages, m => m.MessageType == MessageTypeEnum.Important && m.Message == "Plugin rechnet");
                AssertError(messages, "Unbekannte Funktion: Rechner.Halbieren");
            }
            finally
            {
                Settings.PluginFolder = before;
            }
        }
    }
}
