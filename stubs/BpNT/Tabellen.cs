// Stand-in for BüroPlus (the COM server "BpNexT"): table definitions and table files of the stand-in.
// <Firma>/Tabellen.xml defines the tables:
//   <Tabellen>
//     <Tabelle Name="Adressen">
//       <Feld Name="ID" Typ="AutoInc"/> <Feld Name="AdrNr" Typ="String" Size="20" Info="Adressnummer"/> ...
//       <Tabelle Name="..."> ... </Tabelle>     nested table, seen as a field of type DataSet
//       <Index Name="Nr" Felder="AdrNr"/>       index fields separated by commas; the first index is the default
//     </Tabelle>
//   </Tabellen>
// Typ: String WideString UnicodeString Integer Word SmallInt AutoInc Float Single Double Currency Boolean
//      Date Time DateTime Blob Info StringList Table BlobTable Bytes Array Bild (Size defaults to 255, Info to the name).
// <MandPfad>/<Tabelle>.xml holds the records, values written invariant (dates yyyy-MM-ddTHH:mm:ss, bytes Base64):
//   <Tabelle LetzteID="2"><Satz ID="1" AdrNr="10000"><Sts><Satz .../></Sts></Satz> ...</Tabelle>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace BpNT
{
    public class AutoDataSetInfo
    {
        internal readonly Application App;

        internal AutoDataSetInfo(Application App, XElement Definition)
        {
            this.App = App;
            Name = (string)Definition.Attribute("Name");
            NestedDataSets = new Liste<AutoDataSetInfo>("Tabelle", x => x.Name,
                Definition.Elements("Tabelle").Select(t => new AutoDataSetInfo(App, t)).ToList());
            Fields = new Liste<AutoFieldInfo>("Feld", x => x.Name, Definition.Elements("Feld").Select(f => new AutoFieldInfo(f))
                .Concat(NestedDataSets.Select(n => new AutoFieldInfo(new XElement("Feld", new XAttribute("Name", n.Name), new XAttribute("Typ", "DataSet")))))
                .ToList());
            Indices = new Liste<AutoIndexInfo>("Index", x => x.Name, Definition.Elements("Index").Select(i => new AutoIndexInfo(i, Fields)).ToList());
        }

        public string Name { get; }
        public Liste<AutoFieldInfo> Fields { get; }
        public Liste<AutoIndexInfo> Indices { get; }
        public Liste<AutoDataSetInfo> NestedDataSets { get; }

        public AutoDataSet CreateDataSet()
        {
            if (App.MandPfad == string.Empty)
                throw new Exception("Büro+ ist nicht angemeldet");
            return new AutoDataSet(this, Tabelle.Oeffnen(Path.Combine(App.MandPfad, Name + ".xml")), null);
        }
    }

    public class AutoFieldInfo
    {
        // Typ → FieldType der Feldinfo, FieldType des Feldes, Art, Wertetyp
        private static readonly Dictionary<string, (string Info, string Feld, FeldDefArt Art, Type Wert)> Typen =
            new Dictionary<string, (string, string, FeldDefArt, Type)>(StringComparer.OrdinalIgnoreCase)
            {
                ["String"] = ("String", "String", FeldDefArt.fdaString, typeof(string)),
                ["WideString"] = ("WideString", "WideString", FeldDefArt.fdaString, typeof(string)),
                ["UnicodeString"] = ("UnicodeString", "UnicodeString", FeldDefArt.fdaUnicodeString, typeof(string)),
                ["Integer"] = ("Integer", "Integer", FeldDefArt.fdaInteger, typeof(int)),
                ["Word"] = ("Word", "Word", FeldDefArt.fdaSmallInt, typeof(int)),
                ["SmallInt"] = ("SmallInt", "SmallInt", FeldDefArt.fdaSmallInt, typeof(int)),
                ["AutoInc"] = ("AutoInc", "AutoInc", FeldDefArt.fdaAutoInc, typeof(int)),
                ["Float"] = ("Float", "Float", FeldDefArt.fdaDouble, typeof(double)),
                ["Single"] = ("Single", "Single", FeldDefArt.fdaSingle, typeof(double)),
                ["Double"] = ("Double", "Double", FeldDefArt.fdaDouble, typeof(double)),
                ["Currency"] = ("Currency", "Currency", FeldDefArt.fdaDouble, typeof(decimal)),
                ["Boolean"] = ("Boolean", "Boolean", FeldDefArt.fdaBoolean, typeof(bool)),
                ["Date"] = ("Date", "Date", FeldDefArt.fdaDate, typeof(DateTime)),
                ["Time"] = ("Time", "Time", FeldDefArt.fdaTime, typeof(DateTime)),
                ["DateTime"] = ("DateTime", "DateTime", FeldDefArt.fdaDateTime, typeof(DateTime)),
                ["Blob"] = ("Blob", "Blob", FeldDefArt.fdaBlob, typeof(string)),
                ["Info"] = ("Info", "Info", FeldDefArt.fdaInfo, typeof(string)),
                ["StringList"] = ("StringList", "Blob", FeldDefArt.fdaStringList, typeof(string)),
                ["Table"] = ("Table", "Table", FeldDefArt.fdaTable, typeof(string)),
                ["BlobTable"] = ("BlobTable", "BlobTable", FeldDefArt.fdaBlobTable, typeof(string)),
                ["Bytes"] = ("Bytes", "Bytes", FeldDefArt.fdaBlob, typeof(byte[])),
                ["Array"] = ("Array", "Bytes", FeldDefArt.fdaArray, typeof(byte[])),
                ["Bild"] = ("Blob", "Blob", FeldDefArt.fdaBild, typeof(byte[])),
                ["DataSet"] = ("DataSet", "DataSet", FeldDefArt.fdaBpDataSet, null),
            };

        internal AutoFieldInfo(XElement Definition)
        {
            Name = (string)Definition.Attribute("Name");
            string typ = (string)Definition.Attribute("Typ") ?? "String";
            if (!Typen.TryGetValue(typ, out var t))
                throw new Exception(string.Format("Feldtyp '{0}' von Feld '{1}' unbekannt", typ, Name));
            FieldType = t.Info;
            Feldtyp = t.Feld;
            Art = t.Art;
            Wertetyp = t.Wert;
            Size = (int?)Definition.Attribute("Size") ?? 255;
            Info = (string)Definition.Attribute("Info") ?? Name;
        }

        public string Name { get; }
        public string FieldType { get; }
        public FeldDefArt Art { get; }
        public int Size { get; }
        public string Info { get; }
        public bool CanAccess { get { return true; } }
        public bool IsCalcField { get { return false; } }
        public bool IsImport { get { return true; } }

        internal string Feldtyp { get; }
        internal Type Wertetyp { get; }
    }

    public class AutoIndexInfo
    {
        internal AutoIndexInfo(XElement Definition, Liste<AutoFieldInfo> Felder)
        {
            Name = (string)Definition.Attribute("Name");
            Info = (string)Definition.Attribute("Info") ?? Name;
            IndexFields = new Liste<AutoFieldInfo>("Feld", x => x.Name,
                ((string)Definition.Attribute("Felder")).Split(',').Select(f => Felder[f.Trim()]).ToList());
        }

        public string Name { get; }
        public string Info { get; }
        public Liste<AutoFieldInfo> IndexFields { get; }
    }

    /// <summary>Eine Tabellendatei; jede Datei ist einmal im Speicher, alle Datensätze (Cursor) teilen sie.</summary>
    internal class Tabelle
    {
        internal static readonly object Sperre = new object();
        internal static int Stand;
        private static readonly Dictionary<string, Tabelle> _offen = new Dictionary<string, Tabelle>();

        internal readonly string Datei;
        internal readonly XElement Wurzel;

        /// <param name="Datei">null: eine Tabelle nur im Speicher</param>
        internal Tabelle(string Datei)
        {
            this.Datei = Datei;
            Wurzel = Datei != null && File.Exists(Datei) ? XElement.Load(Datei) : new XElement("Tabelle");
        }

        internal static Tabelle Oeffnen(string Datei)
        {
            lock (Sperre)
            {
                Datei = Path.GetFullPath(Datei);
                if (!_offen.TryGetValue(Datei, out var tabelle))
                    _offen[Datei] = tabelle = new Tabelle(Datei);
                return tabelle;
            }
        }

        internal void Speichern()
        {
            if (Datei == null)
                return;
            lock (Sperre)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Datei));
                Wurzel.Save(Datei);
            }
        }
    }

    internal static class Werte
    {
        internal static object Umwandeln(object Wert, Type Typ, IFormatProvider Format)
        {
            if (Wert == null || Wert is DBNull || (Wert is string leer && leer.Length == 0))
                return null;
            if (Typ == null)
                throw new Exception("Ein Feld vom Typ DataSet hat keinen Wert");
            if (Typ == typeof(byte[]))
                return Wert as byte[] ?? Convert.FromBase64String(Wert.ToString());
            if (Wert is byte[] bytes)
                return Convert.ToBase64String(bytes);
            if (Typ == typeof(bool) && Wert is string text)
                return text == "1" || (text != "0" && bool.Parse(text));
            return Convert.ChangeType(Wert, Typ, Format);
        }

        internal static string Speicherform(object Wert)
        {
            switch (Wert)
            {
                case byte[] bytes: return Convert.ToBase64String(bytes);
                case DateTime datum: return datum.ToString("s", CultureInfo.InvariantCulture);
                case double zahl: return zahl.ToString("R", CultureInfo.InvariantCulture);
                case bool wahr: return wahr ? "true" : "false";
                default: return Convert.ToString(Wert, CultureInfo.InvariantCulture);
            }
        }

        internal static string Text(object Wert)
        {
            return Wert == null ? string.Empty : Wert is byte[] bytes ? Convert.ToBase64String(bytes) : Convert.ToString(Wert, CultureInfo.CurrentCulture);
        }

        internal static int Vergleichen(object A, object B)
        {
            if (A == null || B == null)
                return A == null ? (B == null ? 0 : -1) : 1;
            if (A is string a && B is string b)
                return string.Compare(a, b, StringComparison.OrdinalIgnoreCase);
            if (A.GetType() == B.GetType() && A is IComparable vergleichbar)
                return vergleichbar.CompareTo(B);
            return string.Compare(Speicherform(A), Speicherform(B), StringComparison.OrdinalIgnoreCase);
        }
    }
}
