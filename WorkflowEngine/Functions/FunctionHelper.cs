/*
 * Builds and caches one process-wide catalogue of the script keywords, script functions and system
 * features that the workflow engine knows, and tells whether each one is available under the
 * current LicenseDate. FunctionInfo describes a single entry. The static FunctionList getter fills
 * a FunctionInfoList once, in a fixed order, from hard-coded entries plus the functions and
 * plugins that FunctionMain reports. IsValidFunction and IsValidFunctionCompleteName find an entry
 * by its key or by its full call text and compare its ValidFrom with LicenseDate. CheckFunction
 * turns a failed check into an exception, and GetFunctionGroup picks out entries for display.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WorkflowEngineNS.Functions
{
    /// <summary>
    /// One catalogue entry: the full call text shown to users, the key used for licence checks, its
    /// type and group, and the date from which it counts as available. The static members hold the
    /// shared catalogue and the checks that run against it.
    /// </summary>
    public class FunctionInfo
    {
        /// <summary>
        /// Stays null until FunctionList is first read. After that it holds the filled catalogue
        /// and is reused for the life of the process.
        /// </summary>
        private static FunctionInfoList _functionList;

        /// <summary>
        /// Cut-off for availability: an entry passes only when its ValidFrom is strictly earlier
        /// than this value. If it is never set it stays DateTime.MinValue, which no ValidFrom can
        /// precede, so every check fails until it is assigned.
        /// </summary>
        public static DateTime LicenseDate { get; set; }

        /// <summary>
        /// True when the system entry keyed NestedDataset passes the licence-date check. Reading it
        /// builds the catalogue if that has not happened yet.
        /// </summary>
        public static bool SupportNestedDatasets
        {
            get
            {
                return IsValidFunction("NestedDataset");
            }
        }

        /// <summary>
        /// Key used by IsValidFunction and CheckFunction. It is not unique: overloads and some
        /// related entries share one, and lookups take the first match in list order.
        /// </summary>
        public string UniqueName { get; set; }
        public string FunctionName
        {
            get
            {
                // Gives the name part, which is the text before the first '('. For
                // GetTable("Tabelle") IndexOf returns 8, so the result is GetTable. For EndIf
                // there is no '(', IndexOf returns -1, and the whole text comes back. The i > 0
                // test also returns the whole text when '(' is the very first character.
                int i = FunctionNameComplete.IndexOf('(');
                if (i > 0)
                    return FunctionNameComplete.Substring(0, i);

                return FunctionNameComplete;
            }
        }
        /// <summary>
        /// Full call text as shown to users, including the parameter list when there is one. It is
        /// empty for separator entries, so their name part is empty too.
        /// </summary>
        public string FunctionNameComplete { get; set; }

        public string Description { get; set; }

        public string FunctioNameScriptEditor
        {
            get
            {
                // Joins the full call text and the description with a tab. An entry with an empty
                // description still ends in a trailing tab.
                return FunctionNameComplete + "\t" + Description;
            }
        }
        public FunctionTypeEnum FunctionType { get; set; }
        public FunctionGroupEnum Group { get; set; }

        /// <summary>
        /// Date from which the entry counts as available. A value equal to or later than
        /// LicenseDate makes the entry unavailable.
        /// </summary>
        public DateTime ValidFrom { get; set; }

        public FunctionInfo(string FunctionNameComplete, string UniqueName, FunctionTypeEnum FunctionType, FunctionGroupEnum Group, DateTime ValidDate)
        {
            // Must be assigned before the UniqueName fallback below, because FunctionName is
            // derived from this text.
            this.FunctionNameComplete = FunctionNameComplete;
            this.UniqueName = UniqueName;
            this.Group = Group;
            this.FunctionType = FunctionType;
            this.ValidFrom = ValidDate;

            // An empty key falls back to the name part, so Else is keyed Else and every
            // GetTable(...) overload is keyed GetTable. A null UniqueName does not equal
            // String.Empty, so it is kept as null.
            if (UniqueName == String.Empty)
                this.UniqueName = FunctionName;

            
            // Default used by the five-argument form. The six-argument constructor overwrites it
            // after this body has run.
            Description = String.Empty;
        }

        /// <summary>
        /// Chains to the five-argument constructor first, so the UniqueName fallback has already
        /// been applied when the description is stored.
        /// </summary>
        public FunctionInfo(string FunctionNameComplete, string UniqueName, string Description, FunctionTypeEnum FunctionType, FunctionGroupEnum Group, DateTime ValidDate)
            : this(FunctionNameComplete, UniqueName, FunctionType, Group, ValidDate)
        {
            this.Description = Description;
        }

        public static FunctionInfoList FunctionList
        {
            get
            {
                // Builds the list only on the first read and returns the same instance afterwards.
                // Entry order matters: Find returns the first match, and unsorted GetFunctionGroup
                // keeps this order for display. The build does not read LicenseDate, so changing
                // it later needs no rebuild.
                if (_functionList == null)
                {
                    // origin is the earliest validity used in the catalogue, so an entry dated
                    // origin passes for any LicenseDate later than it. The other dates hold newer
                    // entries back until LicenseDate is past them.
                    DateTime origin = new DateTime(2000, 1, 1);
                    DateTime valid20140101 = new DateTime(2014, 1, 1);
                    DateTime valid20140201 = new DateTime(2014, 2, 1);
                    DateTime valid20140301 = new DateTime(2014, 3, 1);
                    DateTime valid20140501 = new DateTime(2014, 5, 1);
                    DateTime valid20140601 = new DateTime(2014, 6, 1);
		    DateTime valid20150401 = new DateTime(2015, 4, 1);
                    DateTime valid20150601 = new DateTime(2015, 6, 1);
                    DateTime valid20160101 = new DateTime(2016, 1, 1);
                    DateTime valid20160501 = new DateTime(2016, 5, 1);
		    DateTime valid20161101 = new DateTime(2016, 11, 1);
		    DateTime valid20170101 = new DateTime(2017, 1, 1);
		    DateTime valid20170201 = new DateTime(2017, 2, 1);
                    DateTime valid20170301 = new DateTime(2017, 3, 1);
                    DateTime valid20170601 = new DateTime(2017, 6, 1);
                    DateTime valid20170801 = new DateTime(2017, 8, 1);
                    DateTime valid20181001 = new DateTime(2018, 10, 1);
                    DateTime valid20190101 = new DateTime(2019, 1, 1);
                    DateTime valid20191101 = new DateTime(2019, 11, 1);
                    DateTime valid20210701 = new DateTime(2021, 7, 1);

                    _functionList = new FunctionInfoList();
                    // Control-flow keywords and operators of the script language. Entries with an
                    // empty key are keyed by their text, and this keeps the trailing space in 'or
                    // ' and 'not '.
                    _functionList.AddFunction("If ... Then", "IfThen", FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("Else", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("ElseIf .. Then", "ElseIf", FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("EndIf", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("and", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("or ", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("not ", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);

                    _functionList.AddFunction("LastExecutionTimestamp", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("NULL", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("Like", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("StartsWith", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("EndsWith", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);

                    _functionList.AddFunction("For i = Start To End", "ForNext", FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("Next", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("ExitFor", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    // With an empty key this entry is keyed While, the text before '(', and not by
                    // its full call text.
                    _functionList.AddFunction("While(Bedingung)", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("WEnd", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("ExitScript", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, valid20170301);

                    // Separator entry with an empty call text and the key separator. Several are
                    // added in different places, and a lookup by that key only ever finds the
                    // first one.
                    _functionList.AddFunction(String.Empty, "separator", FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);

                    _functionList.AddFunction("Declare", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("Global", "GlobalVariable", FunctionTypeEnum.Script, FunctionGroupEnum.Common, valid20160101);
                    _functionList.AddFunction("as", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("String", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("Integer", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("Decimal", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("DateTime", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("Boolean", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("Array", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("Dictionary", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, valid20191101);
                    _functionList.AddFunction("XmlElement", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("XmlElementList", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("DataTable", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, valid20181001);

                    _functionList.AddFunction(String.Empty, "separator", FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    // Each of these entries has its own key equal to its text, so every one can be
                    // checked on its own.
                    _functionList.AddFunction("ExceptionType", "ExceptionType", FunctionTypeEnum.Script, FunctionGroupEnum.Common, valid20161101);
                    _functionList.AddFunction("ExceptionMessage", "ExceptionMessage", FunctionTypeEnum.Script, FunctionGroupEnum.Common, valid20161101);
                    _functionList.AddFunction("ExceptionScript", "ExceptionScript", FunctionTypeEnum.Script, FunctionGroupEnum.Common, valid20161101);
                    _functionList.AddFunction("ExceptionRetryCount", "ExceptionRetryCount", FunctionTypeEnum.Script, FunctionGroupEnum.Common, valid20161101);
                    _functionList.AddFunction("ExceptionIgnore", "ExceptionIgnore", FunctionTypeEnum.Script, FunctionGroupEnum.Common, valid20161101);
                    _functionList.AddFunction("ExceptionLevel", "ExceptionLevel", FunctionTypeEnum.Script, FunctionGroupEnum.Common, valid20161101);
                    _functionList.AddFunction("ExceptionSetLastExecutionTime", "ExceptionSetLastExecutionTime", FunctionTypeEnum.Script, FunctionGroupEnum.Common, valid20161101);

                    // Both ExecuteScript overloads share the key ExecuteScript and the same date,
                    // so a check by key gives the same answer whichever one is matched.
                    _functionList.AddFunction("ExecuteScript(\"ScriptName\")", "ExecuteScript", FunctionTypeEnum.Script, FunctionGroupEnum.Common, valid20190101);
                    _functionList.AddFunction("ExecuteScript(\"ScriptName\", \"Workflow\")", "ExecuteScript", FunctionTypeEnum.Script, FunctionGroupEnum.Common, valid20190101);

                    _functionList.AddFunction(String.Empty, "separator", FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);

                    // Every GetTable overload has an empty key, so all of them are keyed GetTable
                    // and share the date origin.
                    _functionList.AddFunction("GetTable(\"Tabelle\")", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("GetTable(\"Tabelle\", \"IndexName\", \"IndexFeld\", IndexWert)", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("GetTable(\"Tabelle\", \"IndexName\", \"IndexFeld1\", IndexWert1, \"IndexFeld2\", IndexWert2)", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("GetTable(\"Tabelle\", \"IndexName\", \"IndexFeld1\", IndexWert1, \"IndexFeld2\", IndexWert2, \"IndexFeld3\", IndexWert3)", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("GetTable(\"Tabelle\", \"IndexName\", \"IndexFeld1\", IndexWert1, \"IndexFeld2\", IndexWert2, \"IndexFeld3\", IndexWert3, \"IndexFeld4\", IndexWert4)", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("GetTableRange(\"Tabelle\", \"IndexName\", \"IndexFeld\", \"RangeStart\", \"RangeEnd\")", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, valid20140301);
                    _functionList.AddFunction("FilterTable(\"Tabelle\", \"IndexName\", \"IndexFeld\", \"Filterwert\", 100)", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);

                    _functionList.AddFunction("FilterTableFree(\"Tabelle\", \"Suchkriterien\", 100)", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("FilterTableWildcardRange(\"Tabelle\", \"Index\", \"Suchtext\")", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, valid20170801);

                    _functionList.AddFunction("FetchFirst(\"Tabelle\")", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("FetchLast(\"Tabelle\")", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("FetchNext(\"Tabelle\")", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("FetchPrevious(\"Tabelle\")", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);

                    _functionList.AddFunction("EOF(\"Tabelle\")", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);

                    _functionList.AddFunction("Loop(\"Tabelle\")", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("EndLoop", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("XmlLoop(\"InputFile\")", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("XmlEndLoop", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("FileLoop(\"InputFile\")", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("FileEndLoop", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);

                    _functionList.AddFunction("ExitLoop", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);

                    // LockTable and UnlockTable are also registered under the key EditLockRecord.
                    // A check by that key always resolves to this first entry and its date.
                    _functionList.AddFunction("EditLockRecord(\"Tabelle\", WaitSeconds, ThrowException)", "EditLockRecord", FunctionTypeEnum.Script, FunctionGroupEnum.Common, valid20160501);
                    _functionList.AddFunction("LockTable(\"Tabelle\", WaitSeconds, ThrowException)", "EditLockRecord", FunctionTypeEnum.Script, FunctionGroupEnum.Common, valid20160501);
                    _functionList.AddFunction("UnlockTable(\"Tabelle\")", "EditLockRecord", FunctionTypeEnum.Script, FunctionGroupEnum.Common, valid20160501);
                    // The two UpdateTable overloads share a key but have different dates.
                    // IsValidFunction("UpdateTable") finds this first one with the earlier date,
                    // while IsValidFunctionCompleteName tells the two apart.
                    _functionList.AddFunction("UpdateTable(\"Tabelle\")", "UpdateTable", FunctionTypeEnum.Script, FunctionGroupEnum.Common, valid20140201);
                    _functionList.AddFunction("UpdateTable(\"Tabelle\", User, EditedDate)", "UpdateTable", FunctionTypeEnum.Script, FunctionGroupEnum.Common, valid20170201);
                    _functionList.AddFunction("DeleteActRecord(\"Tabelle\")", "DeleteActRecord", FunctionTypeEnum.Script, FunctionGroupEnum.Common, valid20140601);

                    _functionList.AddFunction("IsPicture(FeldName)", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("LoadPicture(FeldName, Bild)", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("LoadPictureAsLink(FeldName, Bild)", "LoadPictureAsLink", FunctionTypeEnum.Script, FunctionGroupEnum.Common, valid20150601);
                    _functionList.AddFunction("GetPictureLink(FeldName)", "GetPictureLink", FunctionTypeEnum.Script, FunctionGroupEnum.Common, valid20150601);

                    _functionList.AddFunction("SavePicture(FeldName, \"Pfad\", \"Bildname\")", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("RemovePicture(FeldName)", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("GetHashCode(FeldName)", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, valid20170101);

                    _functionList.AddFunction("Einlagern(\"LagerNr\", \"ArtikelNr\", Menge, EPreis, \"LieferantNr\", StandardLieferant, PreisInLieferant, \"BestNr_Artikel\", \"ChargeNr\", \"SerienNr\", InHistory, \"AuftragsNr\", \"BelegNr\", BelegPosition, Einzelpreisfaktor, Mengenfaktor, MitEkNeu, EkBerechgrundlage, EPreisMenge, Verfallsdatum, KalkVkPreis, \"KostenstelleNr\")", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);
                    _functionList.AddFunction("Einlagern2(\"Verbindung\", \"LagerNr\", \"ArtikelNr\", Menge, EPreis, LieferantNr, StandardLieferant, PreisInLieferant, \"BestNr_Artikel\", \"ChargeNr\", \"SerienNr\", InHistory, \"AuftragsNr\", \"BelegNr\", BelegPosition, Einzelpreisfaktor, Mengenfaktor, MitEkNeu, EkBerechgrundlage, EPreisMenge, Verfallsdatum, KalkVkPreis, \"KostenstelleNr\")", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);

                    // Both LagerUmbuchen overloads share the key and the date, so a check by key
                    // treats them alike.
                    _functionList.AddFunction("LagerUmbuchen(\"ArtikelNr\", \"VonLager\", \"NachLager\", Menge, \"Seriennummer\", \"Buchungsdatum\", \"Auftragsnummer\", \"Belegnummer\", BelegPosition, \"Charge\", \"Kostenstellennummer\", \"Verfallsdatum\" [,\"Verbindung\"])", "LagerUmbuchen", FunctionTypeEnum.Script, FunctionGroupEnum.Common, valid20150401);
                    _functionList.AddFunction("LagerUmbuchen(\"ArtikelNr\", \"VonLager\", \"NachLager\", Menge)", "LagerUmbuchen", FunctionTypeEnum.Script, FunctionGroupEnum.Common, valid20150401);

                    _functionList.AddFunction("DokumentLaden(\"Filename\", \"Zuordnung\", \"File,OLE,Link,Server\", \"Nummer\", \"Name\", \"Info\", Wichtigkeit [, \"Verbindung\"])", "DokumentLaden", FunctionTypeEnum.Script, FunctionGroupEnum.Common, valid20150401);
                    _functionList.AddFunction("DokumentSpeichern(\"Filename\" [, \"Verbindung\"])", "DokumentSpeichern", FunctionTypeEnum.Script, FunctionGroupEnum.Common, valid20150401);
                    _functionList.AddFunction("RtfCopy(\"FeldName\", \"FeldName\")", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, valid20140501);
                    _functionList.AddFunction("GetRtfString(\"FeldName\")", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Common, valid20170601);

                    _functionList.AddFunction(String.Empty, "separator", FunctionTypeEnum.Script, FunctionGroupEnum.Common, origin);

                    // Adds one entry per overload of each function that FunctionMain exposes,
                    // ordered by function name. Each entry is keyed by that function name and
                    // keeps its own description, group and date, so one key covers all of its
                    // overloads.
                    FunctionMain workflowPlugin = new FunctionMain();
                    foreach (IWorkflowFunction functionInfo in workflowPlugin.Functions.Values.OrderBy(x => x.FunctionName))
                    {
                        foreach (string ov in functionInfo.Overloads)
                        {
                            _functionList.AddFunction(ov, functionInfo.FunctionName, functionInfo.Description, FunctionTypeEnum.Script, functionInfo.FunctionGroup, functionInfo.ValidDate);
                        }
                    }

                    // Entries in the Vorgang group. Those with an empty key fall back to the text
                    // before '(', so the three VorgangWandeln overloads share one key.
                    _functionList.AddFunction("VorgangWandeln(BelegNr, VorgangsArt_ZielVorgang, LiefermengenKey)", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Vorgang, origin);
                    _functionList.AddFunction("VorgangWandeln(BelegNr, VorgangsArt_ZielVorgang, LiefermengenKey, Datum)", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Vorgang, origin);
                    _functionList.AddFunction("VorgangWandeln(BelegNr, VorgangsArt_ZielVorgang, LiefermengenKey, Datum, Lieferdatum)", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Vorgang, origin);
                    _functionList.AddFunction("VorgangBuchen(BelegNr)", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Vorgang, origin);
                    _functionList.AddFunction("VorgangStornieren(BelegNr)", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Vorgang, origin);
                    _functionList.AddFunction("VorgangStornieren(BelegNr, Archivieren, GutschriftErstellen, Gutschriftart)", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Vorgang, origin);
                    _functionList.AddFunction("VorgangCalculatePreis(BelegNr, Verbindung)", "VorgangCalculatePreis", FunctionTypeEnum.Script, FunctionGroupEnum.Vorgang, valid20170801);
                    _functionList.AddFunction("VorgangCalculateRabatt(BelegNr, Verbindung)", "VorgangCalculateRabatt", FunctionTypeEnum.Script, FunctionGroupEnum.Vorgang, valid20170801);
                    _functionList.AddFunction("VorgangCalculateFracht(BelegNr, Verbindung)", "VorgangCalculateFracht", FunctionTypeEnum.Script, FunctionGroupEnum.Vorgang, valid20170801);
                    _functionList.AddFunction("VorgangCalculateSteuer(BelegNr, Verbindung)", "VorgangCalculateSteuer", FunctionTypeEnum.Script, FunctionGroupEnum.Vorgang, valid20170801);
                    _functionList.AddFunction("VorgangCalculateWaehrung(BelegNr, Verbindung)", "VorgangCalculateWaehrung", FunctionTypeEnum.Script, FunctionGroupEnum.Vorgang, valid20170801);

                    // This separator is in the Vorgang group, so it appears among that group's
                    // entries in GetFunctionGroup. A lookup by key still finds the Common-group
                    // separator first.
                    _functionList.AddFunction(String.Empty, "separator", FunctionTypeEnum.Script, FunctionGroupEnum.Vorgang, origin);

                    _functionList.AddFunction("VorgangWandeln2(BelegNr, NeueVorgangsArt, LiefermengenKey, Verbindung)", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Vorgang, origin);
                    _functionList.AddFunction("VorgangWandeln2(BelegNr, NeueVorgangsArt, LiefermengenKey, Datum, Verbindung)", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Vorgang, origin);
                    _functionList.AddFunction("VorgangWandeln2(BelegNr, NeueVorgangsArt, LiefermengenKey, Datum, Lieferdatum, Verbindung)", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Vorgang, origin);
		            _functionList.AddFunction("VorgangWandeln2(BelegNr, NeueVorgangsArt, LiefermengenKey, Datum, Lieferdatum, NeueBelegNr, MitDruck [true/false], Verbindung)", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Vorgang, origin);
                    _functionList.AddFunction("VorgangBuchen2(BelegNr, Verbindung)", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Vorgang, origin);
                    _functionList.AddFunction("VorgangStornieren2(BelegNr, Verbindung)", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Vorgang, origin);
                    _functionList.AddFunction("VorgangStornieren2(BelegNr, Archivieren, GutschriftErstellen, Gutschriftart, Verbindung)", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Vorgang, origin);

                    // Entries in the Form group. Both share the key SendClick, derived from the
                    // text before '('.
                    _functionList.AddFunction("SendClick(Button)", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Form, origin);
                    _functionList.AddFunction("SendClick(Button, Variable1, Variable2, ... )", String.Empty, FunctionTypeEnum.Script, FunctionGroupEnum.Form, origin);


                    // System entries stand for features, not for callable script text. They sit in
                    // group None and are checked by key, for example NestedDataset through
                    // SupportNestedDatasets.
                    _functionList.AddFunction("Nested Dataset", "NestedDataset", FunctionTypeEnum.System, FunctionGroupEnum.None, valid20140101);
                    _functionList.AddFunction("Picture Box", "PictureBox", FunctionTypeEnum.System, FunctionGroupEnum.None, valid20140301);
		            _functionList.AddFunction("Fachhändler Login", "ResellerLogin", FunctionTypeEnum.System, FunctionGroupEnum.None, valid20170801);
                    _functionList.AddFunction("Platzhalter", "Placeholder", FunctionTypeEnum.System, FunctionGroupEnum.None, valid20170801);
                    _functionList.AddFunction("Timer", "Timer", FunctionTypeEnum.System, FunctionGroupEnum.None, valid20210701);
                    // Adds plugin functions last. Each overload is shown with its plugin namespace
                    // and a dot in front of it, is keyed by the plain function name without the
                    // namespace, and goes into group Plugin dated origin.
                    foreach (WorkflowPluginInfo pluginInfo in workflowPlugin.Plugins.Values)
                    {
                        foreach (WorkflowPluginFunction functionInfo in pluginInfo.Functions.Values)
                        {
                            foreach (string ov in functionInfo.BaseFunction.Overloads)
                            {
                                // With namespace Mail and overload Send(to), the call text is
                                // Mail.Send(to) and its name part is Mail.Send. The key stays the
                                // plugin function's own name.
                                string functionName = string.Format("{0}.{1}", pluginInfo.PluginNamespace, ov);
                                _functionList.AddFunction(functionName, functionInfo.FunctionName, functionInfo.Description, FunctionTypeEnum.Script, FunctionGroupEnum.Plugin, origin);
                            }
                        }
                    }
                }

                return _functionList;
            }
        }

        public static void CheckFunction(UniqueNameEnum UniqueName)
        {
            // The enum member's name from ToString is used as the key, so member names must spell
            // the registered keys exactly, with the same case.
            CheckFunction(UniqueName.ToString());
        }

        public static void CheckFunction(string UniqueName)
        {
            // Throws a plain Exception whose message ends with the key when the key is unknown or
            // not yet valid under LicenseDate. Otherwise it returns without doing anything.
            if (!IsValidFunction(UniqueName))
            {
                throw new Exception("Diese Funktion ist mit der aktuellen Lizenz nicht verfügbar: " + UniqueName);
            }
        }

	    /// <summary>
	    /// Applies the same licence rule as IsValidFunction but matches the exact full call text,
	    /// so overloads that share a key but have different dates are told apart.
	    /// </summary>
	    public static bool IsValidFunctionCompleteName(string FunctionNameComplete)
        {
            FunctionInfo f = FunctionList.Find(x => x.FunctionNameComplete == FunctionNameComplete);

            if (f != null)
            {
                // A ValidFrom equal to LicenseDate already returns false. A ValidFrom one day
                // earlier than LicenseDate returns true.
                if (f.ValidFrom >= LicenseDate)
                {
                    return false;
                }
            }
            else
            {
                // Text that is in no entry counts as unavailable, including text that differs only
                // in spacing or case.
                return false;
            }

            return true;
        }

        public static bool IsValidFunction(string UniqueName)
        {
            // Exact, case-sensitive match on the key, and the first entry in list order wins.
            // Reading FunctionList here builds the catalogue if it is still null.
            FunctionInfo f = FunctionList.Find(x => x.UniqueName == UniqueName);

            if (f != null)
            {
                // Same rule as for the full call text: ValidFrom must be strictly earlier than
                // LicenseDate for the entry to pass.
                if (f.ValidFrom >= LicenseDate)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }

            // An unknown key returns false, so CheckFunction also throws for a key that was never
            // registered.
            return false;
        }

        public static bool IsValidFunction(UniqueNameEnum UniqueName)
        {
            // Converts the enum to its member name and defers to the string lookup.
            return IsValidFunction(UniqueName.ToString());
        }
    }

    /// <summary>
    /// List of catalogue entries with helpers to add entries and to select one group.
    /// </summary>
    public class FunctionInfoList : List<FunctionInfo>
    {
        public FunctionInfoList()
        { }

        /// <summary>
        /// Returns a new list on each call, so changing the result does not alter the catalogue.
        /// </summary>
        public List<FunctionInfo> GetFunctionGroup(FunctionGroupEnum FunctionGroup, bool Sorted)
        {
            if (Sorted)
            {
                // Sorts by name part, so overloads that share a name end up next to each other.
                // OrderBy is stable, so those overloads keep their registration order. Separators
                // have an empty name part, so they move to the front of the group.
                return this.Where(f => f.Group == FunctionGroup).OrderBy(f => f.FunctionName).ToList();
            }
            
            // Keeps registration order, so separators stay where they were added between related
            // entries.
            return this.Where(f => f.Group == FunctionGroup).ToList();
        }

        public void AddFunction(string FunctionName, string UniqueName, FunctionTypeEnum FunctionType, FunctionGroupEnum FunctionFroup, DateTime ValidFrom)
        {
	        // The first argument is the full call text, not the name part. The description
	        // defaults to empty.
	        AddFunction(FunctionName, UniqueName, string.Empty, FunctionType, FunctionFroup, ValidFrom);
        }

        public void AddFunction(string FunctionName, string UniqueName, string Description, FunctionTypeEnum FunctionType, FunctionGroupEnum FunctionFroup, DateTime ValidFrom)
        {
            // All key fallback and name derivation happen in the FunctionInfo constructor. The
            // entry is then appended with no duplicate check.
            FunctionInfo f = new FunctionInfo(FunctionName, UniqueName, Description, FunctionType, FunctionFroup, ValidFrom);
            this.Add(f);
        }
    }
}
