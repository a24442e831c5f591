using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BpApplication;
using BraroTro;
using WorkflowCommon;
using WorkflowCommon.SettingsForm;
using WorkflowData;
using WorkflowEngineNS;
using WorkflowEngineNS.Functions;
using Xunit;

namespace Workflow.Tests
{
    /// <summary>
    /// The settings window's panels and dialogs end to end, as the user drives them: clicks, typed text, dialogs answered.
    /// </summary>
    public class SettingsPanelTests
    {
        private static T Find<T>(Control root, string name) where T : Control => Windows.Find<T>(root, name);

        /// <summary>Answers the next dialogs of the type one after the other, each with its step (after the timer's tick).</summary>
        private static void Answer(Windows.Dialogs dialogs, string type, params Action<Form>[] steps)
        {
            var queue = new Queue<Action<Form>>(steps);
            var done = new HashSet<Form>();
            dialogs.HandleForm = type;
            dialogs.Handler = form =>
            {
                if (!done.Add(form))
                {
                    dialogs.HandleForm = type;
                    return;
                }
                var step = queue.Dequeue();
                if (queue.Count > 0) dialogs.HandleForm = type;
                step(form);
            };
        }

        /// <summary>Types the text into the stand-in dialog (Data Links, InputBox) and presses OK.</summary>
        private static Action<Form> Type(string text) => form =>
        {
            form.Controls.OfType<TextBox>().Single().Text = text;
            form.AcceptButton.PerformClick();
        };

        private static void Raise(Control control, string method, EventArgs args) =>
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { args.GetType() }, null).Invoke(control, new object[] { args });

        /// <summary>A click on the button cell of the row: the cell becomes current, then its content is clicked.</summary>
        private static void ClickCell(DataGridView grid, int row, string column)
        {
            grid.CurrentCell = grid.Rows[row].Cells[0];
            Raise(grid, "OnCellContentClick", new DataGridViewCellEventArgs(grid.Columns[column].Index, row));
            Application.DoEvents();
        }

