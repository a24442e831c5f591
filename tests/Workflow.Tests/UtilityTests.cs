using System;
using System.Collections.Generic;
using System.Linq;
using BraroTro;
using Xunit;

namespace Workflow.Tests
{
    public class UtilityTests
    {
        [Fact]
        public void RegistryValueIsReadBack()
        {
            string path = @"Software\Zenrilor\Workflow+Tests";
            string value = Guid.NewGuid().ToString();
            Utility.WriteRegistryValue(Utility.RegistryRootKeys.HKEY_LOCAL_MACHINE, path, "TestValue", value);
            Assert.Equal(value, Utility.ReadRegistryValue(Utility.RegistryRootKeys.HKEY_LOCAL_MACHINE, path, "TestValue", "default"));
            Assert.Equal("default", Utility.ReadRegistryValue(Utility.RegistryRootKeys.HKEY_LOCAL_MACHINE, path, "Missing", "default"));
        }

        [Fact]
        public void SerializedListRoundTrips()
        {
            var list = new NameValueList { { "Server", "localhost" }, { "Port", "21" } };
            var copy = (NameValueList)Utility.DeserializeObject(Utility.SerializeObject(list), typeof(NameValueList));
            Assert.Equal(list.Select(x => x.EntryName + "=" + x.EntryValue), copy.Select(x => x.EntryName + "=" + x.EntryValue));
        }

        [Fact]
        public void EasyEncryptRoundTrips()
        {
            string encrypted = Utility.EasyEncrypt("Geheim äöü");
            Assert.NotEqual("Geheim äöü", encrypted);
            Assert.Equal("Geheim äöü", Utility.EasyDecrypt(encrypted));
            Assert.Equal(string.Empty, Utility.EasyDecrypt(string.Empty));
        }

        [Fact]
        public void LoggedEntriesComeBackFromEventLog()
        {
            string marker = Guid.NewGuid().ToString("N");
            DateTime from = DateTime.Now.AddSeconds(-2);
            Utility.LogError(new InvalidOperationException("kaputt"), "Fehler " + marker, Utility.EventIdEnum.Error_Standard);
            Utility.LogMessage("Meldung " + marker, Utility.LogTypeEnum.Warning, Utility.EventIdEnum.Info_Standard);

            List<BpInterfaceEventLog> entries = Utility.GetEventLogEntries(DateTime.Now.AddSeconds(2), marker, from).ToList();

            Assert.Equal(2, entries.Count);
            Assert.Contains(entries, x => x.EntryType == "Error" && x.Message.Contains("kaputt"));
            Assert.Contains(entries, x => x.EntryType == "Warning" && x.Message.StartsWith("Meldung " + marker));
        }
    }
}
