using System;
using System.Drawing;
using System.IO;
using System.Linq;
using MobileFormClientStub;
using WorkflowData;
using WorkflowEngineNS;
using Xunit;

namespace Workflow.Tests
{
    /// <summary>
    /// Mobile forms: a button's script run through WorkflowEngine.ExecuteMobileFormScript (no licence check of its own;
    /// the test stands behind the engine's gate), its UI commands answered by the stand-in client.
    /// </summary>
    public class MobileFormTests
    {
        static WorkFormData Text(string name, string text = "", string group = null)
        {
            return new WFTextBox { IdControl = Guid.NewGuid(), Name = name, Text = text, Group = group, Location = new Point(10, 20), Size = new Size(80, 25) };
        }

        static string SaveForm(string name, string script, params WorkFormData[] controls)
        {
            var form = new WorkForm { Name = name, Filename = Path.Combine(EngineTests.Folder, name + ".wfo") };
            foreach (WorkFormData c in controls) form.Controls.Add(c);
            form.Controls.Add(new WFButton { IdControl = Guid.NewGuid(), Name = "btnLos", Text = "Los", Command = script });
            form.SaveWorkForm();
            return form.Filename;
        }

        /// <summary>Clicks btnLos (its script) on the client and waits for the script's end.</summary>
        static MobileFormClient Click(string script, params WorkFormData[] controls)
        {
            return Click(null, script, controls);
        }

        static MobileFormClient Click(Action setup, string script, params WorkFormData[] controls)
        {
            EngineTests.BehindLicenceGate();
            setup?.Invoke();
            string file = SaveForm("Erfassung", script, controls);
            var engine = new WorkflowEngine();
            var client = new MobileFormClient(engine, "Geraet" + Guid.NewGuid().ToString("N"), file);
            engine.ExecuteMobileFormScript(file, "btnLos", client.Name, "4711", "EAN13", string.Empty, "lager=Nord");
            Assert.True(client.Ended.WaitOne(30000));
            return client;
        }

        [Fact]
        public void ButtonScriptReadsOneControlAndWritesAnother()
        {
            var client = Click("ControlSetText(\"txtArtikel\", BarcodeData + \" x \" + ControlGetText(\"txtMenge\") + \" \" + lager)",
                Text("txtMenge", "3"), Text("txtArtikel"));

            Assert.Null(client.Error);
            Assert.Equal("4711 x 3 Nord", client.Text("txtArtikel"));
        }

        [Fact]
        public void ControlGetAndSet()
        {
            string png = Path.Combine(TestFiles.NewFolder(), "bild.png");
            using (var bmp = new Bitmap(4, 2)) bmp.Save(png);
            var client = Click($@"ControlSetText(""txtB"", ControlGetText(""txtA"") + ControlGetWidth(""txtA"") + "","" + ControlGetHeight(""txtA"") + "","" + ControlGetLocationX(""txtA"") + "","" + ControlGetLocationY(""txtA""))
ControlSetValue(""chk"", true)
ControlSetVisible(""txtA"", false)
ControlSetText(""txtC"", ControlGetVisible(""txtA"") + ""/"" + ControlGetValue(""chk""))
ControlSetEnabled(""txtB"", false)
ControlSetWidth(""txtB"", 120)
ControlSetHeight(""txtB"", 30)
ControlSetLocationX(""txtB"", 5)
ControlSetLocationY(""txtB"", 60)
ControlSetBackgroundColor(""txtB"", ""Red"")
ControlSetTextColor(""txtB"", ""Blue"")
ControlSetPicture(""pic"", ""{png}"", 90, 100)
ControlGetText(""fehlt"")
ControlSetText(""txtC"", ""nicht erreicht"")",
                Text("txtA", "abc"), Text("txtB"), Text("txtC"), new WFCheckBox { IdControl = Guid.NewGuid(), Name = "chk" },
                new WFPicture { IdControl = Guid.NewGuid(), Name = "pic" });

            Assert.Equal("abc80,25,10,20", client.Text("txtB"));
            Assert.Equal("False/True", client.Text("txtC"));
            ClientControl b = client.Controls["txtB"];
            Assert.Equal(new[] { 120, 30, 5, 60 }, new[] { b.Model.SizeWidth, b.Model.SizeHeight, b.Model.LocationX, b.Model.LocationY });
            Assert.Equal("Red/Blue/False", $"{b.Model.BackColor}/{b.TextColor}/{b.Enabled}");
            Assert.Equal(new Size(2, 4), client.Controls["pic"].Picture.Size);
            Assert.Equal(100, client.Controls["pic"].PictureSize);
            Assert.StartsWith("Fehler beim Ausführen des Skripts btnLos: Zeile 13", client.Error);
        }