        /// <summary>
        /// frmLoadTables: waits until the tables are loaded, keeps its info text and closes it. A timer looks, not a
        /// BeginInvoke of itself: that one would keep the form's own DoEvents (in its progress event) busy for ever.
        /// </summary>
        private static Action<Form> CloseWhenLoaded(List<string> infos) => form =>
        {
            var button = form.Controls.OfType<Button>().Single();
            var label = form.Controls.OfType<Label>().Single();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                if (button.Text == "Schliessen" && label.Text != "Tabellenstruktur wird geladen...")
                {
                    timer.Dispose();
                    infos.Add(label.Text);
                    button.PerformClick();
                }
            };
            timer.Start();
        };

        [Fact]
        public void DatabaseConnectionIsAddedWithItsTableStructureEditedDeletedAndSavedWithTheSettings()
        {
            const string missing = "Provider=MSDASQL;Data Source=Fehlt";
            Windows.Configure();
            string table = "artikel_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var db = new OleDbDataClass(new ConnectionSetting { Name = "PG", ConnectionType = ConnectionType.OLEDB, ConnectionString = SqlTests.ConnectionString }, table))
            {
                db.ExecuteNoneQuery($"CREATE TABLE {table} (artnr integer primary key, bezeichnung varchar(50))");
            }
            using (var dialogs = new Windows.Dialogs())
            {
                frmSettings2 window = Windows.OpenSettings();
                Windows.Select(window, "Connection");
                var grid = Find<DataGridView>(window, "dataGridViewConnections");

                // Data Links: the connection string; InputBox: the name of the existing connection (any case) and a
                // name with a blank are refused, then a valid one
                Answer(dialogs, "Form", Type(SqlTests.ConnectionString), Type("filiale"), Type("Lager 1"), Type("Lager"));
                Find<Button>(window, "btnAddConnection").PerformClick();
                Assert.Equal(new[] { "Dieser Verbindungsname wird bereits verwendet", "Sonderzeichen und Leerschläge sind nicht erlaubt", "Datenstruktur erfolgreich ausgelesen." }, dialogs.Texts.Where(t => !t.StartsWith("Die Tabellenstruktur der Verbindung")));
                string xml = File.ReadAllText(Settings.TableXmlFile("Lager"));
                Assert.Contains(table, xml);
                Assert.Contains("bezeichnung", xml);
                Assert.Equal(2, grid.Rows.Count);

                // edit: the Data Links dialog shows the connection string, the InputBox the name; a DSN that doesn't
                // exist gives the panel's error when the table structure is loaded
                var shown = new List<string>();
                Answer(dialogs, "Form",
                    form => { shown.Add(form.Controls.OfType<TextBox>().Single().Text); Type(missing)(form); },
                    form => { shown.Add(form.Controls.OfType<TextBox>().Single().Text); Type("Lagerbestand")(form); });
                ClickCell(grid, 1, "colBtnEdit");
                Windows.Pump(() => shown.Count == 2 && grid.Rows[1].Cells["colName"].Value as string == "Lagerbestand");
                Assert.Equal(new[] { SqlTests.ConnectionString, "Lager" }, shown);
                ClickCell(grid, 1, "colImportDef");
                Assert.Contains(dialogs.Texts, t => t.Contains("Fehler beim Laden der Tabellenstruktur."));

                // delete the BüroPlus connection "Filiale"
                ClickCell(grid, 0, "colDelete");
                Assert.Contains("Möchten Sie die Verbindung Filiale wirklich löschen?", dialogs.Texts);
                Assert.Equal(1, grid.Rows.Count);

                Find<Button>(window, "btnOk").PerformClick();
                Application.DoEvents();
            }

            Settings.Connections = new List<ConnectionSetting>();
            CMain.ReadConfig();
            var connection = Assert.Single(Settings.Connections);
            Assert.Equal("Lagerbestand", connection.Name);
            Assert.Equal(ConnectionType.OLEDB, connection.ConnectionType);
            Assert.Equal(missing, connection.ConnectionString);
        }

        [Fact]
        public void BueroPlusCompanyIsTestedAddedAndTheTableStructuresAreLoaded()
        {
            Windows.Configure();
            var infos = new List<string>();
            using (var dialogs = new Windows.Dialogs())
            {
                frmSettings2 window = Windows.OpenSettings();
                Windows.Select(window, "Connection");
                Answer(dialogs, "frmBpSettings", form =>
                {
                    Assert.Equal("Muster", Find<TextBox>(form, "txtBPFirmenname").Text);
                    Find<TextBox>(form, "txtBPAnmeldename").Text = "Admin";
                    Find<TextBox>(form, "txtBPPasswort").Text = "falsch";
                    Find<TextBox>(form, "txtBPMandant").Text = "Filiale";
                    Find<Button>(form, "btnTestConnect").PerformClick();
                    Find<TextBox>(form, "txtBPPasswort").Text = "geheim";
                    Find<Button>(form, "btnTestConnect").PerformClick();
                    Find<TextBox>(form, "txtConnectionName").Text = "Zweigstelle";
                    Answer(dialogs, "frmLoadTables", CloseWhenLoaded(infos));
                    Find<Button>(form, "btnOk").PerformClick();
                });
                Find<Button>(window, "btnAddBpConnection").PerformClick();
                Assert.Contains(dialogs.Texts, t => t.Contains("Fehler beim Verbinden auf Büro+."));
                Assert.Contains("Verbindung erfolgreich getestet", dialogs.Texts);
                Assert.Equal("Zweigstelle", Find<DataGridView>(window, "dataGridViewConnections").Rows[1].Cells["colName"].Value);
                Assert.Contains("Tabellen gespeichert: " + Settings.TableXmlFile("Zweigstelle"), infos.Single());
                Assert.Contains("Adressen", File.ReadAllText(Settings.TableXmlFile("Zweigstelle")));

                // the main panel: "Verbindung testen" with a wrong and the right password, "Tabellenstruktur laden"
                Windows.Select(window, "BaseSettings");
                dialogs.Texts.Clear();
                Find<TextBox>(window, "txtBPPasswort").Text = "falsch";
                Find<Button>(window, "btnTestConnect").PerformClick();
                Assert.Contains(dialogs.Texts, t => t.Contains("Fehler beim Verbinden zu Büro+"));
                Find<TextBox>(window, "txtBPPasswort").Text = "geheim";
                Find<Button>(window, "btnTestConnect").PerformClick();
                Assert.Contains("Verbindung zu Büro+ OK", dialogs.Texts);
                Answer(dialogs, "frmLoadTables", CloseWhenLoaded(infos));
                Find<Button>(window, "btnLoadTables").PerformClick();
                Assert.Contains("Tabellen gespeichert: " + Settings.TableXmlFile(), infos.Last());
                Assert.Contains("Vorgang", File.ReadAllText(Settings.TableXmlFile()));
                window.Close();
            }
        }

        [Fact]
        public void PlaceholdersOfTheWorkflowsAreAssignedAFixedValueAndAFieldBehindTheLicenceDate()
        {
            Windows.Configure();
            new BPApplication().GetTables(string.Empty).SaveAsXml(Settings.TableXmlFile());
            var workflow = new WorkflowData.Workflow { Filename = Path.Combine(Settings.WorkingDirectory, "Rabatte.nwf") };
            workflow.Placeholders.Add(new Placeholder { Name = "Rabatt", PlaceholderType = PlaceholderTypeEnum.FixedValue, FixedDataType = PlaceholderDataTypeEnum.Decimal });
            workflow.Placeholders.Add(new Placeholder { Name = "KundenName", PlaceholderType = PlaceholderTypeEnum.Field });
            workflow.SaveWorkflow();
            FunctionInfo.LicenseDate = default(DateTime);
            using (var dialogs = new Windows.Dialogs())
            {
                frmSettings2 window = Windows.OpenSettings();
                Find<Button>(window, "btnPlaceholder").PerformClick();
                Assert.Contains("Ihre Lizenz unterstützt keine Platzhalter. Bitte wenden Sie sich an ihren Fachhändler", dialogs.Texts);

                FunctionInfo.LicenseDate = new DateTime(2099, 1, 1);   // stands for a licence that covers placeholders
                var listed = new List<string>();
                Answer(dialogs, "frmPlaceholderAssignment", form =>
                {
                    var grid = form.Controls.OfType<DataGridView>().Single();
                    listed.AddRange(grid.Rows.Cast<DataGridViewRow>().Select(r => $"{r.Cells[1].Value}:{r.Cells[5].Value}"));
                    Edit(dialogs, form, 0, edit =>
                    {
                        Find<TextBox>(edit, "txtValue").Text = "viel";
                        Find<Button>(edit, "btnOK").PerformClick();
                        Find<TextBox>(edit, "txtValue").Text = "12";
                        Find<Button>(edit, "btnOK").PerformClick();
                    });
                    Edit(dialogs, form, 1, edit =>
                    {
                        var tables = Find<ComboBox>(edit, "cmbTable");
                        tables.SelectedIndex = tables.FindStringExact("Adressen");
                        Raise(tables, "OnSelectionChangeCommitted", EventArgs.Empty);
                        var fields = Find<ComboBox>(edit, "cmbField");
                        fields.SelectedIndex = fields.FindStringExact("Na1");
                        Find<Button>(edit, "btnOK").PerformClick();
                    });
                    form.Controls.OfType<Button>().Single(b => b.Text == "Speichern && Schliessen").PerformClick();
                });
                Find<Button>(window, "btnPlaceholder").PerformClick();
                Assert.Equal(new[] { "Rabatt:Rabatte.nwf", "KundenName:Rabatte.nwf" }, listed);
                Assert.Contains("Ungültiger Dezimalwert", dialogs.Texts);
                window.Close();
            }
            var saved = PlaceholderList.Load();
            Assert.Equal("12", saved.Single(p => p.Name == "Rabatt").Value);
            Assert.Equal("Adressen.Na1", saved.Single(p => p.Name == "KundenName").Value);
        }

        private static void Edit(Windows.Dialogs dialogs, Form assignment, int row, Action<Form> step)
        {
            var grid = assignment.Controls.OfType<DataGridView>().Single();
            grid.CurrentCell = grid.Rows[row].Cells[1];
            Answer(dialogs, "frmPlaceholderEdit", step);
            assignment.Controls.OfType<Button>().Single(b => b.Text == "Bearbeiten").PerformClick();
        }

        [Fact]
        public void PluginIsListedTheLicenceServerRefusesUpdatesAndDeleteRemovesItThroughTheBatchInstaller()
        {
            Windows.Configure();
            string plugins = Path.Combine(Settings.WorkingDirectory, "Plugins");
            string folder = Directory.CreateDirectory(Path.Combine(plugins, "Rabattrechner")).FullName;
            var options = new System.CodeDom.Compiler.CompilerParameters(new[] { "System.dll", typeof(WorkflowPlugin.IWfPluginBasic).Assembly.Location }, Path.Combine(folder, "Rabattrechner.dll"));
            var compiled = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(options, @"
public class Rabatt : WorkflowPlugin.IWfPluginBasic
{
    public string FunctionName { get { return ""Rabatt""; } }
    public WorkflowPlugin.WorkflowDataType ReturnType { get { return WorkflowPlugin.WorkflowDataType.Integer; } }
    public string[] Overloads { get { return new[] { ""Rabatt(Betrag)"" }; } }
    public string Description { get { return ""Rabatt eines Betrags""; } }
    public event WorkflowPlugin.SendMessageDelegate SendMessage;
    public object Execute(object[] Parameter) { return 0; }
}");
            Assert.False(compiled.Errors.HasErrors);
            Settings.PluginFolder = plugins;
            CMain.SaveConfig();
            string download = Path.Combine(Path.GetTempPath(), Utility.PluginDownloadFolder);
            using (var dialogs = new Windows.Dialogs())
            {
                frmSettings2 window = Windows.OpenSettings();
                Windows.Select(window, "Plugins");
                var grid = Find<DataGridView>(window, "dataGridViewPlugins");
                Assert.Equal("Rabattrechner", Assert.Single(grid.Rows.Cast<DataGridViewRow>()).Cells["colPluginName"].Value);
                Assert.False(((WorkflowPluginInfo)grid.Rows[0].DataBoundItem).HasUpdate);   // the update check: the server refuses

                // update: the licence server stand-in knows no plugin, nothing is asked or downloaded
                ClickCell(grid, 0, "colPluginUpdate");
                Assert.Empty(dialogs.Texts);
                Assert.Empty(Directory.Exists(download) ? Directory.GetFiles(download, "Rabattrechner*") : new string[0]);

                // delete: the marker in the download folder; the window asks to restart, and the next program start
                // (WorkflowPlus.exe settings/service) runs the batch installer, which removes the plugin and takes the marker
                ClickCell(grid, 0, "colPluginDelete");
                Assert.Equal("Möchten Sie 'Rabattrechner' wirklich entfernen?", dialogs.Texts[0]);
                Assert.StartsWith("Um das Plugin zu entfernen muss das Programm neu gestartet werden.", dialogs.Texts[1]);
                Assert.True(File.Exists(Path.Combine(download, "Rabattrechner.delete")));
                window.Close();
                PluginHelper.InstallPlugins(true);
                Assert.False(Directory.Exists(folder));
                Assert.False(File.Exists(Path.Combine(download, "Rabattrechner.delete")));
            }
        }

        [Fact]
        public void MobileDeviceIsEditedAndRefreshKeepsTheEditAndShowsNewDevices()
        {
            Windows.Configure();
            MobileDeviceInfoList.SaveDeviceList(new MobileDeviceInfoList
            {
                new MobileDeviceInfo("A1") { Description = "Lager", Username = "hans" },
                new MobileDeviceInfo("B2") { Description = "Aussendienst", Username = "eva" }
            });
            using (var dialogs = new Windows.Dialogs())
            {
                frmSettings2 window = Windows.OpenSettings();
                Windows.Select(window, "MobileForms");
                var grid = Find<DataGridView>(window, "devicesDataGridView");
                Assert.Equal(new object[] { "Lager", "Aussendienst" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["colDescription"].Value));

                Answer(dialogs, "frmMobileDevice", form =>
                {
                    Assert.Equal("Gerät A1", form.Text);
                    var fields = form.Controls.OfType<TextBox>().ToList();   // Beschreibung, Benutzer, Passwort, Gruppe
                    fields[0].Text = "Lager Halle 2";
                    fields[2].Text = "sicher";
                    fields[3].Text = "Lager";
                    form.Controls.OfType<CheckBox>().Single().Checked = true;
                    form.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                });
                ClickCell(grid, 0, "colEdit");
                var device = MobileDeviceInfoList.LoadDeviceList().Single(d => d.DeviceId == "A1");
                Assert.Equal("Lager Halle 2", device.Description);
                Assert.Equal("sicher", device.PasswordEnc);
                Assert.True(device.LockedOut);

                MobileDeviceInfoList.AddDeviceId("C3", "2.1");   // the service registers a device meanwhile
                Find<Button>(window, "btnRefresh").PerformClick();
                Assert.Equal(new object[] { "Lager Halle 2", "Aussendienst", string.Empty }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["colDescription"].Value));
                Assert.Equal("Lager", MobileDeviceInfoList.LoadDeviceList().Single(d => d.DeviceId == "A1").Group);
                Assert.Empty(dialogs.Texts);
                window.Close();
            }
        }

        [Fact]
        public void SettingsAreExportedAndImportedAgain()
        {
            Windows.Configure();
            string file = Path.Combine(Settings.WorkingDirectory, "Export.xml");
            using (var dialogs = new Windows.Dialogs())
            {
                frmSettings2 window = Windows.OpenSettings();
                Find<TextBox>(window, "txtServerName").Text = "exportserver";
                Answer(dialogs, "DialogForm", SetFileName(window, "saveFileDialog1", file));
                Find<Button>(window, "btnExport").PerformClick();
                Assert.Contains("Einstellungen erfolgreich exportiert", dialogs.Texts);
                Assert.Contains("exportserver", File.ReadAllText(file));

                Find<TextBox>(window, "txtServerName").Text = "anders";
                Find<Button>(window, "btnOk").PerformClick();
                Application.DoEvents();
            }
            CMain.ReadConfig();
            Assert.Equal("anders", Settings.ServerName);

            using (var dialogs = new Windows.Dialogs())
            {
                frmSettings2 window = Windows.OpenSettings();
                Answer(dialogs, "DialogForm", SetFileName(window, "openFileDialog1", file));
                Find<Button>(window, "btnImport").PerformClick();
                Assert.Contains(dialogs.Texts, t => t.StartsWith("Die Einstellungen wurde erfolgreich importiert."));
                Assert.Equal("exportserver", Find<TextBox>(window, "txtServerName").Text);
                Find<Button>(window, "btnOk").PerformClick();
                Application.DoEvents();
            }
            CMain.ReadConfig();
            Assert.Equal("exportserver", Settings.ServerName);
        }

        /// <summary>Mono's file dialog: the file name typed into its name box, then "Speichern"/"Öffnen".</summary>
        private static Action<Form> SetFileName(frmSettings2 window, string dialog, string file) => form =>
        {
            var fileDialog = typeof(frmSettings2).GetField(dialog, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(fileDialog)).Text = file;
            ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(fileDialog)).PerformClick();
        };
    }
}
