// Stand-in for BüroPlus (the COM server "BpNexT"): the dataset cursor over a table of the stand-in
// (index, key, range, wildcard range, filter, navigation, bookmarks, append/edit/post/cancel/delete, nested tables).
// Filter: Feld = 'Text' | Zahl, with = <> < > <= >=, and/or/not and brackets; 'Text*' with = matches the beginning.
// Wildcard range: "?Muster1,Muster2" on the fields of the selected index, * any text, ? one character.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace BpNT
{
    public class AutoFields : Liste<AutoField>
    {
        internal AutoFields(IEnumerable<AutoField> Felder) : base("Feld", x => x.Name, Felder)
        {
        }
    }

    public class AutoIndices : Liste<AutoIndex>
    {
        internal AutoIndices(IEnumerable<AutoIndex> Indizes) : base("Index", x => x.Name, Indizes)
        {
        }
    }

    public class AutoIndex
    {
        private readonly AutoDataSet _ds;

        internal AutoIndex(AutoDataSet Ds, AutoIndexInfo Info)
        {
            _ds = Ds;
            Name = Info.Name;
            IndexFields = new AutoFields(Info.IndexFields.Select(f => Ds.Fields[f.Name]).ToList());
        }

        public string Name { get; }
        public AutoFields IndexFields { get; }

        public void Select()
        {
            _ds.IndexWaehlen(this);
        }
    }

    public class AutoDataSet : IAutoDataSet
    {
        private class Schluessel
        {
            internal readonly XElement Werte = new XElement("Satz");
            internal int Anzahl;
        }

        private readonly AutoDataSetInfo _info;
        private readonly Tabelle _tab;
        private readonly AutoDataSet _parent;
        private AutoIndex _index;
        private DataSetState _zustand = DataSetState.dsBrowse;
        private XElement _satz;
        private XElement _puffer;
        private int _pos;
        private bool _eof = true;
        private bool _bof = true;
        private Schluessel _ziel, _suche, _anfang, _ende, _bereichAnfang, _bereichEnde;
        private bool _bereich;
        private Regex[] _wildcard;
        private string _filter = string.Empty;
        private bool _filtered;
        private Func<XElement, bool> _filterPruefung;
        private List<XElement> _sicht;
        private int _sichtStand;
        private XElement _sichtContainer;
        private Liste<AutoDataSet> _nested;

        internal AutoDataSet(AutoDataSetInfo Info, Tabelle Tab, AutoDataSet Parent)
        {
            _info = Info;
            _tab = Tab;
            _parent = Parent;
            Fields = new AutoFields(Info.Fields.Select(f => new AutoField(this, f)).ToList());
            Indices = new AutoIndices(Info.Indices.Select(i => new AutoIndex(this, i)).ToList());
            _index = Indices.FirstOrDefault();
            First();
        }

        public Application Application { get { return _info.App; } }
        public string Name { get { return _info.Name; } }
        public AutoFields Fields { get; }
        public AutoIndices Indices { get; }
        public DataSetState State { get { return _zustand; } }
        public bool Eof { get { Sicht(); return _eof; } }
        public bool Bof { get { Sicht(); return _bof; } }
        public int RecordCount { get { return Sicht().Count; } }

        public Liste<AutoDataSet> NestedDataSets
        {
            get
            {
                return _nested ?? (_nested = new Liste<AutoDataSet>("Tabelle", x => x.Name,
                    _info.NestedDataSets.Select(n => new AutoDataSet(n, null, this)).ToList()));
            }
        }

        #region Navigation

        public void First()
        {
            Browse();
            Sicht();
            Anfang();
        }

        public void Last()
        {
            Browse();
            if (Sicht().Count == 0)
                Leer();
            else
                Setzen(_sicht.Count - 1);
        }

        public void Next()
        {
            Browse();
            if (_satz == null || _pos + 1 >= Sicht().Count)
                _eof = true;
            else
                Setzen(_pos + 1);
        }

        public void Prior()
        {
            Browse();
            Sicht();
            if (_satz == null || _pos == 0)
                _bof = true;
            else
                Setzen(_pos - 1);
        }

        public string Bookmark
        {
            get { Sicht(); return _satz == null ? string.Empty : Lesezeichen(_satz); }
            set
            {
                Browse();
                int i = Sicht().FindIndex(r => Lesezeichen(r) == value);
                if (i < 0)
                    throw new Exception(string.Format("Lesezeichen '{0}' in {1} nicht gefunden", value, Name));
                Setzen(i);
            }
        }

        internal string Lesezeichen(XElement Satz)
        {
            AutoFieldInfo id = _info.Fields.FirstOrDefault(f => f.Art == FeldDefArt.fdaAutoInc);
            return id != null ? (string)Satz.Attribute(id.Name) : Satz.ElementsBeforeSelf("Satz").Count().ToString();
        }

        #endregion

        #region Index, Schlüssel, Bereich, Filter

        internal void IndexWaehlen(AutoIndex Index)
        {
            Browse();
            if (Index != _index)
            {
                _bereich = false;
                _wildcard = null;
            }
            _index = Index;
            _sicht = null;
        }

        public int KeyFieldCount
        {
            get { return _ziel == null ? 0 : _ziel.Anzahl; }
            set { if (_ziel != null) _ziel.Anzahl = value; }
        }

        public void SetKey()
        {
            Browse();
            _ziel = _suche = new Schluessel();
            _zustand = DataSetState.dsSetKey;
        }

        public void EditKey()
        {
            Browse();
            _ziel = _suche = _suche ?? new Schluessel();
            _zustand = DataSetState.dsSetKey;
        }

        public bool GotoKey()
        {
            Browse();
            int n = Anzahl(_suche);
            int i = Sicht().FindIndex(r => Vergleich(r, _suche.Werte, n) == 0);
            if (i < 0)
                return false;
            Setzen(i);
            return true;
        }

        public void GotoNearest()
        {
            Browse();
            int n = Anzahl(_suche);
            int i = Sicht().FindIndex(r => Vergleich(r, _suche.Werte, n) >= 0);
            if (i >= 0)
                Setzen(i);
            else if (_sicht.Count == 0)
                Leer();
            else
            {
                Setzen(_sicht.Count - 1);
                _eof = true;
            }
        }

        public void SetRangeStart()
        {
            Browse();
            _ziel = _anfang = new Schluessel();
            _zustand = DataSetState.dsSetKey;
        }

        public void SetRangeEnd()
        {
            Browse();
            _ziel = _ende = new Schluessel();
            _zustand = DataSetState.dsSetKey;
        }

        public void ApplyRange()
        {
            Browse();
            _bereich = true;
            _bereichAnfang = _anfang;
            _bereichEnde = _ende;
            _wildcard = null;
            _sicht = null;
            First();
        }

        public void WildcardRange(string Ausdruck)
        {
            Browse();
            if (Ausdruck.StartsWith("?"))
                Ausdruck = Ausdruck.Substring(1);
            _wildcard = Ausdruck.Trim('{', '}').Split(',')
                .Select(m => new Regex("^" + Regex.Escape(m.Trim()).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase))
                .ToArray();
            _bereich = false;
            _sicht = null;
            First();
        }

        public bool IsRanged()
        {
            return _bereich || _wildcard != null;
        }

        public void CancelRange()
        {
            Browse();
            _bereich = false;
            _wildcard = null;
            _sicht = null;
            First();
        }

        public string Filter
        {
            get { return _filter; }
            set
            {
                _filter = value ?? string.Empty;
                _filterPruefung = _filter.Trim() == string.Empty ? null : new FilterLeser(this, _filter).Lesen();
                _sicht = null;
            }
        }

        public bool Filtered
        {
            get { return _filtered; }
            set
            {
                _filtered = value;
                _sicht = null;
                First();
            }
        }

        #endregion

        #region Bearbeiten

        public void Append()
        {
            Browse();
            _puffer = new XElement("Satz");
            _zustand = DataSetState.dsInsert;
        }

        public void Edit()
        {
            if (_zustand == DataSetState.dsEdit || _zustand == DataSetState.dsInsert)
                return;
            Browse();
            Sicht();
            if (_satz == null)
            {
                Append();
                return;
            }
            _puffer = new XElement("Satz", _satz.Attributes());
            _zustand = DataSetState.dsEdit;
        }

        public void Post()
        {
            if (_zustand != DataSetState.dsEdit && _zustand != DataSetState.dsInsert)
            {
                _zustand = DataSetState.dsBrowse;
                return;
            }
            lock (Tabelle.Sperre)
            {
                XElement container = Container(true);
                if (_zustand == DataSetState.dsInsert)
                {
                    AutoFieldInfo id = _info.Fields.FirstOrDefault(f => f.Art == FeldDefArt.fdaAutoInc);
                    if (id != null && _puffer.Attribute(id.Name) == null)
                    {
                        int naechste = Math.Max((int?)container.Attribute("LetzteID") ?? 0,
                            container.Elements("Satz").Select(s => (int?)s.Attribute(id.Name) ?? 0).DefaultIfEmpty().Max()) + 1;
                        _puffer.SetAttributeValue(id.Name, naechste);
                        container.SetAttributeValue("LetzteID", naechste);
                    }
                    container.Add(_puffer);
                    _satz = _puffer;
                }
                else
                {
                    _satz.ReplaceAttributes(_puffer.Attributes());
                }
                _puffer = null;
                _zustand = DataSetState.dsBrowse;
                _sichtContainer = container;
                _eof = _bof = false;
                Geaendert();
            }
        }

        public void Cancel()
        {
            _puffer = null;
            _zustand = DataSetState.dsBrowse;
        }

        public void Delete()
        {
            bool neu = _zustand == DataSetState.dsInsert;
            Cancel();
            if (neu)
                return;
            lock (Tabelle.Sperre)
            {
                Sicht();
                if (_satz == null)
                    throw new Exception(string.Format("Kein Datensatz zum Löschen in {0}", Name));
                _satz.Remove();
                Geaendert();
            }
        }

        public void DeleteAll()
        {
            Cancel();
            lock (Tabelle.Sperre)
            {
                foreach (XElement satz in Sicht().ToList())
                    satz.Remove();
                Geaendert();
            }
            First();
        }

        /// <summary>Änderungen verschachtelter Tabellen stehen schon im Datensatz der übergeordneten Tabelle.</summary>
        public void PostNestedDataSet()
        {
        }

        public void LockTable(dbLockType Sperre)
        {
        }

        public void UnLockTableAll()
        {
        }

        /// <summary>Setzt Erstellt-/Geändert-Datum und -Bearbeiter, soweit die Tabelle diese Felder hat.</summary>
        public void SetSatzDatum(DateTime ErstDat, string ErstBzr, DateTime AendDat, string AendBzr)
        {
            var werte = new Dictionary<string, object> { ["ErstDat"] = ErstDat, ["ErstBzr"] = ErstBzr, ["AendDat"] = AendDat, ["AendBzr"] = AendBzr };
            foreach (AutoField feld in Fields.Where(f => werte.ContainsKey(f.Name)))
                feld.Value = werte[feld.Name];
        }

        /// <summary>Verschiebt den aktuellen Datensatz ins Archiv des Mandanten (MandPfad/Archiv).</summary>
        public bool MoveFromToHistory()
        {
            if (!CopyFromToHistory())
                return false;
            Delete();
            return true;
        }

        /// <summary>Kopiert den aktuellen Datensatz ins Archiv des Mandanten (MandPfad/Archiv).</summary>
        public bool CopyFromToHistory()
        {
            Browse();
            Sicht();
            if (_satz == null || _tab?.Datei == null)
                return false;
            Tabelle archiv = Tabelle.Oeffnen(Path.Combine(Path.GetDirectoryName(_tab.Datei), "Archiv", Path.GetFileName(_tab.Datei)));
            lock (Tabelle.Sperre)
            {
                archiv.Wurzel.Add(new XElement(_satz));
                archiv.Speichern();
            }
            return true;
        }

        #endregion

        public string GetInfoString()
        {
            return string.Join(";", Fields.Where(f => f.FieldType != "DataSet").Select(f => f.Name + "=" + f.AsString));
        }

        #region intern

        internal XElement Lesesatz()
        {
            if (_zustand == DataSetState.dsSetKey)
                return _ziel.Werte;
            if (_zustand == DataSetState.dsEdit || _zustand == DataSetState.dsInsert)
                return _puffer;
            Sicht();
            return _satz;
        }

        internal XElement Schreibsatz()
        {
            if (_zustand == DataSetState.dsBrowse)
                throw new Exception(string.Format("{0} ist nicht im Bearbeitungsmodus", Name));
            return Lesesatz();
        }

        private XElement Elternsatz()
        {
            if (_zustand == DataSetState.dsInsert)
                return _puffer;
            Sicht();
            return _satz;
        }

        /// <summary>Die Datensätze: die Tabellendatei oder, verschachtelt, das Element im Datensatz der übergeordneten Tabelle.</summary>
        private XElement Container(bool Anlegen)
        {
            if (_tab != null)
                return _tab.Wurzel;
            XElement satz = _parent.Elternsatz();
            if (satz == null)
            {
                if (Anlegen)
                    throw new Exception(string.Format("Kein Datensatz in {0} für {1}", _parent.Name, Name));
                return null;
            }
            XElement container = satz.Element(Name);
            if (container == null && Anlegen)
                satz.Add(container = new XElement(Name));
            return container;
        }

        private void Geaendert()
        {
            Tabelle.Stand++;
            if (_tab != null)
                _tab.Speichern();
            else if (_parent.State != DataSetState.dsInsert)
                _parent.Geaendert();
        }

        private void Browse()
        {
            if (_zustand == DataSetState.dsEdit || _zustand == DataSetState.dsInsert)
                Post();
            _zustand = DataSetState.dsBrowse;
        }

        /// <summary>Die Datensätze in Bereich und Filter, nach dem gewählten Index sortiert.</summary>
        internal List<XElement> Sicht()
        {
            lock (Tabelle.Sperre)
            {
                XElement container = Container(false);
                if (_sicht != null && _sichtStand == Tabelle.Stand && _sichtContainer == container)
                    return _sicht;

                IEnumerable<XElement> saetze = container == null ? Enumerable.Empty<XElement>() : container.Elements("Satz");
                if (_bereich)
                    saetze = saetze.Where(r => Vergleich(r, _bereichAnfang) >= 0 && Vergleich(r, _bereichEnde) <= 0);
                if (_wildcard != null)
                    saetze = saetze.Where(r => _wildcard.Select((w, i) => i >= _index.IndexFields.Count || w.IsMatch(_index.IndexFields[i].TextVon(r))).All(x => x));
                if (_filtered && _filterPruefung != null)
                    saetze = saetze.Where(_filterPruefung);
                if (_index != null)
                    saetze = saetze.OrderBy(r => r, Comparer<XElement>.Create((a, b) => Vergleich(a, b, _index.IndexFields.Count)));

                bool neu = container != _sichtContainer;
                _sicht = saetze.ToList();
                _sichtStand = Tabelle.Stand;
                _sichtContainer = container;

                if (neu)
                    Anfang();
                else if (_satz != null)
                {
                    int i = _sicht.IndexOf(_satz);
                    if (i >= 0)
                        _pos = i;
                    else if (_satz.Parent != container)
                    {
                        if (_sicht.Count == 0)
                            Leer();
                        else
                            _satz = _sicht[_pos = Math.Min(_pos, _sicht.Count - 1)];
                    }
                }
                return _sicht;
            }
        }

        private void Anfang()
        {
            if (_sicht.Count == 0)
                Leer();
            else
            {
                Setzen(0);
                _bof = true;
            }
        }

        private void Setzen(int Position)
        {
            _pos = Position;
            _satz = _sicht[Position];
            _eof = _bof = false;
        }

        private void Leer()
        {
            _satz = null;
            _pos = 0;
            _eof = _bof = true;
        }

        private int Vergleich(XElement Satz, Schluessel Wert)
        {
            return Wert == null ? 0 : Vergleich(Satz, Wert.Werte, Anzahl(Wert));
        }

        private int Vergleich(XElement A, XElement B, int Felder)
        {
            for (int i = 0; i < Felder; i++)
            {
                int ergebnis = Werte.Vergleichen(_index.IndexFields[i].Wert(A), _index.IndexFields[i].Wert(B));
                if (ergebnis != 0)
                    return ergebnis;
            }
            return 0;
        }

        /// <summary>Anzahl der verglichenen Indexfelder: KeyFieldCount oder die führenden gesetzten Felder.</summary>
        private int Anzahl(Schluessel Wert)
        {
            if (_index == null)
                throw new Exception(string.Format("Kein Index für {0} gewählt", Name));
            if (Wert.Anzahl > 0)
                return Math.Min(Wert.Anzahl, _index.IndexFields.Count);
            int n = 0;
            while (n < _index.IndexFields.Count && Wert.Werte.Attribute(_index.IndexFields[n].Name) != null)
                n++;
            return n;
        }

        private class FilterLeser
        {
            private readonly AutoDataSet _ds;
            private readonly string _filter;
            private readonly List<string> _teile;
            private int _i;

            internal FilterLeser(AutoDataSet Ds, string Filter)
            {
                _ds = Ds;
                _filter = Filter;
                _teile = Regex.Matches(Filter, @"'(?:[^']|'')*'|<>|<=|>=|[=<>()]|[^\s=<>()']+").Cast<Match>().Select(m => m.Value).ToList();
            }

            internal Func<XElement, bool> Lesen()
            {
                var pruefung = Oder();
                if (_i < _teile.Count)
                    throw Fehler();
                return pruefung;
            }

            private Exception Fehler()
            {
                return new Exception(string.Format("Ungültiger Filter: {0}", _filter));
            }

            private bool Ist(string Wort)
            {
                if (_i < _teile.Count && string.Equals(_teile[_i], Wort, StringComparison.OrdinalIgnoreCase))
                {
                    _i++;
                    return true;
                }
                return false;
            }

            private Func<XElement, bool> Oder()
            {
                var links = Und();
                while (Ist("or"))
                {
                    var a = links;
                    var b = Und();
                    links = r => a(r) || b(r);
                }
                return links;
            }

            private Func<XElement, bool> Und()
            {
                var links = Nicht();
                while (Ist("and"))
                {
                    var a = links;
                    var b = Nicht();
                    links = r => a(r) && b(r);
                }
                return links;
            }

            private Func<XElement, bool> Nicht()
            {
                if (Ist("not"))
                {
                    var n = Nicht();
                    return r => !n(r);
                }
                if (Ist("("))
                {
                    var e = Oder();
                    if (!Ist(")"))
                        throw Fehler();
                    return e;
                }
                if (_i + 3 > _teile.Count)
                    throw Fehler();

                AutoField feld = _ds.Fields[_teile[_i++]];
                string op = _teile[_i++];
                string wert = _teile[_i++];
                bool text = wert.StartsWith("'");
                if (text)
                    wert = wert.Substring(1, wert.Length - 2).Replace("''", "'");
                if (text && op == "=" && wert.EndsWith("*"))
                {
                    string anfang = wert.TrimEnd('*');
                    return r => feld.TextVon(r).StartsWith(anfang, StringComparison.OrdinalIgnoreCase);
                }

                object vergleichswert = Werte.Umwandeln(wert, feld.FieldInfo.Wertetyp, CultureInfo.InvariantCulture);
                Func<int, bool> passt;
                switch (op)
                {
                    case "=": passt = v => v == 0; break;
                    case "<>": passt = v => v != 0; break;
                    case "<": passt = v => v < 0; break;
                    case ">": passt = v => v > 0; break;
                    case "<=": passt = v => v <= 0; break;
                    case ">=": passt = v => v >= 0; break;
                    default: throw Fehler();
                }
                return r => passt(Werte.Vergleichen(feld.Wert(r), vergleichswert));
            }
        }

        #endregion
    }

    public class AutoField
    {
        private readonly AutoDataSet _ds;

        internal AutoField(AutoDataSet Ds, AutoFieldInfo Info)
        {
            _ds = Ds;
            FieldInfo = Info;
        }

        public AutoFieldInfo FieldInfo { get; }
        public string Name { get { return FieldInfo.Name; } }
        public string Info { get { return FieldInfo.Info; } }
        public string FieldType { get { return FieldInfo.Feldtyp; } }

        public object Value { get { return Wert(_ds.Lesesatz()); } set { Schreiben(value); } }
        public object AsVariant { get { return Value; } set { Schreiben(value); } }
        public string AsString { get { return Werte.Text(Value); } set { Schreiben(value); } }
        public string Text { get { return Werte.Text(Value); } set { Schreiben(value); } }
        public int AsInteger { get { return Convert.ToInt32(Value ?? 0); } set { Schreiben(value); } }
        public double AsFloat { get { return Convert.ToDouble(Value ?? 0d); } set { Schreiben(value); } }
        public decimal AsCurrency { get { return Convert.ToDecimal(Value ?? 0m); } set { Schreiben(value); } }
        public bool AsBoolean { get { return Convert.ToBoolean(Value ?? false); } set { Schreiben(value); } }
        public DateTime AsDateTime { get { return Convert.ToDateTime(Value ?? DateTime.MinValue); } set { Schreiben(value); } }
        public bool IsNull { get { return Value == null; } }

        public object GetEditObject(EditTyp Typ)
        {
            switch (Typ)
            {
                case EditTyp.etImage: return new AutoImage(this);
                case EditTyp.etRichText: return new AutoRichText(this);
                default: return null;
            }
        }

        public void LoadImage(string Datei)
        {
            Schreiben(File.ReadAllBytes(Datei));
        }

        public void Clear()
        {
            Schreiben(null);
        }

        /// <summary>Verknüpfte Bilddatei eines Bildfeldes (Attribut "Feld.Link").</summary>
        internal string Link
        {
            get { return (string)_ds.Lesesatz()?.Attribute(Name + ".Link"); }
            set { _ds.Schreibsatz().SetAttributeValue(Name + ".Link", value); }
        }

        internal object Wert(XElement Satz)
        {
            string text = (string)Satz?.Attribute(Name);
            return text == null ? null : Werte.Umwandeln(text, FieldInfo.Wertetyp, CultureInfo.InvariantCulture);
        }

        internal string TextVon(XElement Satz)
        {
            return Werte.Text(Wert(Satz));
        }

        private void Schreiben(object Wert)
        {
            XElement satz = _ds.Schreibsatz();
            object wert = Werte.Umwandeln(Wert, FieldInfo.Wertetyp, CultureInfo.CurrentCulture);
            satz.SetAttributeValue(Name, wert == null ? null : Werte.Speicherform(wert));
        }
    }

    public class AutoImage
    {
        private readonly AutoField _feld;

        internal AutoImage(AutoField Feld)
        {
            _feld = Feld;
            LinkFileName = Feld.Link;
        }

        public string LinkFileName { get; set; }

        public ImageType ImageType
        {
            get
            {
                if (LinkFileName != null)
                    return ImageType.itLink;
                byte[] b = _feld.Value as byte[];
                if (b == null)
                    return ImageType.itEmpty;
                if (b.Length >= 4 && b[0] == 0x89 && b[1] == 'P')
                    return ImageType.itPNG;
                if (b.Length >= 4 && b[0] == 0xFF && b[1] == 0xD8)
                    return ImageType.itJPEG;
                if (b.Length >= 4 && b[0] == 'B' && b[1] == 'M')
                    return ImageType.itBitmap;
                if (b.Length >= 4 && b[0] == 0 && b[1] == 0 && b[2] == 1 && b[3] == 0)
                    return ImageType.itIcon;
                return ImageType.itUnknown;
            }
        }

        public void Save()
        {
            _feld.Link = LinkFileName;
        }

        public void SaveToFile(string Datei)
        {
            if (LinkFileName != null)
                File.Copy(LinkFileName, Datei, true);
            else
                File.WriteAllBytes(Datei, (byte[])_feld.Value);
        }

        public void SaveToFileEx(string Datei, ImageType Typ)
        {
            SaveToFile(Datei);
        }
    }

    /// <summary>RichText-Feld: der Text wird so gespeichert, wie er geladen wurde.</summary>
    public class AutoRichText : IAutoRichText
    {
        private readonly AutoField _feld;
        private string _text;

        internal AutoRichText(AutoField Feld)
        {
            _feld = Feld;
            _text = Feld.AsString;
        }

        public void Save()
        {
            _feld.AsString = _text;
        }

        public void LoadFromFile(string FileName, RichTextInputFormat InputFormat, bool Selection, bool PlainRTF)
        {
            _text = File.ReadAllText(FileName);
        }

        public void SaveToFile(string FileName, RichTextOutputFormat OutputFormat, bool Selection, bool PlainRTF)
        {
            File.WriteAllText(FileName, _text);
        }
    }
}