        [Fact]
        public void ComboBoxes()
        {
            var client = Click(@"Declare t as DataTable
DataTableAddColumn(t, ""farbe"", ""String"")
DataTableNewRow(t, ""lila"")
ComboBoxAddItem(""cbo"", ""blau"")
ComboBoxAddItem(""cbo"", ""gelb"", 0)
ComboBoxRemoveItem(""cbo"", 1)
ComboBoxAddTable(""cbo"", t, ""farbe"")
ComboBoxSetSelectedIndex(""cbo"", 1)
ComboBoxClear(""cbo2"")
ComboBoxSetSelectedIndex(""fehlt"", 0)
ControlSetText(""txt"", ComboBoxGetSelectedIndex(""cbo""))",
                new WFComboBox { IdControl = Guid.NewGuid(), Name = "cbo", Items = "rot\r\ngrün" },
                new WFComboBox { IdControl = Guid.NewGuid(), Name = "cbo2", Items = "a\r\nb" }, Text("txt"));

            Assert.Null(client.Error);
            Assert.Equal(new[] { "gelb", "grün", "blau", "lila" }, client.Controls["cbo"].Items);
            Assert.Equal("grün", client.Text("cbo"));
            Assert.Equal("1", client.Text("txt"));
            Assert.Empty(client.Controls["cbo2"].Items);
        }

        [Fact]
        public void DataGrids()
        {
            var grid = new WFDataGridView { IdControl = Guid.NewGuid(), Name = "grd" };
            grid.Columns.Add(new WFDataGridViewColumn { DataPropertyName = "name", Position = 1 });
            grid.Columns.Add(new WFDataGridViewColumn { DataPropertyName = "nr", Position = 0 });
            var client = Click(@"Declare t as DataTable
DataTableAddColumn(t, ""name"", ""String"")
DataTableAddColumn(t, ""nr"", ""Integer"")
DataTableAddColumn(t, ""extra"", ""String"")
DataTableNewRow(t, ""Birne"", 2, ""x"")
DataTableNewRow(t, ""Zitrone"", 3, ""y"")
DataTableNewRow(t, ""Apfel"", 1, ""z"")
FillDataGrid(t, ""grd"")
DataGridSort(""grd"", 1, ""asc"")
DataGridSetSelectedIndex(""grd"", DataGridFind(""grd"", 1, ""zit"", ""left""))
DataGridRowSetBackgroundColor(""grd"", 0, ""Yellow"")
DataGridCellSetTextColor(""grd"", 1, 1, ""Red"")
ControlSetText(""txt"", DataGridGetRows(""grd"") + "";"" + DataGridGetSelectedIndex(""grd"") + "";"" + DataGridGetText(""grd"", 0, 1) + "";"" + DataGridFind(""grd"", 1, ""x"", ""exact""))
FillDataGrid(t, ""fehlt"")",
                grid, Text("txt"));

            ClientControl g = client.Controls["grd"];
            Assert.Equal(new[] { "nr", "name" }, g.Rows.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new[] { "Apfel", "Birne", "Zitrone" }, g.Rows.Rows.Cast<System.Data.DataRow>().Select(r => r["name"].ToString()));
            Assert.Equal("3;2;Apfel;-1", client.Text("txt"));
            Assert.Equal("Yellow", g.CellColors["setbackgroundcolor0"]);
            Assert.Equal("Red", g.CellColors["settextcolor1,1"]);
            Assert.StartsWith("Fehler beim Ausführen des Skripts btnLos: Zeile 14", client.Error);
        }

