using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using WorkflowData;
using Xunit;

namespace Workflow.Tests
{
    public class WorkflowFileTests
    {
        [Fact]
        public void WorkflowLoadsChangesSavesAndLoadsAgain()
        {
            string folder = TestFiles.NewFolder();
            string file = TestFiles.CopyData("TimeTrigger.nwf", folder);

            WorkflowData.Workflow wf = WorkflowData.Workflow.LoadWorkflow(file);
            Trigger trigger = wf.Triggers.Single();
            Assert.Equal(DataTypeEnum.Time, trigger.TriggerType);
            Assert.Equal(IntervalUnitEnum.Minutes, trigger.IntervalUnit);
            Worker first = wf.Workers.Single(x => x.IdWorker == trigger.IdNextElement);
            Worker second = wf.Workers.Single(x => x.IdWorker == first.IdNextElement);
            Assert.Equal("Melden", second.Title);
            Assert.False(wf.HasChanges());

            second.Script = "MsgBox(\"geändert\")";
            Assert.True(wf.HasChanges());
            wf.SaveWorkflow();

            Assert.Equal(new[] { file }, Directory.GetFiles(folder));
            WorkflowData.Workflow again = WorkflowData.Workflow.LoadWorkflow(file);
            Assert.Equal("MsgBox(\"geändert\")", again.Workers.Single(x => x.Title == "Melden").Script);
            Assert.Equal(3, again.Triggers.Single().SoftErrorDelay);
        }

        [Fact]
        public void DamagedWorkflowFileThrowsAfterRetries()
        {
            string file = Path.Combine(TestFiles.NewFolder(), "kaputt.nwf");
            File.WriteAllText(file, "<Workflow><Triggers><Trigger>");
            Assert.Throws<InvalidOperationException>(() => WorkflowData.Workflow.LoadWorkflow(file));
        }
    }

    public class TriggerScheduleTests
    {
        private static Trigger Every(int interval, IntervalUnitEnum unit)
        {
            return new Trigger { Interval = interval, IntervalUnit = unit };
        }

        private static void AssertNear(DateTime expected, DateTime actual)
        {
            Assert.InRange(actual, expected.AddSeconds(-5), expected.AddSeconds(5));
        }

        [Fact]
        public void IntervalIsAddedToLastStartOrToNow()
        {
            DateTime now = DateTime.Now;
            Trigger t = Every(30, IntervalUnitEnum.Seconds);
            t.CalcNextExecutionTime(now);
            AssertNear(now.AddSeconds(30), t.NextExecution);

            t = Every(10, IntervalUnitEnum.Minutes);
            t.CalcNextExecutionTime(now.AddMinutes(-5));
            AssertNear(now.AddMinutes(5), t.NextExecution);

            // last start too long ago: the interval counts from now
            t = Every(2, IntervalUnitEnum.Hours);
            t.CalcNextExecutionTime(now.AddHours(-5));
            AssertNear(now.AddHours(2), t.NextExecution);

            t = Every(1, IntervalUnitEnum.Days);
            t.TimeStart = "06:30";
            t.CalcNextExecutionTime(now);
            Assert.Equal(now.Date.AddDays(1).AddHours(6).AddMinutes(30), t.NextExecution);
        }

        [Fact]
        public void OnlyListedWeekdaysAreUsed()
        {
            DateTime inTwoDays = DateTime.Now.Date.AddDays(2);
            Trigger t = Every(5, IntervalUnitEnum.Minutes);
            t.Weekdays = inTwoDays.DayOfWeek.ToString().Substring(0, 3);
            t.CalcNextExecutionTime(DateTime.Now);
            Assert.Equal(inTwoDays, t.NextExecution);
            Assert.False(t.CheckDay(DateTime.Now));
        }

        [Fact]
        public void TimeWindowMovesTheStart()
        {
            DateTime now = DateTime.Now;
            Trigger t = Every(5, IntervalUnitEnum.Minutes);
            DateTime start = now.Hour >= 3 ? now.AddHours(-3) : now.AddHours(2);
            t.TimeStart = start.ToString("HH:mm");
            t.TimeEnd = start.AddHours(1).ToString("HH:mm");
            t.CalcNextExecutionTime(now);

            DateTime expected = now.Date.AddHours(start.Hour).AddMinutes(start.Minute);
            Assert.Equal(now.Hour >= 3 ? expected.AddDays(1) : expected, t.NextExecution);
        }
    }

