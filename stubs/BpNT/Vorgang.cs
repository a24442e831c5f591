// Stand-in for BüroPlus (the COM server "BpNexT"): documents (Vorgänge), their positions and Wandeln.
// Append: the address must exist (Adressen, index Nr); the new Vorgang gets the BelegNr after the highest one in
// table Vorgang, Art, AdrNr and Dat (Arbeitsdatum). Positionen.Add: the article must exist (Artikel, index Nr); the
// position (BelegNr, ZeilenNr, ArtNr, Mge, Einh) goes to VorgangPosition (index Nr = BelegNr,ZeilenNr) at once.
// BüroPlus's own logic stays out: prices, discounts, taxes, freight and bills of materials are not calculated;
// Buchen and Stornieren only set GebuchtKz / StorniertKz; Wandeln copies the Vorgang and its positions.
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace BpNT
{
    public interface IAutoVorgang2 : IAutoVorgang
    {
        void Cancel();
        void Edit(string BelegNr);
        bool Stornieren(bool Archiv, bool Gutschrift, int GutschriftArt);
        string PossibleStorno();
    }

    public interface IAutoVorgang4 : IAutoVorgang3
    {
        void CalculateRabatt();
        void CalculateSteuer();
        void CalculateWaehrung();
        void CalculatePreis();
    }

    public interface IAutoVorgang6 : IAutoVorgang5
    {
        bool Buchen();
        void CalculateFracht();
        bool DoCalculateOnPost { get; set; }
    }

    public class AutoVorgang : IAutoVorgang8
    {
        private readonly Application _app;
        private AutoVorgangPositionen _positionen;

        internal AutoVorgang(Application App)
        {
            _app = App;
        }

        public AutoDataSet DataSet { get; private set; }
        public bool DoCalculateOnPost { get; set; }

        public AutoVorgangPositionen Positionen
        {
            get
            {
                if (DataSet == null)
                    throw new Exception("Kein Vorgang angelegt oder geöffnet");
                return _positionen ?? (_positionen = new AutoVorgangPositionen(_app, DataSet.Fields["BelegNr"].AsString));
            }
        }

        public void Append(int VorgangsArt, string AdressNr)
        {
            if (!_app.Finden("Adressen", "Nr", AdressNr))
                throw new Exception(string.Format("Adresse {0} nicht gefunden", AdressNr));

            AutoDataSet ds = _app.DataSetInfos["Vorgang"].CreateDataSet();
            string letzte = "0";
            for (ds.First(); !ds.Eof; ds.Next())
            {
                string nr = ds.Fields["BelegNr"].AsString;
                if (nr.Length > letzte.Length || (nr.Length == letzte.Length && string.CompareOrdinal(nr, letzte) > 0))
                    letzte = nr;
            }
            Match teile = Regex.Match(letzte, @"^(.*?)(\d*)$");
            string zahl = teile.Groups[2].Value;

            ds.Append();
            ds.Fields["BelegNr"].AsString = teile.Groups[1].Value + ((zahl == string.Empty ? 0 : long.Parse(zahl)) + 1).ToString().PadLeft(zahl.Length, '0');
            ds.Fields["Art"].AsInteger = VorgangsArt;
            ds.Fields["AdrNr"].AsString = AdressNr;
            ds.Fields["Dat"].AsDateTime = _app.Arbeitsdatum;
            DataSet = ds;
            _positionen = null;
        }

        public void Edit(string BelegNr)
        {
            Oeffnen(BelegNr);
            DataSet.Edit();
        }

        internal void Oeffnen(string BelegNr)
        {
            AutoDataSet ds = _app.DataSetInfos["Vorgang"].CreateDataSet();
            ds.Indices["BelegNr"].Select();
            ds.SetKey();
            ds.Fields["BelegNr"].AsString = BelegNr;
            if (!ds.GotoKey())
                throw new Exception(string.Format("Vorgang {0} nicht gefunden", BelegNr));
            DataSet = ds;
            _positionen = null;
        }

        public void Post()
        {
            DataSet?.Post();
        }

        public void Cancel()
        {
            DataSet?.Cancel();
        }

        public bool Stornieren(bool Archiv, bool Gutschrift, int GutschriftArt)
        {
            DataSet.Fields["StorniertKz"].AsBoolean = true;
            return true;
        }

        /// <summary>Mögliche Vorgangsarten einer Gutschrift: der Stellvertreter kennt keine.</summary>
        public string PossibleStorno()
        {
            return string.Empty;
        }

        public bool Buchen()
        {
            DataSet.Fields["GebuchtKz"].AsBoolean = true;
            return true;
        }

        public void CalculateRabatt()
        {
        }

        public void CalculateSteuer()
        {
        }

        public void CalculateWaehrung()
        {
        }

        public void CalculatePreis()
        {
        }

        public void CalculateFracht()
        {
        }
    }

    public class AutoVorgangPositionen
    {
        private readonly Application _app;
        private readonly string _belegNr;
        private AutoDataSet _ds;

        internal AutoVorgangPositionen(Application App, string BelegNr)
        {
            _app = App;
            _belegNr = BelegNr;
        }

        /// <summary>Die Positionen des Vorgangs (Bereich auf Index Nr).</summary>
        public AutoDataSet DataSet
        {
            get
            {
                if (_ds == null)
                {
                    _ds = _app.DataSetInfos["VorgangPosition"].CreateDataSet();
                    _ds.Indices["Nr"].Select();
                    _ds.SetRangeStart();
                    _ds.Fields["BelegNr"].AsString = _belegNr;
                    _ds.SetRangeEnd();
                    _ds.Fields["BelegNr"].AsString = _belegNr;
                    _ds.ApplyRange();
                }
                return _ds;
            }
        }

        public void Add(double Menge, string Einheit, string ArtikelNr)
        {
            if (!_app.Finden("Artikel", "Nr", ArtikelNr))
                throw new Exception(string.Format("Artikel {0} nicht gefunden", ArtikelNr));

            AutoDataSet ds = DataSet;
            int zeile = 0;
            for (ds.First(); !ds.Eof; ds.Next())
                zeile = Math.Max(zeile, ds.Fields["ZeilenNr"].AsInteger);

            ds.Append();
            ds.Fields["BelegNr"].AsString = _belegNr;
            ds.Fields["ZeilenNr"].AsInteger = zeile + 1;
            ds.Fields["ArtNr"].AsString = ArtikelNr;
            ds.Fields["Mge"].AsFloat = Menge;
            if (!string.IsNullOrEmpty(Einheit))
                ds.Fields["Einh"].AsString = Einheit;
            ds.Post();
        }

        // Stücklisten kennt der Stellvertreter nicht: es wird nichts aufgelöst.
        public bool StkListeAufloesen() { return false; }
        public bool StkListeAufloesenersteEbene() { return false; }
        public bool StkListeAufloesenArtikel() { return false; }
        public bool StkListeAufrollen() { return false; }
        public bool StkListeEinrollen() { return false; }
    }

    public class AutoWandeln
    {
        private readonly Application _app;

        internal AutoWandeln(Application App)
        {
            _app = App;
        }

        public string LastError { get; private set; } = string.Empty;

        /// <summary>Legt einen Vorgang der neuen Art als Kopie des Vorgangs mit seinen Positionen an.</summary>
        public string WandelnEx(string BelegNr, int VorgangArt, bool LieferDatKZ, DateTime LieferDatum, bool AzPaketKz,
            int AnzahlPakete, string VorgangNrNeu, LieferMengeSchluessel LieferMenge)
        {
            LastError = string.Empty;
            try
            {
                var quelle = new AutoVorgang(_app);
                quelle.Oeffnen(BelegNr);
                var ziel = new AutoVorgang(_app);
                ziel.Append(VorgangArt, quelle.DataSet.Fields["AdrNr"].AsString);
                if (!string.IsNullOrEmpty(VorgangNrNeu))
                    ziel.DataSet.Fields["BelegNr"].AsString = VorgangNrNeu;
                Kopieren(quelle.DataSet, ziel.DataSet, "ID", "BelegNr", "Art", "Dat");
                ziel.Post();

                AutoDataSet von = quelle.Positionen.DataSet;
                AutoDataSet nach = ziel.Positionen.DataSet;
                for (von.First(); !von.Eof; von.Next())
                {
                    nach.Append();
                    Kopieren(von, nach, "ID", "BelegNr");
                    nach.Fields["BelegNr"].AsString = ziel.DataSet.Fields["BelegNr"].AsString;
                    nach.Post();
                }
                return ziel.DataSet.Fields["BelegNr"].AsString;
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                return string.Empty;
            }
        }

        private static void Kopieren(AutoDataSet Von, AutoDataSet Nach, params string[] Ohne)
        {
            foreach (AutoField feld in Von.Fields)
            {
                if (feld.FieldType != "DataSet" && !Ohne.Contains(feld.Name, StringComparer.OrdinalIgnoreCase))
                    Nach.Fields[feld.Name].Value = feld.Value;
            }
        }
    }
}
