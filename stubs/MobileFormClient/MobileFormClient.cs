// Stand-in for the mobile-forms client (the mobile app behind its server), which is not in the tree.
// It subscribes to WorkflowEngine.UICommand, opens the .wfo form as 004's MobileForm model
// (MobileFormDetail/MobileFormControl, loaded through 005's WorkForm), keeps each control's state
// and answers each UI command the 61 UI functions send from those controls, as the client would.
// A control the form lacks: e.Error with a message, e.Data left as sent.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using BraroTro;
using WorkflowCommon.SignalRClient;
using WorkflowData;
using WorkflowEngineNS;

namespace MobileFormClientStub
{
    public class ClientControl
    {
        public MobileFormControl Model;
        public object Value;                // CheckBox, DateTimePicker, Calendar; else the text is the value
        public bool Enabled = true;
        public string TextColor;
        public Image Picture;
        public int PictureSize;
        public List<string> Items = new List<string>();
        public int SelectedIndex = -1;
        public string[] Fields = new string[0];
        public DataTable Rows = new DataTable();
        public List<int> SelectedRows = new List<int>();
        public Dictionary<string, string> CellColors = new Dictionary<string, string>();
        public int SelectionStart, SelectionLength;
        public bool TimerActive;
        public int TimerInterval;
    }

    public class MobileFormClient
    {
        public string Name;
        public MobileFormDetail Form;
        public Dictionary<string, ClientControl> Controls;
        public string BackgroundColor, Focus, OpenParameter, CloseParameter, Error;
        public bool Closed;
        public List<string> Log = new List<string>();
        public ManualResetEvent Ended = new ManualResetEvent(false);

        public MobileFormClient(WorkflowEngine engine, string name, string filename)
        {
            Name = name;
            Open(filename);
            engine.UICommand += Engine_UICommand;
        }

        void Open(string filename)
        {
            Form = new MobileFormDetail(new MobileFormMain { Filename = filename });
            WorkForm wf = WorkForm.LoadWorkForm(filename);
            Controls = new Dictionary<string, ClientControl>(StringComparer.OrdinalIgnoreCase);
            foreach (MobileFormControl m in Form.Controls)
            {
                var c = new ClientControl { Model = m };
                if (m.CheckBoxData != null) c.Value = m.CheckBoxData.Checked;
                if (m.DateTimePickerData != null) c.Value = m.DateTimePickerData.Value;
                if (m.CalendarData != null) c.Value = m.CalendarData.Value;
                if (m.ComboBoxData != null && m.ComboBoxData.Items.HasText())
                    c.Items = m.ComboBoxData.Items.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None).ToList();
                if (m.DataGridViewData != null)
                    c.Fields = m.DataGridViewData.Columns.OrderBy(x => x.Position).Select(x => x.DataPropertyName).ToArray();
                WFTimer timer = wf.GetControl(m.Name) as WFTimer;
                if (timer != null) { c.TimerActive = timer.Active; c.TimerInterval = timer.Interval; }
                Controls[m.Name] = c;
            }
        }

        public string Text(string name) { return Controls[name].Model.Text; }