    public class PlaceholderTests
    {
        [Fact]
        public void PlaceholderValueComesFromPlaceholdersXml()
        {
            Settings.WorkingDirectory = TestFiles.NewFolder();
            TestFiles.CopyData("Placeholders.xml", Settings.WorkingDirectory);

            PlaceholderList list = PlaceholderList.Load();

            Assert.Equal("127.0.0.1", list.GetPlaceholderValue("[ftpserver]"));
            Assert.Equal("[Unbekannt]", list.GetPlaceholderValue("[Unbekannt]"));
            Assert.Equal("FtpServer", list.GetPlaceholderValue("FtpServer"));
        }
    }

    public class TableDefinitionTests
    {
        [Fact]
        public void TableXmlFileOfConnectionLoads()
        {
            Settings.WorkingDirectory = TestFiles.NewFolder();
            TestFiles.CopyData("tables_Test.xml", Settings.WorkingDirectory);
            Assert.Empty(Settings.GetTableList());

            var tables = new NextTableList(Settings.TableXmlFile("Test"));

            Assert.Equal(new[] { "artikel", "kunden" }, tables.GetTableNames());
            Assert.Equal(new[] { "GlobalInfo", "id", "name" }, tables.GetTable("kunden").Fields.Select(x => x.FieldName));
            Assert.Equal(new[] { "neu" }, new NextTableList { new NextTable("neu") }.GetTableNamesWithNested());

            TestFiles.CopyData("tables_Test.xml", Settings.WorkingDirectory, "tables.xml");
            Assert.Equal(2, Settings.GetTableList().Count);
        }
    }

    public class WorkFormFileTests
    {
        [Fact]
        public void WorkFormWithLayoutSavesAndLoads()
        {
            var form = new WorkForm { Name = "Erfassung", Filename = Path.Combine(TestFiles.NewFolder(), "Erfassung.wfo") };
            var text = new WFTextBox { IdControl = Guid.NewGuid(), Name = "txtMenge", Text = "1", Location = new Point(10, 10), Size = new Size(80, 20), TabIndex = 1 };
            form.Controls.Add(text);
            form.Controls.Add(new WFButton { IdControl = Guid.NewGuid(), Name = "btnOk", Text = "OK", TabIndex = 2 });
            form.Controls.Add(new WFDataGridView { IdControl = Guid.NewGuid(), Name = "grdArtikel", SourceTable = "artikel", TabIndex = 0 });
            form.Layouts.Add(new WorkFormLayout("Quer"));
            form.LayoutSetText("Quer", text.IdControl, "Menge quer");
            form.LayoutSetLocation("Quer", text.IdControl, new Point(200, 5));
            form.SaveWorkForm();

            WorkForm loaded = WorkForm.LoadWorkForm(form.Filename);

            Assert.Equal(new[] { "grdArtikel", "txtMenge", "btnOk" }, loaded.Controls.Select(x => x.Name));
            Assert.IsType<WFDataGridView>(loaded.GetControl("grdArtikel"));
            Assert.Equal("Menge quer", loaded.LayoutGetText("Quer", text.IdControl));
            Assert.Equal(new Point(200, 5), loaded.LayoutGetLocation("Quer", text.IdControl));
            Assert.Equal("1", loaded.LayoutGetText("default", text.IdControl));
            Assert.False(loaded.HasChanges());
        }
    }

    public class DeviceAndUserFileTests
    {
        [Fact]
        public void MobileDeviceListAndUserDataLoadAndSave()
        {
            Settings.WorkingDirectory = TestFiles.NewFolder();
            MobileDeviceInfoList.AddDeviceId("GERAET-1", "5.13");
            MobileDeviceInfoList devices = MobileDeviceInfoList.LoadDeviceList();
            devices[0].PasswordEnc = "pin1234";
            devices[0].Description = "Lager";
            MobileDeviceInfoList.SaveDeviceList(devices);

            MobileDeviceInfo device = MobileDeviceInfoList.LoadDeviceList().Single();
            Assert.Equal("5.13", device.Version);
            Assert.Equal("Lager", device.Description);
            Assert.NotEqual("pin1234", device.Password);
            Assert.Equal("pin1234", device.PasswordEnc);

            File.WriteAllText(Path.Combine(Settings.WorkingDirectory, "Erfassung.wfo"), string.Empty);
            var users = new UserDataList(Settings.WorkingDirectory);
            users.CreateNewItem().LoginName = "Lager1";
            users.Save(Settings.WorkingDirectory);

            UserDataList loaded = UserDataList.GetUserDataList(Settings.WorkingDirectory);
            Assert.Equal("Erfassung", loaded.GetUser("lager1").Forms.Single().FormName);
        }
    }
}
