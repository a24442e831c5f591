using System;
using System.Collections.Generic;
using System.IO;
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
        private readonly string _mandPfad;

        public BpApplicationTests()
        {
            string folder = TestFiles.NewFolder();
            TestFiles.BueroPlus(folder);
            _mandPfad = Path.Combine(folder, "BpNexT", "Muster", "Haupt");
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
        public void GivesNextNumbersAfterExistingRecordsAndFindsArticleByBarcode()
        {
            Assert.Equal("10003", BPApplication.GetNextAddressNumber(string.Empty, "10001"));
            Assert.Equal("A003", BPApplication.GetNextArticleNumber(string.Empty, "A001"));
            Assert.Equal("A002", BPApplication.GetArtNrByBarcode(string.Empty, "4000000000024"));
            Assert.Equal(string.Empty, BPApplication.GetArtNrByBarcode(string.Empty, "4000000000099"));
        }

        [Fact]
        public void AddsVorgangWithTwoPositionsAndCopiesIt()
        {
            var bp = new BPApplication();
            string belegNr = bp.VorgangAdd(string.Empty, "10001", 1, null);
            Assert.Equal("100018", belegNr);
            Assert.True(bp.VorgangPositionAdd(string.Empty, belegNr, "A001", 5));
            Assert.True(bp.VorgangPositionAdd(string.Empty, belegNr, "A002", 2.5m));

            string copy = bp.VorgangCopy(string.Empty, belegNr, string.Empty, 2, false);
            Assert.Equal("100019", copy);

            BPDataset vorgang = BPApplication.GetDataset("Vorgang");
            Assert.True(vorgang.SetFilter("BelegNr", "BelegNr", copy));
            Assert.Equal("10001", vorgang.GetValueString("AdrNr"));
            Assert.Equal(2, vorgang.GetValueInteger("Art"));

            BPDataset positions = BPApplication.GetDataset("VorgangPosition");
            positions.SetRangeFilter("Nr", "BelegNr", copy);
            Assert.Equal(2, positions.RecordCount);
            Assert.Equal("A001", positions.GetValueString("ArtNr"));
            Assert.Equal(5, positions.GetValueFloat("Mge"));
            positions.FetchNext();
            Assert.Equal("A002", positions.GetValueString("ArtNr"));
            Assert.Equal(2.5, positions.GetValueFloat("Mge"));
        }

        [Fact]
        public void CopiesAddressAndRecordToAnotherConnection()
        {
            var bp = new BPApplication();
            Assert.Equal("50000", bp.AddressCopy(string.Empty, "10001", "Filiale", false));

            BPDataset address = BPApplication.GetDataset("Filiale:Adressen");
            Assert.True(address.SetFilter("Nr", "AdrNr", "50000"));
            Assert.Equal("Müller GmbH", address.GetValueString("Na1"));
            BPDataset anschriften = BPApplication.GetDataset("Filiale:Anschriften");
            anschriften.SetRangeFilter("AdrNrAnsNr", "AdrNr", "50000");
            Assert.Equal(2, anschriften.RecordCount);
            Assert.Equal("Anna Müller", BPApplication.GetDataset("Filiale:Ansprechpartner").GetValueString("Na"));

            int id = bp.DatasetRecordCopy(string.Empty, "Artikel", 2, "Filiale", null, null, false, string.Empty, string.Empty, null, string.Empty, null);
            BPDataset article = BPApplication.GetDataset("Filiale:Artikel");
            Assert.True(article.SetPositionById(id));
            Assert.Equal("A002", article.GetValueString("ArtNr"));
        }

        [Fact]
        public void LogsMessagesAndMovesAndCopiesToArchive()
        {
            var bp = new BPApplication();
            Assert.True(bp.ProtokollEintrag(string.Empty, "Import fertig", "Workflow", 2, false));
            bp.BenutzerNachricht(string.Empty, "Bitte Preise prüfen", "Einkauf", 0, true, false);
            string log = File.ReadAllText(Path.Combine(_mandPfad, "Protokoll.txt"));
            Assert.Contains("Import fertig", log);
            Assert.Contains("Bitte Preise prüfen", log);

            string error;
            Assert.True(bp.MoveFromToArchiv(string.Empty, "Adressen", "Nr", "AdrNr", "10002", out error));
            Assert.False(BPApplication.GetDataset("Adressen").SetFilter("Nr", "AdrNr", "10002"));
            Assert.True(bp.CopyFromToArchiv(string.Empty, "Artikel", "Nr", "ArtNr", "A001", out error));
            Assert.True(BPApplication.GetDataset("Artikel").SetFilter("Nr", "ArtNr", "A001"));
            Assert.Contains("\"10002\"", File.ReadAllText(Path.Combine(_mandPfad, "Archiv", "Adressen.xml")));
            Assert.Contains("\"A001\"", File.ReadAllText(Path.Combine(_mandPfad, "Archiv", "Artikel.xml")));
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