        void Engine_UICommand(object sender, WorkFormUICommandEventArgs e)
        {
            if (e.MobileFormClient != Name) return;
            lock (Log) Log.Add(e.Command);
            string cmd = e.Command;
            int p = cmd.IndexOf('(');
            string verb = (p < 0 ? cmd : cmd.Substring(0, p)).ToLower();
            string arg = p < 0 ? string.Empty : cmd.Substring(p + 1, cmd.LastIndexOf(')') - p - 1);
            object[] pars = e.Data as object[];
            string name = pars != null && pars.Length > 0 ? Utility.GetString(pars[0]) : arg;
            ClientControl c;
            Controls.TryGetValue(name, out c);
            MobileFormControl m = c?.Model;

            switch (verb)
            {
                case "#start#": return;
                case "#end#": Ended.Set(); return;
                case "#error#": Error = Utility.GetString(e.Data); Ended.Set(); return;
                case "getenvironment": e.Data = "MobileForm"; return;
                case "getlayoutname": e.Data = Form.Layout.HasText() ? Form.Layout : "default"; return;
                case "msgbox":
                    // the user presses the first button offered
                    string buttons = arg.Split(',')[2].Trim().Trim('"');
                    e.Data = buttons.StartsWith("Yes") ? "Yes" : "OK";
                    return;
                case "openfiledialog": e.Data = string.Empty; return;   // the user cancels
                case "openform":
                    string form = Utility.GetString(e.Data).Split('&')[0];
                    string file = Path.Combine(Settings.WorkingDirectory, form.EndsWith(".wfo") ? form : form + ".wfo");
                    if (!File.Exists(file)) { SetError(e, "Formular " + form + " nicht gefunden"); return; }
                    Open(file);
                    OpenParameter = Utility.GetString(e.Data);
                    return;
                case "closeform": Closed = true; CloseParameter = Utility.GetString(e.Data); return;
                case "setbackgroundcolor": BackgroundColor = arg; return;
                case "playsystemsound": case "savedataxml": return;
                case "mobileformopenfile":
                    if (!File.Exists(Utility.GetString(e.Data))) SetError(e, "Datei nicht gefunden");
                    return;
                case "mobileformopenmail": case "mobileformphonecall": case "mobileformopenmap":
                    e.Data = true;
                    return;
                case "clearfields":
                    object ex = pars != null && pars.Length > 0 ? pars[0] : null;
                    var exclude = ex is string ? ((string)ex).Split(',').Select(x => x.Trim()).ToList()
                        : ex is IEnumerable ? ((IEnumerable)ex).Cast<object>().Select(x => x.ToString()).ToList() : new List<string>();
                    foreach (ClientControl t in Controls.Values.Where(x => x.Model.TextBoxData != null && !exclude.Contains(x.Model.Name, StringComparer.OrdinalIgnoreCase)))
                        t.Model.Text = string.Empty;
                    return;
                case "controlgroupsetvisible": case "controlgroupsetenabled":
                    bool on = Utility.GetBoolean(pars != null ? pars[1] : e.Data);
                    bool sub = pars != null && Utility.GetBoolean(pars[2]);
                    var group = Controls.Values.Where(x => x.Model.Group == arg || (sub && x.Model.Group.StartsWith(arg))).ToList();
                    if (group.Count == 0) { SetError(e, "Gruppe " + arg + " nicht gefunden"); return; }
                    foreach (ClientControl g in group)
                    {
                        if (verb == "controlgroupsetvisible") g.Model.IsVisible = on; else g.Enabled = on;
                    }
                    return;
                case "replacecrlf":
                    string[] a = arg.Split(new[] { ',' }, 2);
                    name = a[0].Trim();
                    Controls.TryGetValue(name, out c);
                    if (c == null) break;
                    c.Model.Text = c.Model.Text.Replace("\r\n", a[1].Substring(1));
                    return;
            }
            if (c == null) { SetError(e, "Control " + name + " nicht gefunden"); return; }
            switch (verb)
            {
                case "controlgettext": e.Data = m.Text; return;
                case "controlsettext": case "clearfield": m.Text = Utility.GetString(e.Data); return;
                case "controlgetvalue": e.Data = c.Value ?? m.Text; return;
                case "controlsetvalue": if (c.Value != null) c.Value = e.Data; else m.Text = Utility.GetString(e.Data); return;
                case "controlgetvisible": e.Data = m.IsVisible; return;
                case "controlsetvisible": m.IsVisible = Utility.GetBoolean(e.Data); return;
                case "controlsetenabled": c.Enabled = Utility.GetBoolean(e.Data); return;
                case "controlgetwidth": e.Data = m.SizeWidth; return;
                case "controlgetheight": e.Data = m.SizeHeight; return;
                case "controlgetlocationx": e.Data = m.LocationX; return;
                case "controlgetlocationy": e.Data = m.LocationY; return;
                case "controlsetwidth": m.SizeWidth = Utility.GetInteger(e.Data); return;
                case "controlsetheight": m.SizeHeight = Utility.GetInteger(e.Data); return;
                case "controlsetlocationx": m.LocationX = Utility.GetInteger(e.Data); return;
                case "controlsetlocationy": m.LocationY = Utility.GetInteger(e.Data); return;
                case "controlsetbackgroundcolor": m.BackColor = Utility.GetString(e.Data); return;
                case "controlsettextcolor": c.TextColor = Utility.GetString(e.Data); return;
                case "controlsetpicture": c.Picture = e.Data as Image; c.PictureSize = Utility.GetInteger(e.Tag); return;
                case "setfocus": Focus = m.Name; return;
                case "textboxgetreadonly": e.Data = m.TextBoxData.ReadOnly; return;
                case "textboxsetreadonly": m.TextBoxData.ReadOnly = Utility.GetBoolean(e.Data); return;
                case "textboxgetkeyboardenabled": e.Data = !m.TextBoxData.DisableKeyboard; return;
                case "textboxsetkeyboardenabled": m.TextBoxData.DisableKeyboard = !Utility.GetBoolean(e.Data); return;
                case "textboxselecttext":
                    c.SelectionStart = pars.Length > 1 ? Utility.GetInteger(pars[1]) : 0;
                    c.SelectionLength = pars.Length > 2 ? Utility.GetInteger(pars[2]) : m.Text.Length - c.SelectionStart;
                    e.Data = true;
                    return;
                case "timerstartstop":
                    c.TimerActive = Utility.GetBoolean(pars[1]);
                    if (pars.Length > 2) c.TimerInterval = Utility.GetInteger(pars[2]);
                    return;
                case "comboboxadditem":
                    if (pars[1] is IEnumerable && !(pars[1] is string)) c.Items.AddRange(((IEnumerable)pars[1]).Cast<object>().Select(x => Utility.GetString(x)));
                    else if (pars.Length > 2) c.Items.Insert(Utility.GetInteger(pars[2]), Utility.GetString(pars[1]));
                    else c.Items.Add(Utility.GetString(pars[1]));
                    return;
                case "comboboxaddtable":
                    foreach (DataRow r in ((DataTable)pars[1]).Rows) c.Items.Add(Utility.GetString(r[Utility.GetString(pars[2])]));
                    return;
                case "comboboxclear": c.Items.Clear(); c.SelectedIndex = -1; m.Text = string.Empty; return;
                case "comboboxremoveitem": c.Items.RemoveAt(Utility.GetInteger(pars[1])); return;
                case "comboboxgetselectedindex": e.Data = c.SelectedIndex; return;
                case "comboboxsetselectedindex":
                    c.SelectedIndex = Utility.GetInteger(pars[1]);
                    m.Text = c.SelectedIndex < 0 ? string.Empty : c.Items[c.SelectedIndex];
                    return;
                case "getfieldlist": e.Data = c.Fields; return;
                case "filldatagrid": c.Rows = (DataTable)e.Data; c.SelectedRows.Clear(); return;
                case "datagridgetrows": e.Data = c.Rows.Rows.Count; return;
                case "datagridgettext": int[] cell = (int[])e.Data; e.Data = Utility.GetString(c.Rows.Rows[cell[0]][cell[1]]); return;
                case "datagridgetselectedindex": e.Data = c.SelectedRows.Count == 0 ? -1 : c.SelectedRows[0]; return;
                case "datagridgetallselectedindexes": e.Data = c.SelectedRows.Select(x => x.ToString()).ToList(); return;
                case "datagridsetselectedindex": c.SelectedRows = new List<int> { Utility.GetInteger(pars[1]) }; return;
                case "datagridfind":
                    int col = Utility.GetInteger(pars[1]);
                    string text = Utility.GetString(pars[2]).ToLower(), mode = Utility.GetString(pars[3]).ToLower();
                    e.Data = -1;
                    for (int i = pars.Length > 4 ? Utility.GetInteger(pars[4]) : 0; i < c.Rows.Rows.Count; i++)
                    {
                        string v = Utility.GetString(c.Rows.Rows[i][col]).ToLower();
                        if (mode == "exact" ? v == text : mode == "left" ? v.StartsWith(text) : mode == "right" ? v.EndsWith(text) : v.Contains(text))
                        {
                            e.Data = i;
                            return;
                        }
                    }
                    return;
                case "datagridsort":
                    var view = new DataView(c.Rows) { Sort = $"[{c.Rows.Columns[Utility.GetInteger(pars[1])].ColumnName}] {Utility.GetString(pars[2])}" };
                    c.Rows = view.ToTable();
                    return;
                case "datagridrowsetbackgroundcolor": case "datagridrowsettextcolor":
                    c.CellColors[verb.Substring(11) + pars[1]] = Utility.GetString(pars[2]);
                    return;
                case "datagridcellsetbackgroundcolor": case "datagridcellsettextcolor":
                    c.CellColors[verb.Substring(12) + pars[1] + "," + pars[2]] = Utility.GetString(pars[3]);
                    return;
            }
        }

        static void SetError(WorkFormUICommandEventArgs e, string message)
        {
            e.Error = true;
            e.ErrorMessage = message;
        }
    }
}
