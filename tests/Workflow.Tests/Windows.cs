using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WorkflowCommon;
using WorkflowCommon.Controls;
using WorkflowCommon.SettingsForm;

namespace Workflow.Tests
{
    /// <summary>
    /// Helpers for tests of the windows under Xvfb: controls by name, the settings window as "WorkflowPlus.exe settings"
    /// opens it, and message boxes and dialogs answered by a timer as a user would answer them.
    /// </summary>
    internal static class Windows
    {
        /// <summary>
        /// Collects the text of each message box (and answers it with its first button: OK or Yes); the dialog named
        /// in HandleForm is handed once to Handler (after the timer's tick, so that its own message boxes are answered too).
        /// </summary>
        internal sealed class Dialogs : IDisposable
        {
            public readonly List<string> Texts = new List<string>();
            public string HandleForm;
            public Action<Form> Handler;
            private readonly Timer _timer = new Timer { Interval = 200 };

            public Dialogs()
            {
                _timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        var type = form.GetType();
                        if (type.Name == "MessageBoxForm")
                        {
                            Texts.Add((string)type.GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
                            ((Button[])type.GetField("buttons", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).First(b => b != null).PerformClick();
                        }
                        else if (type.Name == HandleForm)
                        {
                            HandleForm = null;
                            form.BeginInvoke(Handler, form);
                        }
                    }
                };
                _timer.Start();
            }

            public void Dispose() => _timer.Dispose();
        }

        internal static T Find<T>(Control root, string name) where T : Control => (T)root.Controls.Find(name, true).Single();

        internal static Control Select(frmSettings2 window, string command)
        {
            Find<SelectionList>(window, "selectionList1").Controls.OfType<FlatButton>().Single(b => b.CommandName == command).PerformClick();
            Application.DoEvents();
            return ((Panel)typeof(frmSettings2).GetField("panel1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window)).Controls[0];
        }

        internal static void Pump(Func<bool> until)
        {
            for (int i = 0; i < 100 && !until(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
        }

        internal static frmSettings2 OpenSettings()
        {
            CMain.ReadConfig();
            var window = new frmSettings2(frmSettings2.SettingsModeEnum.Engine, frmSettings2.SettingsTabEnum.MainSettings, string.Empty);
            window.SaveSettingsEvent += CMain.SaveConfig;
            window.Show();
            Application.DoEvents();
            return window;
        }

        /// <summary>The registry holds the settings of a working directory with the BüroPlus stand-in's data (PluginSettingsPanel asks BüroPlus).</summary>
        internal static void Configure()
        {
            CMain.ReadConfig();
            TestFiles.BueroPlus(TestFiles.NewFolder());
            CMain.SaveConfig();
        }

    }
}
