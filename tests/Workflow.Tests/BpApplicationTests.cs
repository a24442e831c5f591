using System;
using BpApplication;
using WorkflowData;
using Xunit;

namespace Workflow.Tests
{
    /// <summary>
    /// BPApplication as the engine uses it, against the BüroPlus stand-in (stubs/BpNT) on a copy of Data/Bp:
    /// company "Muster" with the clients "Haupt" (main connection) and "Filiale" (connection "Filiale").
    /// </summary>
    public class BpApplicationTests : IDisposable
    {
        public BpApplicationTests()
        {
            string folder = TestFiles.NewFolder();
            TestFiles.BueroPlus(folder);
            BPApplication.ReleaseBpApp();
        }

        public void Dispose()
        {
            BPApplication.ReleaseBpApp();
        }

        [Fact]
        public void ConnectsOnlyWithValidPasswordAndReadsCustomerData()
        {
            Assert.True(BPApplication.TestConnection("Muster", "Admin", "geheim", "Haupt"));
            Exception refused = Assert.ThrowsAny<Exception>(() => BPApplication.TestConnection("Muster", "Admin", "falsch", "Haupt"));
            Assert.Contains("Passwort", refused.Message);

            string number = string.Empty, company = string.Empty, zip = string.Empty;
            BPApplication.GetKundendaten(ref number, ref company, ref zip);
            Assert.Equal(new[] { "4711", "Muster GmbH", "10115" }, new[] { number, company, zip });

            Settings.BPPassword = "falsch";
            BPApplication.ReleaseBpApp();
            Assert.ThrowsAny<Exception>(() => BPApplication.GetKundendaten(ref number, ref company, ref zip));
        }

        [Fact]
        public void ReadsByKeyRangeAndFilterAndAPostedChangeIsSeenByANewDataset()
        {
            BPDataset addresses = BPApplication.GetDataset("Adressen");
            Assert.Equal("Schmidt KG", addresses.GetRecord("AdrNr", "Nr", "10002").GetValueString("Na1"));

            Assert.True(addresses.SetRangeFilter("Nr", "AdrNr", "10001", "10002"));
            Assert.Equal(2, addresses.RecordCount);
            addresses.FetchLast();
            Assert.Equal("10002", addresses.GetValueString("AdrNr"));
            addresses.SetRangeFilter("Nr", "AdrNr", "?2*");
            Assert.Equal("Weber AG", addresses.GetValueString("Na1"));
            addresses.CancelRange();

            addresses.SetFilterFree("Ort = 'Berlin' and Status <> 'Lieferant'");
            Assert.Equal(1, addresses.RecordCount);
            Assert.Equal("Müller GmbH", addresses.GetValueString("Na1"));
            addresses.Filtered = false;

            BPDataClass address = addresses.GetRecord("AdrNr", "Nr", "10001");
            address.Edit();
            address.SetValue("Ort", "Potsdam");
            Assert.True(address.Update());

            BPDataset again = BPApplication.GetDataset("Adressen");
            Assert.True(again.SetFilter("Nr", "AdrNr", "10001"));
            Assert.Equal("Potsdam", again.GetValueString("Ort"));
        }

        [Fact]
        public void UnknownTableIsReported()
        {
            Exception error = Assert.ThrowsAny<Exception>(() => BPApplication.GetDataset("Lieferscheine"));
            Assert.Contains("Tabelle 'Lieferscheine' nicht vorhanden", error.InnerException.Message);
        }

        [Fact]
        public void MissingVorgangAddressOrArticleIsRefused()
        {
            var bp = new BPApplication();
            Assert.False(bp.VorgangPositionAdd(string.Empty, "999999", "A001", 1));
            Assert.False(bp.VorgangPositionAdd(string.Empty, "100017", "X999", 1));
            Assert.Equal(0, BPApplication.GetDataset("VorgangPosition").RecordCount);
            Assert.ThrowsAny<Exception>(() => bp.VorgangAdd(string.Empty, "99999", 1, null));
        }
    }
}