        [Fact]
        public void TextBoxes()
        {
            var client = Click(@"ControlSetText(""txt"", ""Zeile1"" + cCrLf + ""Zeile2"")
TextBoxSetReadOnly(""txt"", true)
TextBoxSetKeyboardEnabled(""txt"", false)
TextBoxSelectText(""txt"", 2, 3)
ReplaceCrLf(""txt"", "";"")
SetFocus(""txt"")
ClearFields(""txt"")
ClearField(""txt3"")
ControlSetText(""txt2"", TextBoxGetReadOnly(""txt""))
ControlSetText(""txt3"", TextBoxGetKeyboardEnabled(""txt""))
TextBoxGetReadOnly(""fehlt"")",
                Text("txt"), Text("txt2", "x"), Text("txt3", "y"), Text("txt4", "z"));

            ClientControl t = client.Controls["txt"];
            Assert.Equal("Zeile1;Zeile2", t.Model.Text);
            Assert.Equal(new[] { 2, 3 }, new[] { t.SelectionStart, t.SelectionLength });
            Assert.Equal("txt", client.Focus);
            Assert.Equal("True/False/", $"{client.Text("txt2")}/{client.Text("txt3")}/{client.Text("txt4")}");
            Assert.StartsWith("Fehler beim Ausführen des Skripts btnLos: Zeile 11", client.Error);
        }

        [Fact]
        public void GroupsAndTimer()
        {
            var client = Click(@"ControlGroupSetVisible(""Kopf"", false)
ControlGroupSetEnabled(""Fuss"", false, true)
ControlGroupSetVisible(""Fehlt"", false)
TimerStartStop(""tmr"", true, 500)
TimerStartStop(""fehlt"", true)
ControlSetText(""txtC"", ""fertig"")",
                Text("txtA", "", "Kopf"), Text("txtB", "", "Kopf"), Text("txtC", "", "Fuss"),
                new WFTimer { IdControl = Guid.NewGuid(), Name = "tmr", Interval = 1000 });

            Assert.Null(client.Error);
            Assert.Equal("False/False/True/False", string.Join("/", client.Controls["txtA"].Model.IsVisible, client.Controls["txtB"].Model.IsVisible, client.Controls["txtC"].Model.IsVisible, client.Controls["txtC"].Enabled));
            Assert.True(client.Controls["tmr"].TimerActive);
            Assert.Equal(500, client.Controls["tmr"].TimerInterval);
            Assert.Equal("fertig", client.Text("txtC"));
        }

        [Fact]
        public void OpenAndCloseForm()
        {
            var client = Click(() => SaveForm("Zweit", string.Empty, Text("txtZweit", "zwei")),
                @"ControlSetText(""txt"", GetLayoutName() + ""/"" + GetEnvironment())
OpenForm(""Fehlt&x=1"")
ControlSetText(""txt"", ControlGetText(""txt"") + ""!"")
OpenForm(""Zweit&x=1"")
ControlSetText(""txtZweit"", ControlGetText(""txtZweit"") + ""!"")
CloseForm(""fertig"")",
                Text("txt"));

            Assert.Null(client.Error);
            Assert.Equal("Zweit", client.Form.Name);
            Assert.Equal("zwei!", client.Text("txtZweit"));
            Assert.Equal("Zweit&x=1", client.OpenParameter);
            Assert.True(client.Closed);
            Assert.Equal("fertig", client.CloseParameter);
        }

        [Fact]
        public void MsgBoxAnswersWithTheFirstButton()
        {
            var client = Click(@"ControlSetText(""txt"", MsgBox(""Speichern?"", ""Frage"", ""YesNo"", ""Question""))", Text("txt"));

            Assert.Equal("Yes", client.Text("txt"));
            Assert.Contains("MsgBox(\"Speichern?\", \"Frage\", \"YesNo\", \"Question\")", client.Log);
        }

        [Fact]
        public void MobileFormCommands()
        {
            string file = Path.Combine(TestFiles.NewFolder(), "beleg.pdf");
            File.WriteAllText(file, "x");
            var client = Click($@"ControlSetText(""txt"", MobileFormPhoneCall(""0123"") + ""/"" + MobileFormOpenMail(""a@b.de"") + ""/"" + MobileFormOpenMap(""Hauptstr. 1"", ""DE"") + ""/"" + MobileFormOpenFile(""{file}"") + ""/"" + MobileFormOpenFile(""{file}.fehlt""))",
                Text("txt"));

            Assert.Equal("True/True/True/True/False", client.Text("txt"));
            Assert.Contains("MobileFormPhoneCall(0123)", client.Log);
            Assert.Contains("MobileFormOpenMail(a@b.de)", client.Log);
        }
    }
}
