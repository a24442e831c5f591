// Stand-in for BüroPlus (the COM server "BpNexT", coclass BpNT.Application), which can't run here.
// Plain in-process class; its data lives in files:
//   <Datenordner>/<Firma>/Firma.xml        company: Name, KundenNr, PLZ and its <Benutzer Name=".." Passwort=".."/>
//   <Datenordner>/<Firma>/Tabellen.xml     table definitions (fields, indices, nested tables)
//   <Datenordner>/<Firma>/<Mandant>/       MandPfad: one <Tabelle>.xml per table, Archiv/, Dokumente/, Protokoll.txt
// Datenordner: environment variable BPNEXT_DATEN, else <WorkflowData.Settings.WorkingDirectory>/BpNexT.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace BpNT
{
    public interface IAutoBase
    {
    }

    public interface IAutoAppObject8
    {
    }

    public class Application
    {
        private XElement _firma;
        private string _firmaPfad;
        private string _benutzer;
        private string _mandPfad = string.Empty;
        private Liste<AutoDataSetInfo> _infos;
        internal DateTime Arbeitsdatum = DateTime.Now.Date;

        internal static string Datenordner
        {
            get
            {
                return Environment.GetEnvironmentVariable("BPNEXT_DATEN")
                    ?? Path.Combine(WorkflowData.Settings.WorkingDirectory ?? Directory.GetCurrentDirectory(), "BpNexT");
            }
        }

        public int RequestRetryCount { get; set; }
        public int RequestTimeOut { get; set; }

        public string MandPfad { get { return _mandPfad; } }

        /// <summary>Meldet den Benutzer an der Firma an; der zweite Parameter wird nicht gebraucht.</summary>
        public void Init(string Firma, string Parameter, string Benutzer, string Passwort)
        {
            string pfad = Path.Combine(Datenordner, Firma ?? string.Empty);
            string datei = Path.Combine(pfad, "Firma.xml");
            if (!File.Exists(datei))
                throw new Exception(string.Format("Firma '{0}' nicht gefunden", Firma));

            XElement firma = XElement.Load(datei);
            bool gueltig = firma.Elements("Benutzer").Any(b =>
                string.Equals((string)b.Attribute("Name"), Benutzer, StringComparison.OrdinalIgnoreCase)
                && ((string)b.Attribute("Passwort") ?? string.Empty) == (Passwort ?? string.Empty));
            if (!gueltig)
                throw new Exception(string.Format("Anmeldung an Firma '{0}' fehlgeschlagen: Benutzer oder Passwort ungültig", Firma));

            _firma = firma;
            _firmaPfad = pfad;
            _benutzer = Benutzer;
        }

        public void SelectMand(string Mandant)
        {
            Angemeldet();
            string pfad = Path.Combine(_firmaPfad, Mandant ?? string.Empty);
            if (string.IsNullOrEmpty(Mandant) || !Directory.Exists(pfad))
                throw new Exception(string.Format("Mandant '{0}' nicht gefunden", Mandant));

            XElement tabellen = XElement.Load(Path.Combine(_firmaPfad, "Tabellen.xml"));
            _infos = new Liste<AutoDataSetInfo>("Tabelle", x => x.Name,
                tabellen.Elements("Tabelle").Select(t => new AutoDataSetInfo(this, t)));
            _mandPfad = pfad;
        }

        public void LogOff()
        {
            _firma = null;
            _infos = null;
            _mandPfad = string.Empty;
        }

        public Liste<AutoDataSetInfo> DataSetInfos
        {
            get
            {
                Angemeldet();
                if (_infos == null)
                    throw new Exception("Kein Mandant gewählt");
                return _infos;
            }
        }

        public void GetKundendaten(ref object KundenNr, ref object Firmenname, ref object PLZ)
        {
            Angemeldet();
            KundenNr = (string)_firma.Attribute("KundenNr");
            Firmenname = (string)_firma.Attribute("Name");
            PLZ = (string)_firma.Attribute("PLZ");
        }

        public string GetVersionEx()
        {
            Angemeldet();
            return "BpNT-Stellvertreter";
        }

        public object GetSpecialObject(SpecialObjects Objekt)
        {
            Angemeldet();
            switch (Objekt)
            {
                case SpecialObjects.soVorgang: return new AutoVorgang(this);
                case SpecialObjects.soAppObject: return new AutoAppObject(this);
                case SpecialObjects.soNachricht: return new AutoSpecialNachricht(this);
                case SpecialObjects.soLager: return new AutoLager(this);
                case SpecialObjects.soWandeln: return new AutoWandeln(this);
                case SpecialObjects.soDrucken: return new AutoSpecialDrucken(this);
                case SpecialObjects.soBanking: return new AutoSpecialBanking(this);
                case SpecialObjects.soDokumente: return new AutoDokument(this);
                case SpecialObjects.soZahlungsverkehr: return new AutoSpecialZahlungsverkehr(this);
                case SpecialObjects.soBuchungen: return new AutoSpecialBuchungen(this);
                case SpecialObjects.soOffenePosten: return new AutoSpecialOffenePosten(this);
                case SpecialObjects.soModificationMonitor: return new AutoModificationMonitor(this);
                case SpecialObjects.soEvents: return new AutoNotifications();
                default: throw new NotSupportedException(string.Format("Sonderobjekt {0} wird nicht unterstützt", Objekt));
            }
        }

        /// <summary>Mögliche Layoutgruppe eines Moduls für eine Tabelle: der Stellvertreter kennt keine Layouts.</summary>
        public string this[string Modul, string Tabelle]
        {
            get { Angemeldet(); return string.Empty; }
        }

        public AutoLayoutGroup OpenLayoutGroup(string Modul, string Gruppe)
        {
            Angemeldet();
            return new AutoLayoutGroup(this, Modul, Gruppe);
        }

        public string FunctionCall(string Aufruf)
        {
            Protokoll("Funktion", Aufruf);
            return string.Empty;
        }

        /// <summary>Gibt es in der Tabelle einen Datensatz mit diesem Wert im ersten Feld des Index?</summary>
        internal bool Finden(string Tabelle, string Index, string Wert)
        {
            AutoDataSet ds = DataSetInfos[Tabelle].CreateDataSet();
            AutoIndex index = ds.Indices[Index];
            index.Select();
            ds.SetKey();
            index.IndexFields[0].AsString = Wert;
            return ds.GotoKey();
        }

        private void Angemeldet()
        {
            if (_firma == null)
                throw new Exception("Büro+ ist nicht angemeldet");
        }

        private static readonly object _protokollSperre = new object();

        /// <summary>Hält eine Aktion (Druck, Nachricht, Buchung, ...) in Protokoll.txt des Mandanten fest.</summary>
        internal void Protokoll(string Aktion, params object[] Werte)
        {
            if (_mandPfad == string.Empty)
                throw new Exception("Kein Mandant gewählt");
            string zeile = string.Join("\t", new object[] { DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), _benutzer, Aktion }.Concat(Werte));
            lock (_protokollSperre)
            {
                File.AppendAllText(Path.Combine(_mandPfad, "Protokoll.txt"), zeile + Environment.NewLine);
            }
        }
    }

    /// <summary>Nach Namen (ohne Groß-/Kleinschreibung) abrufbare Liste.</summary>
    public class Liste<T> : List<T> where T : class
    {
        private readonly string _art;
        private readonly Func<T, string> _name;

        internal Liste(string Art, Func<T, string> Name, IEnumerable<T> Eintraege) : base(Eintraege)
        {
            _art = Art;
            _name = Name;
        }

        public T this[string Name]
        {
            get
            {
                return this.FirstOrDefault(x => string.Equals(_name(x), Name, StringComparison.OrdinalIgnoreCase))
                    ?? throw new Exception(string.Format("{0} '{1}' nicht vorhanden", _art, Name));
            }
        }
    }

    public class AutoAppObject
    {
        private readonly Application _app;

        internal AutoAppObject(Application App)
        {
            _app = App;
        }

        public object get_Property(PropPropertys Index)
        {
            if (Index != PropPropertys.propArbeitsdatum)
                throw new NotSupportedException(string.Format("Eigenschaft {0} wird nicht unterstützt", Index));
            return _app.Arbeitsdatum;
        }

        public void set_Property(PropPropertys Index, object Wert)
        {
            if (Index != PropPropertys.propArbeitsdatum)
                throw new NotSupportedException(string.Format("Eigenschaft {0} wird nicht unterstützt", Index));
            _app.Arbeitsdatum = Convert.ToDateTime(Wert);
        }
    }

    /// <summary>Meldefenster von Büro+: der Stellvertreter zeigt keine, das Ereignis kommt nie.</summary>
    public class AutoNotifications
    {
        public event IAutoNotificationsEvents_OnMeldFensterEventHandler OnMeldFenster;
    }
}
