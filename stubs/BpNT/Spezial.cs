// Stand-in for BüroPlus (the COM server "BpNexT"): the special objects for BüroPlus's own business logic
// (stock, printing, layouts, banking, payments, bookings, open items, messages, documents, change monitor).
// Each does the plainest thing: the action is written as a line to Protokoll.txt of the client (MandPfad);
// nothing is computed. Documents keep their file in MandPfad/Dokumente/<ID>. The stand-in keeps no change log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace BpNT
{
    public interface IAutoLager : IAutoBase
    {
    }

    public class AutoLager : IAutoLager2
    {
        private readonly Application _app;
        private string _artikelNr;
        private readonly AutoSeriennummern _seriennummern = new AutoSeriennummern();

        internal AutoLager(Application App)
        {
            _app = App;
        }

        public bool InitLager(string ArtikelNr, string Waehrung)
        {
            _artikelNr = ArtikelNr;
            return _app.Finden("Artikel", "Nr", ArtikelNr);
        }

        public AutoSeriennummern SerienNrObj() { return _seriennummern; }
        public AutoLagerAbgang Abgang() { return new AutoLagerAbgang(this); }
        public AutoLagerEinbuchen Einbuchen() { return new AutoLagerEinbuchen(this); }
        public AutoLagerUmbuchen Umbuchen() { return new AutoLagerUmbuchen(this); }

        internal void Buchen(string Aktion, string Lager, double Menge)
        {
            _app.Protokoll(Aktion, _artikelNr, Lager, Menge, string.Join(",", _seriennummern.Nummern));
        }
    }

    public class AutoSeriennummern
    {
        internal readonly List<string> Nummern = new List<string>();

        public void Add(string SerienNr)
        {
            Nummern.Add(SerienNr);
        }
    }

    public class AutoLagerAbgang
    {
        private readonly AutoLager _lager;
        internal AutoLagerAbgang(AutoLager Lager) { _lager = Lager; }

        public string LagerNr { get; set; }
        public double Menge { get; set; }

        public void Execute()
        {
            _lager.Buchen("Lagerabgang", LagerNr, Menge);
        }
    }

    public class AutoLagerEinbuchen
    {
        private readonly AutoLager _lager;
        internal AutoLagerEinbuchen(AutoLager Lager) { _lager = Lager; }

        public bool InLagerBuchen { get; set; }
        public bool AuftNrbuchen { get; set; }
        public string Auftragsnummer { get; set; }
        public string Belegnummer { get; set; }
        public int BelegPosition { get; set; }
        public string BestellNr { get; set; }
        public string Charge { get; set; }
        public int Einzelpreisfaktor { get; set; }
        public double EkBerechgrundlage { get; set; }
        public double EPreis { get; set; }
        public int EPreisMenge { get; set; }
        public bool InHistory { get; set; }
        public bool KalkVkPreis { get; set; }
        public string Kostenstellennummer { get; set; }
        public string LagerNummer { get; set; }
        public double Lagerzugang2 { get; set; }
        public string LieferantNr { get; set; }
        public bool PreisInLieferant { get; set; }
        public bool STDLieferant { get; set; }
        public int Mengenfaktor { get; set; }
        public bool MitEkNeu { get; set; }
        public DateTime Verfallsdatum { get; set; }

        public void Execute()
        {
            _lager.Buchen("Lagerzugang", LagerNummer, Lagerzugang2);
        }
    }

    public class AutoLagerUmbuchen
    {
        private readonly AutoLager _lager;
        internal AutoLagerUmbuchen(AutoLager Lager) { _lager = Lager; }

        public string VonLager { get; set; }
        public string NachLager { get; set; }
        public double Menge { get; set; }
        public DateTime Buchungsdatum { get; set; }
        public string Auftragsnummer { get; set; }
        public string Belegnummer { get; set; }
        public int BelegPosition { get; set; }
        public string Charge { get; set; }
        public string Kostenstellennummer { get; set; }
        public DateTime Verfallsdatum { get; set; }

        public void Execute()
        {
            _lager.Buchen("Lagerumbuchung", VonLager + ">" + NachLager, Menge);
        }
    }

    public class AutoSpecialDrucken
    {
        private readonly Application _app;
        internal AutoSpecialDrucken(Application App) { _app = App; }

        public AutoDruckenLayoutGroup OpenLayoutGroup(string Modul, string Gruppe)
        {
            return new AutoDruckenLayoutGroup(_app, Modul, Gruppe);
        }
    }

    public class AutoDruckenLayoutGroup
    {
        private readonly Application _app;
        private readonly string _modul;
        private readonly string _gruppe;

        internal AutoDruckenLayoutGroup(Application App, string Modul, string Gruppe)
        {
            _app = App;
            _modul = Modul;
            _gruppe = Gruppe;
        }

        public AutoDruckLayout this[string Layout]
        {
            get { return new AutoDruckLayout(_app, _modul, _gruppe, Layout); }
        }
    }

    /// <summary>Ein Drucklayout: gedruckt wird nichts, der Druck wird mit den Datensätzen (Lesezeichen) protokolliert.</summary>
    public class AutoDruckLayout
    {
        private readonly Application _app;
        private readonly string _modul;
        private readonly string _gruppe;

        internal AutoDruckLayout(Application App, string Modul, string Gruppe, string Name)
        {
            _app = App;
            _modul = Modul;
            _gruppe = Gruppe;
            this.Name = Name;
        }

        public string Name { get; }

        public void doPrintDirect(AutoDataSet DataSet, bool Fortschritt) { Ausgeben("Druck", DataSet); }
        public void doFaxDirect(AutoDataSet DataSet, bool Fortschritt) { Ausgeben("Fax", DataSet); }
        public void doPreview(AutoDataSet DataSet) { Ausgeben("Vorschau", DataSet); }

        private void Ausgeben(string Aktion, AutoDataSet DataSet)
        {
            _app.Protokoll(Aktion, _modul, _gruppe, Name, DataSet.Name, string.Join(",", DataSet.Sicht().Select(DataSet.Lesezeichen)));
        }
    }

    public class AutoLayoutGroup : IAutoLayoutGroup
    {
        private readonly Application _app;
        private readonly string _modul;
        private readonly string _gruppe;

        internal AutoLayoutGroup(Application App, string Modul, string Gruppe)
        {
            _app = App;
            _modul = Modul;
            _gruppe = Gruppe;
        }

        public AutoLayout ImportLayoutFromFile(string aFileName, ref string aLayoutName, bool aOverwrite)
        {
            return new AutoLayout(_app, _modul, _gruppe, aFileName);
        }

        public IEnumerator GetEnumerator()
        {
            return Enumerable.Empty<AutoLayout>().GetEnumerator();
        }
    }

    /// <summary>Ein Import-/Exportlayout aus einer Datei: ausgeführt wird nichts, der Lauf wird protokolliert.</summary>
    public class AutoLayout
    {
        private readonly Application _app;
        private readonly string[] _werte;

        internal AutoLayout(Application App, string Modul, string Gruppe, string Datei)
        {
            _app = App;
            _werte = new[] { Modul, Gruppe, Datei };
        }

        public AutoPreparedLayout doImport() { return new AutoPreparedLayout(() => _app.Protokoll("Import", _werte)); }
        public AutoPreparedLayout doExport() { return new AutoPreparedLayout(() => _app.Protokoll("Export", _werte)); }
    }

    public class AutoPreparedLayout
    {
        private readonly Action _ausfuehren;
        internal AutoPreparedLayout(Action Ausfuehren) { _ausfuehren = Ausfuehren; }

        public void Execute()
        {
            _ausfuehren();
        }
    }

    public class AutoSpecialBanking
    {
        private readonly Application _app;
        internal AutoSpecialBanking(Application App) { _app = App; }

        public bool ZahlungsverkehrOnlineAktualisieren(string Bankleitzahl, string Kontonummer, int BnkVerbindungsNummer, DateTime VonDatum,
            DateTime BisDatum, string RegularExpAdrNr, string RegularExpBelegNr, bool NurKontoauszuege)
        {
            _app.Protokoll("Banking", Bankleitzahl, Kontonummer, BnkVerbindungsNummer, VonDatum.ToString("yyyy-MM-dd"), BisDatum.ToString("yyyy-MM-dd"));
            return true;
        }
    }

    /// <summary>Zahlungsverkehr: der Stellvertreter hat keine Zahlungen, gebucht wird nichts.</summary>
    public class AutoSpecialZahlungsverkehr
    {
        private readonly Application _app;
        internal AutoSpecialZahlungsverkehr(Application App) { _app = App; }

        public AutoDataSet AuftragBuchen(bool OpAusgleich, bool BuchungenErstellen)
        {
            return Buchen("Auftrag");
        }

        public AutoDataSet FiBuBuchen(bool OpAusgleich, bool BuchungenErstellen, int FibuBuchNr)
        {
            return Buchen("FiBu " + FibuBuchNr);
        }

        private AutoDataSet Buchen(string Ziel)
        {
            _app.Protokoll("Zahlungsverkehr", Ziel);
            var info = new AutoDataSetInfo(_app, new XElement("Tabelle", new XAttribute("Name", "Zahlungsverkehr")));
            return new AutoDataSet(info, new Tabelle(null), null);
        }
    }

    public class AutoSpecialBuchungen
    {
        private readonly Application _app;
        private AutoDataSet _ds;
        private int _buchNr;
        private BuchungenZiel _ziel;

        internal AutoSpecialBuchungen(Application App) { _app = App; }

        public void Init(int BuchNr, BuchungenZiel Ziel)
        {
            _buchNr = BuchNr;
            _ziel = Ziel;
            _ds = _app.DataSetInfos["Buchungen"].CreateDataSet();
        }

        public AutoDataSet DataTable()
        {
            return _ds;
        }

        /// <summary>Bucht den aktuellen Datensatz: er wird protokolliert.</summary>
        public bool Buche()
        {
            if (_ds.Eof && _ds.Bof)
                return false;
            _app.Protokoll("Buchen", _ziel, _buchNr, _ds.Bookmark);
            return true;
        }
    }

    public class AutoSpecialOffenePosten : IAutoSpecialOffenePosten
    {
        private readonly Application _app;
        private AutoDataSet _posten;

        internal AutoSpecialOffenePosten(Application App) { _app = App; }

        public void InitOffenerPosten(AutoDataSet MasterData)
        {
            _posten = MasterData;
        }

        public bool OffenerPostenAusgleich(decimal AusgleichBetrag, string AusgleichWaehrung, decimal Skonto, bool RestIstNachlass,
            bool BuchSatzErstellen, bool KreditKarteVerwenden, DateTime Buchungsdatum)
        {
            _app.Protokoll("OP-Ausgleich", _posten.Name, _posten.Bookmark, AusgleichBetrag, AusgleichWaehrung, Skonto, Buchungsdatum.ToString("yyyy-MM-dd"));
            return true;
        }
    }

    public class AutoSpecialNachricht : IAutoSpecialNachricht
    {
        private readonly Application _app;
        internal AutoSpecialNachricht(Application App) { _app = App; }

        public void GrpNachricht(string Meldung, string MeldungArt, naNachrichtArt MeldungWichtigkeit, bool AlleMandanten, bool Erledigt)
        {
            _app.Protokoll("Nachricht", MeldungArt, MeldungWichtigkeit, AlleMandanten, Erledigt, Meldung);
        }
    }

    /// <summary>Änderungsmonitor: der Stellvertreter führt kein Änderungsprotokoll, es gibt keine Änderungen.</summary>
    public class AutoModificationMonitor : IAutoModificationMonitor
    {
        private readonly Application _app;
        internal AutoModificationMonitor(Application App) { _app = App; }

        public bool Init(string aTableName)
        {
            return _app.DataSetInfos.Exists(t => string.Equals(t.Name, aTableName, StringComparison.OrdinalIgnoreCase));
        }

        public void Setup(string aTableName, string aBezeichnung) { }
        public void FindClose() { }
        public bool FindFirst(out int aFunktionCode) { aFunktionCode = 0; return false; }
        public bool FindNext(int aStatusCode, out int aFunktionCode) { aFunktionCode = 0; return false; }
        public int AcquireFieldList(string aFields) { return 1; }
        public void ReleaseFieldList(int aHandle) { }
        public bool WriteAenderungsInfo(out int aStatusCode) { aStatusCode = 0; return true; }
        public object ReadFieldListDiffValues(int aHandle, int aOldValueMode) { return null; }
    }

    public class AutoDokument
    {
        private readonly Application _app;
        private string _datei;

        internal AutoDokument(Application App) { _app = App; }

        public AutoDataSet DataSet { get; private set; }

        public void InitDB(AutoDataSet MasterData)
        {
            DataSet = _app.DataSetInfos["Dokumente"].CreateDataSet();
        }

        public void Append()
        {
            DataSet.Append();
            _datei = null;
        }

        public void SetDokData(DokumentImportArt Art, string Datei)
        {
            _datei = Datei;
        }

        public void Post()
        {
            DataSet.Post();
            if (_datei == null)
                return;
            Directory.CreateDirectory(Path.GetDirectoryName(Ablage()));
            File.Copy(_datei, Ablage(), true);
        }

        public string GetDokDataEx(string Datei)
        {
            if (!File.Exists(Ablage()))
                return string.Format("Dokument {0} hat keine Datei", DataSet.Bookmark);
            File.Copy(Ablage(), Datei, true);
            return string.Empty;
        }

        private string Ablage()
        {
            return Path.Combine(_app.MandPfad, "Dokumente", DataSet.Bookmark);
        }
    }
}
