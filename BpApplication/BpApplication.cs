/*
 * Uses COM automation of a BpNT application through one static cache of application objects, one
 * per named connection, and uses them to read table metadata, create, convert, book and print
 * documents (Vorgang), copy records between connections, move stock and post bookings. The shared
 * dictionaries _bpApps and _mandPath are keyed by lower-cased connection name, and an empty name
 * stands for _mainConnectionName. GetBpApp creates connections lazily through InitBpApp, checks
 * the client path and tries up to three times before setting BpApplicationFault. Printing,
 * import/export, FunctionCall and single-process bookings first take a slot of _printSemaphor,
 * then obtain a kit from GetBpAppPrint, and close it and release the slot in finally. ReleaseBpApp
 * clears the cache, so the next GetBpApp starts over.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.IO;
using System.Threading;
using System.Diagnostics;
using BpNT;
using WorkflowData;
using BraroTro;
using System.Xml.Xsl;
using System.Data;
using System.Data.SqlClient;
using System.Xml.XPath;
using System.Reflection;
using System.Security;

namespace BpApplication
{
    public partial class BPApplication
    {
        /// <summary>
        /// Key of the default connection, whose credentials come from the single Settings fields.
        /// CheckMandPath and GetBpApp replace an empty connection name with it, and InitBpApp
        /// compares the lower-cased name against it. It is already lower case, so it still matches
        /// after the ToLower calls that every lookup makes.
        /// </summary>
        private static string _mainConnectionName = "##mainconnection##";

        /// <summary>
        /// Ist die Büro+ Verbindung zurück gegeben worden in WorkflowEngine
        /// </summary>
        public static bool BpApplicationFault = false;

        /// <summary>
        /// Verwaltet den Zugriff auf die Büro+ Application Instanzen
        /// </summary>
        private static Semaphore _printSemaphor = new Semaphore(WorkflowData.Settings.MaxPrintComObjects, WorkflowData.Settings.MaxPrintComObjects);
        private static object _getAppSemaphor = new object();

        /// <summary>
        /// Globaler Speicher der Kundennummer.
        /// Damit wird lange Wartezeit beim einloggen verhindert.
        /// </summary>
        private static string _kundennummer = string.Empty;
        /// <summary>
        /// Cache filled by GetKundendaten together with _kundennummer and _plz. Only _kundennummer
        /// is tested for emptiness, so all three are served from the cache as soon as a customer
        /// number has been stored. ReleaseBpApp resets only the number, which is enough to force a
        /// fresh read.
        /// </summary>
        private static string _firmenname = string.Empty;

        private static string _plz = string.Empty;

        /// <summary>
        /// One application kit per connection, keyed by the lower-cased connection name. Null means
        /// nothing has been initialised, which IsInitialized reports, and ReleaseBpApp sets it back
        /// to null. GetBpApp and CheckAllBpApp remove entries whose COM side failed, so the next
        /// GetBpApp call rebuilds them through InitBpApp.
        /// </summary>
        private static Dictionary<string, BpAppKit> _bpApps = null;
        /// <summary>
        /// Client path per lower-cased connection name. CheckMandPath compares it with the MandPfad
        /// that the live COM application reports. CloseBpApp drops the entry together with the
        /// process, so a stale path cannot outlive its connection.
        /// </summary>
        private static Dictionary<string, string> _mandPath = null;

        /// <summary>
        /// Raised through SendProgressEvent while GetTables walks the table list. A handler can set
        /// Cancel on the event arguments, and GetTables then returns null.
        /// </summary>
        public event ProgressEventHandler ProgressEvent;
        public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);

        /// <summary>
        /// Picks the output path in PrintVorgangNoThread and PrintDirectThread. Printer calls
        /// doPrintDirect and PREVIEW calls doPreview. Fax, like any value that is not one of the
        /// first two, falls through to doFaxDirect.
        /// </summary>
        public enum PrintOutputEnum
        {
            Printer = 0,
            Fax = 1,
            PREVIEW = 2
        }

        /// <summary>
        /// Selects which part-list call StkListeFunktionen makes on the positions of a document.
        /// Each member maps to exactly one StkListe method of the positions object.
        /// </summary>
        public enum StkListeFunctionsEnum
        {
            Aufloesen = 0,
            AufloesenErsteEbene = 1,
            AufloesenArtikel = 2,
            Aufrollen = 3,
            Einrollen = 4
        }

        #region " Standard Events "
        public BPApplication()
        {
        }

        ~BPApplication()
        {
        }

        /// <summary>
        /// Turns a failed CheckMandPath into a logged exception whose text names the calling
        /// function, the connection and the path that was seen. GetBpApp relies on this throw to
        /// enter its reconnect path, and GetDataset calls it a second time after opening a dataset.
        /// </summary>
        public static void CheckMandPathWithException(string ConnectionName, string MandPath, string FunctionName)
        {
            if (!CheckMandPath(ConnectionName, MandPath))
            {
                var ex = string.Format("Fehler in {0}.\r\nFalscher MandPfad für {1}: {2}", FunctionName, ConnectionName, MandPath);
                Utility.LogMessage(ex, Utility.LogTypeEnum.ErrorLog, Utility.EventIdEnum.ErrorMandPath);
                throw new Exception(ex);
            }
        }

        /// <summary>
        /// An empty MandPath counts as a match, so an application that reports no client path is
        /// never rejected. The _mandPath lookup uses the indexer, so a connection without an entry
        /// throws KeyNotFoundException instead of returning false. GetBpApp catches that exception
        /// the same way it catches a mismatch.
        /// </summary>
        public static bool CheckMandPath(string ConnectionName, string MandPath)
        {
            if (MandPath == string.Empty)
                return true;

            if (ConnectionName == string.Empty)
                ConnectionName = _mainConnectionName;

            return _mandPath[ConnectionName.ToLower()] == MandPath;
        }

        /// <summary>
        /// Returns the COM application for a connection and creates it on first use. Each pass of
        /// the loop calls InitBpApp, which does nothing when the connection is already cached, and
        /// then checks the client path. If the check fails, the cached process is closed with a 5
        /// second timeout and removed, so the next pass rebuilds it. Passes 1 and 2 are retried
        /// after a failure. If pass 3 fails, BpApplicationFault is set and an exception is thrown
        /// with the last error as inner exception.
        /// </summary>
        private static BpNT.Application GetBpApp(string ConnectionName)
        {
            if (ConnectionName == string.Empty)
                ConnectionName = _mainConnectionName;

            // Keys in _bpApps are lower case, so the name must be lowered before every lookup and
            // removal below, otherwise "Main" and "main" would never meet.
            ConnectionName = ConnectionName.ToLower();

            BpAppKit app = null;

            int check = 0;
            bool report = false;
            while (!report)
            {
                check++;

                // The call sits inside the loop so that a connection removed in the catch block
                // below is created again on the next pass.
                InitBpApp(ConnectionName);

                // InitBpApp returns without error for unknown connections or connections of
                // another type, so an absent key here means the name cannot be resolved. This
                // exception is thrown outside the try block and is therefore not retried.
                if (!_bpApps.ContainsKey(ConnectionName))
                {
                    throw new NoConnectionException(string.Format("Verbindung '{0}' nicht vorhanden", ConnectionName));
                }

                app = _bpApps[ConnectionName];

                try
                {
                    // Reading MandPfad is itself a COM call. A dead application fails here as well
                    // as a wrong path, and both cases take the retry path.
                    CheckMandPathWithException(ConnectionName, app.BpApp.MandPfad, "GetBpApp(..)");

                    report = true;
                }
                catch (Exception ex)
                {
                    if (check > 2)
                    {
                        Utility.LogMessage("Verbindungsversuch zu Büro+ fehlgeschlagen", Utility.LogTypeEnum.WarningLog, Utility.EventIdEnum.ErrorApplication);
                        BpApplicationFault = true;
                        throw new Exception(string.Format("Fehler in GetBpApp(): {0}", ConnectionName), ex);
                    }
                    else
                    {
                        Utility.LogError(ex, string.Format("Fehler in GetBpApp(): {0}\r\nCom Verbindung wird neue aufgebaut.", ConnectionName));
                        // The entry must be removed after the process is closed. Otherwise
                        // InitBpApp would find the stale key on the next pass and skip
                        // reconnecting.
                        CloseBpApp(ConnectionName, 5);
                        _bpApps.Remove(ConnectionName);
                    }
                }
            }

            // Only reached after a successful check. It runs on every call, not only after a
            // reconnect, so each access can move the working date forward.
            SetArbeitsdatum(app.BpApp, ConnectionName);

            BpApplicationFault = false;

            return app.BpApp;
        }

        /// <summary>
        /// True while _bpApps is not null, even if it holds no connection. ReleaseBpApp makes it
        /// false again.
        /// </summary>
        public static bool IsInitialized
        {
            get { return _bpApps != null; }
        }

        /// <summary>
        /// Reads customer number, company name and postal code once from the main connection and
        /// serves later calls from the static cache. A ref argument is overwritten only when the
        /// COM call returns a non-null value for it, so the caller's previous value is kept and
        /// cached in that case. If the number read is empty, the cache stays empty and the next
        /// call asks the application again.
        /// </summary>
        public static void GetKundendaten(ref string Kundennummer, ref string Firmenname, ref string PLZ)
        {
            if (_kundennummer != string.Empty)
            {
                Kundennummer = _kundennummer;
                Firmenname = _firmenname;
                PLZ = _plz;
                return;
            }

            // Always reads from the main connection, whatever connection the caller works with.
            var bpApp = GetBpApp(_mainConnectionName);

            if (bpApp != null)
            {
                object kundennr = null;
                object kundenname = null;
                object kundenPLZ = null;

                bpApp.GetKundendaten(ref kundennr, ref kundenname, ref kundenPLZ);

                if (kundennr != null)
                {
                    Kundennummer = kundennr.ToString();
                }
                if (kundenname != null)
                {
                    Firmenname = kundenname.ToString();
                }

                if (kundenPLZ != null)
                {
                    PLZ = kundenPLZ.ToString();
                }

                // Cuts the six-character suffix " - DEV" from the company name, e.g. "Muster -
                // DEV" (length 12) becomes "Muster" (length 12 - 6 = 6). The shortened name is
                // what gets cached below.
                if (Firmenname.EndsWith(" - DEV"))
                {
                    Firmenname = Firmenname.Substring(0, Firmenname.Length - 6);
                }
            }

            // The cache is written even when the application returned nothing. In that case it
            // holds the caller's values, and an empty number keeps later calls going to the
            // application.
            _firmenname = Firmenname;
            _kundennummer = Kundennummer;
            _plz = PLZ;
        }

        /// <summary>
        /// Fügt der Bpaoo die Settings einer neuen Connection hinzu.
        /// Dabei wird geprüft, ob diese Connection bereits initialisiert wurde.
        /// </summary>
        /// <param name="Connection"></param>
        public static void AddConnection(ConnectionSetting Connection)
        {
            // The connection string needs at least four pipe-separated parts. InitBpApp receives
            // them in the positions that the main connection fills with company, login name,
            // password and client name from Settings. Extra parts are ignored, and fewer than four
            // throw before any connection is attempted.
            var setting = Connection.ConnectionString.Split('|');
            if (setting.Length < 4)
            {
                throw new Exception("Invalid Connection Settings: " + Connection.Name);
            }
            InitBpApp(Connection.Name, setting[0], setting[1], setting[2], setting[3]);
        }

        #endregion

        /// <summary>
        /// Moves the application's working date forward to today when Settings.SetArbeitsdatum is
        /// on. Dates of today or later are never changed. Any COM error is only logged, so GetBpApp
        /// still returns its application.
        /// </summary>
        private static void SetArbeitsdatum(BpNT.Application bpApp, string connectionName)
        {
            if (!WorkflowData.Settings.SetArbeitsdatum) return;
            try
            {
                var appObject = (BpNT.AutoAppObject)bpApp.GetSpecialObject(BpNT.SpecialObjects.soAppObject);

                DateTime arbeitsDatum = (DateTime)appObject.get_Property(BpNT.PropPropertys.propArbeitsdatum);
                // Example: today is day 15 of a month and the working date is day 3 of the same
                // month, so it becomes today. If the working date lies in an earlier month, it
                // moves only when SetArbeitsdatumMonatswechsel is set.
                if (arbeitsDatum < DateTime.Now.Date)
                {
                    if (
                        (arbeitsDatum.Month == DateTime.Now.Month && arbeitsDatum.Year == DateTime.Now.Year)
                        ||
                        (WorkflowData.Settings.SetArbeitsdatumMonatswechsel))
                    {
                        appObject.set_Property(BpNT.PropPropertys.propArbeitsdatum, DateTime.Now.Date);
                        Utility.LogMessage(null, string.Format("Arbeitsdatum von Mandant {2} aktualisiert. alt: {0:dd.MM.yyyy} / neu: {1:dd.MM.yyyy}", arbeitsDatum, DateTime.Now, connectionName), Utility.LogTypeEnum.DebugLog);
                    }
                }

            }
            catch (Exception ex)
            {
                Utility.LogError(ex, "Fehler beim Setzen des Arbeitsdatums");
            }
        }

        /// <summary>
        /// Goes through GetBpApp, so reading the date can first advance it through SetArbeitsdatum.
        /// The value returned is the one after that update.
        /// </summary>
        public static DateTime GetArbeitsdatum(string connectionName)
        {
            var app = GetBpApp(connectionName);
            if (app == null)
                throw new Exception("Ungültige Verbindung: " + connectionName);

            return GetArbeitsdatum2(app);
        }

        /// <summary>
        /// Returns DateTime.MinValue instead of throwing when the COM read fails, so callers have
        /// to treat MinValue as an unreadable date.
        /// </summary>
        private static DateTime GetArbeitsdatum2(BpNT.Application bpApp)
        {
            try
            {
                var appObject = (BpNT.AutoAppObject)bpApp.GetSpecialObject(BpNT.SpecialObjects.soAppObject);

                return (DateTime)appObject.get_Property(BpNT.PropPropertys.propArbeitsdatum);
            }
            catch (Exception ex)
            {
                Utility.LogError(ex, "Fehler beim Setzen des Arbeitsdatums");
                return DateTime.MinValue;
            }
        }

        #region " InitBpApp "
        /// <summary>
        /// Stellt eine Verbindung zu Büro+ her. Wenn eine Verbindung existiert, wird diese nicht erneuert.
        /// </summary>
        public static void InitBpApp(string ConnectionName)
        {
            // Connection names are compared lower-cased, both against the _bpApps keys and against
            // the names in Settings.Connections.
            ConnectionName = ConnectionName.ToLower();

            // Nothing happens when the connection is already cached, so calling this from GetBpApp
            // on every access costs only a dictionary lookup.
            if (_bpApps == null || !_bpApps.ContainsKey(ConnectionName))
            {
                // The main connection takes its four credentials from separate Settings fields
                // instead of from the connection list.
                if (ConnectionName == _mainConnectionName)
                {
                    InitBpApp(
                        _mainConnectionName,
                        Settings.BPCompanyName,
                        Settings.BPLoginName,
                        Settings.BPPassword,
                        Settings.BPClientName
                    );
                }
                else
                {
                    var connSetting = Settings.Connections
                        .FirstOrDefault(x => x.Name.ToLower() == ConnectionName);

                    // Connections that are missing, of another ConnectionType, or whose string has
                    // fewer than four parts are skipped without an error. GetBpApp then reports
                    // them as NoConnectionException.
                    if (connSetting == null || connSetting.ConnectionType != ConnectionType.BueroPlus)
                        return;

                    var setting = connSetting.ConnectionString.Split('|');

                    if (setting.Length < 4) return;

                    InitBpApp(connSetting.Name, setting[0], setting[1], setting[2], setting[3]);
                }
            }

        }
        #endregion

        /// <summary>
        /// Health-checks each cached connection in turn. Each one gets a thread that runs two COM
        /// calls, and if that thread has not finished within the timeout it is aborted, the process
        /// is closed with 3 seconds and the key is noted. Total time grows with the number of
        /// hanging connections: three stuck connections at 10 seconds take about 30 seconds. Errors
        /// are swallowed by the outer catch, so a monitoring caller is not interrupted.
        /// </summary>
        public static void CheckAllBpApp(int TimeoutSeconds)
        {
            try
            {
                if (TimeoutSeconds == 0)
                {
                    TimeoutSeconds = 10;
                }

                // Zero means the default of 10 seconds, so 0 gives 10000 ms and 25 gives 25000 ms
                // per connection.
                int msec = TimeoutSeconds * 1000;

                var BpApps = new List<string>(_bpApps.Count);

                foreach (var bpAppKey in _bpApps.Keys)
                {
                    var bpApp = _bpApps[bpAppKey];

                    var bpThread = new Thread(new ParameterizedThreadStart(CheckBpAppThread));
                    bpThread.Start(bpApp.BpApp);
                    // Join returns false only on timeout. A COM call that threw has already been
                    // logged inside the thread, and the connection still counts as responsive.
                    if (!bpThread.Join(msec))
                    {
                        //connecttion not responding...
                        Utility.LogMessage(string.Format("Verbindung '{0}' reagiert nicht mehr und wird geschlossen", bpAppKey), Utility.LogTypeEnum.WarningLog, Utility.EventIdEnum.WarningConnectionTimeout);
                        try
                        {
                            bpThread.Abort();
                        }
                        catch
                        {
                            //noop
                        }

                        try
                        {
                            CloseBpApp(bpAppKey, 3);
                        }
                        catch
                        {
                            //noop
                        }
                        // Keys are collected here and removed after the loop, because removing
                        // from _bpApps while enumerating its Keys would break the foreach.
                        BpApps.Add(bpAppKey);
                    }
                }

                if (BpApps.Count > 0)
                {
                    // The removal happens inside a BpSemaphor scope of type Init. The using block
                    // disposes that scope even if Remove throws.
                    using (var sem = new BpSemaphor(BpSemaphorType.Init, 10000))
                    {
                        foreach (var connection in BpApps)
                        {
                            _bpApps.Remove(connection);
                        }
                    }
                }
            }
            catch (Exception)
            {
                //noop
            }
        }

        /// <summary>
        /// Thread body for CheckAllBpApp: a version query and a customer-data read act as a
        /// liveness probe. Their results are discarded and exceptions are only logged, so only a
        /// hang, not an error, makes the caller close the connection.
        /// </summary>
        private static void CheckBpAppThread(object bpAppObj)
        {
            try
            {
                var bpApp = (BpNT.Application)bpAppObj;

                bpApp.GetVersionEx();
                object kundennr = string.Empty;
                object kundenname = string.Empty;
                object kundenPLZ = string.Empty;

                bpApp.GetKundendaten(ref kundennr, ref kundenname, ref kundenPLZ);
            }
            catch (Exception ex)
            {
                Utility.LogError(ex, "Fehler in CheckBpAppThread");
            }
        }

        /// <summary>
        /// Answers a message window raised by the application without user input. In the Engine
        /// workflow module it returns -1 at once. Otherwise it logs the text, waits 1.5 seconds and
        /// chooses a button. It prefers an OK/Ja button, then Abbrechen, then an entry whose third
        /// element reads true, and falls back to 1.
        /// </summary>
        private static void BPApplication_OnMeldFenster(string Text, object Buttons, out int BtnResult)
        {
            try
            {
                BtnResult = -1; //cancel überschreiben.

                // In der BATCH darf es keine Meldefenster die mit Cancel geschlossen wird.
                if (Settings.WorkflowModule == Settings.WorkflowModuleEnum.Engine)
                    return;

                Utility.LogMessage(string.Format("BPApplication_OnMeldFenster: {0}", Text), Utility.LogTypeEnum.DebugLog, Utility.EventIdEnum.DebugMeldFenster);

                Thread.Sleep(1500);

                BtnResult = 1;

                int okButtonID = -1;
                int cancelButtonID = -1;
                int checkboxID = -1;

                // Each entry is an object array of id, label and flag. Ampersands are removed and
                // the label lower-cased, so "&OK" and "&Ja" match. Null entries are skipped. If
                // several buttons match, the last one wins.
                foreach (object[] button in (object[])Buttons)
                {
                    if (button != null)
                    {
                        string label = button[1].ToString().Replace("&", string.Empty).ToLower();

                        if (label == "ok" || label == "ja")
                        {
                            okButtonID = (int)button[0];
                        }
                        else if (label == "abbrechen")
                        {
                            cancelButtonID = (int)button[0];
                        }
                        else if (button[2].ToString().ToLower() == "true")
                        {
                            checkboxID = (int)button[0];
                        }
                    }
                }

                // Only ids greater than zero are used, so a button with id 0 is never chosen and
                // the fallback value 1 stays.
                if (okButtonID > 0)
                {
                    BtnResult = okButtonID;
                }
                else if (cancelButtonID > 0)
                {
                    BtnResult = cancelButtonID;
                }
                else if (checkboxID > 0)
                {
                    BtnResult = checkboxID;
                }
            }
            catch (Exception ex)
            {
                // Any error while reading the button data, for example an array of an unexpected
                // shape, is answered with 1.
                Utility.LogError(ex, "Error in BPApplication_OnMeldFenster event", Utility.EventIdEnum.ErrorMeldFenster);
                BtnResult = 1; //ok
            }
        }

        /// <summary>
        /// Closes all connections with a 5 second timeout per process.
        /// </summary>
        public static void ReleaseBpApp()
        {
            ReleaseBpApp(5);
        }

        /// <summary>
        /// Closes every cached application and resets the shared state inside a BpSemaphor scope of
        /// type Close. Afterwards _bpApps and _mandPath are null, so IsInitialized turns false and
        /// the next GetBpApp starts from scratch. Errors are logged, not thrown. If CloseBpApp
        /// throws partway, the remaining connections stay cached and the fields below are not
        /// reset.
        /// </summary>
        public static void ReleaseBpApp(int ClosingTimeout)
        {
            try
            {
                using (var sem = new BpSemaphor(BpSemaphorType.Close))
                {
                    if (_bpApps != null)
                    {
                        foreach (var bpAppkey in _bpApps.Keys)
                        {
                            CloseBpApp(bpAppkey, ClosingTimeout);
                        }
                    }

                    _bpApps = null;
                    _mandPath = null;
                    _kundennummer = string.Empty;
                }
            }
            catch (Exception ex)
            {
                Utility.LogError(ex, "Fehler in ReleaseBpApp()", Utility.EventIdEnum.ErrorRelease);
            }
        }

        /// <summary>
        /// Closes the process of one cached connection and forgets its client path, but leaves the
        /// _bpApps entry in place. GetBpApp and CheckAllBpApp remove the entry themselves. The
        /// indexer throws when the connection is not cached.
        /// </summary>
        private static void CloseBpApp(string connection, int ClosingTimeout)
        {
            CloseBpProcess(_bpApps[connection], ClosingTimeout);
            if (_mandPath.ContainsKey(connection))
                _mandPath.Remove(connection);
        }

        /// <summary>
        /// Checks credentials with a throw-away application object instead of the cached ones, and
        /// returns true or throws. On a failed login the new process gets up to 3 seconds to exit
        /// before it is killed, and the error is rethrown. On success the method logs off, releases
        /// the COM object and gives the process 1 second before killing it.
        /// </summary>
        public static bool TestConnection(string CompanyName, string UserName, string Password, string Mandant)
        {
            // The ID snapshot must be taken before the COM object is created, so that GetBpProcess
            // can isolate the single process this call started. If none or several new processes
            // are found, proc2 is null and nothing is killed.
            var proc1 = GetBpProcessIdList();
            var bpApp = new BpNT.Application();
            var proc2 = GetBpProcess(proc1);

            try
            {
                bpApp.Init(CompanyName, "", UserName, Password);
                bpApp.SelectMand(Mandant);
                bpApp.RequestRetryCount = Settings.RequestRetryCount;
                bpApp.RequestTimeOut = 2000;
            }
            catch (Exception)
            {
                // Kills only the process identified above. Without one, only the rethrow happens.
                if (proc2 != null)
                {
                    KillBpProcess(proc2, 3, "TestConnection (1)");
                }
                throw;
            }

            try
            {
                bpApp.LogOff();
                CloseComObject(bpApp);
            }
            catch
            {
                throw;
            }

            try
            {
                KillBpProcess(proc2, 1, "TestConnection (2)");
            }
            catch
            {
                //noop
            }

            return true;
        }

        /// <summary>
        /// Wraps TestConnection into a true/false result and returns the error in the out
        /// parameter. An empty Mandant falls back to Settings.BPClientName, and the company always
        /// comes from Settings.BPCompanyName.
        /// </summary>
        public static bool CheckLogin(string UserName, string Password, string Mandant, out Exception exception)
        {
            try
            {
                string mandant = Mandant != string.Empty ? Mandant : Settings.BPClientName;
                TestConnection(Settings.BPCompanyName, UserName, Password, mandant);
                exception = null;
                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;

            }
        }

        #region " BPProzess "
        /// <summary>
        /// Print Vorgang without Thread
        /// </summary>
        /// <param name="ConnectionName"></param>
        /// <param name="belegNr"></param>
        /// <param name="Layout"></param>
        /// <returns></returns>
        public static bool PrintVorgangNoThread(string ConnectionName, string belegNr, string Layout, PrintOutputEnum PrintOutput)
        {
            // Prints one document on the calling thread, so a hanging print blocks the caller.
            // PrintVorgang instead runs the print through PrintDirect with a timeout. Layout group
            // "Au"/"VogDrVorgang" and table "Vorgang" are fixed, and the layout is looked up by
            // name in that group.
            BpAppKit app = null;
            BpNT.AutoDataSet dataSet = null;
            BpNT.AutoSpecialDrucken druck = null;
            BpNT.AutoDruckenLayoutGroup layoutGruppe = null;
            BpNT.AutoDruckLayout druckLayout = null;
            bool drucken = false;

            // Time to wait for a free print slot: the configured seconds when they are at least
            // 30, otherwise 60 seconds. Example: 20 gives 60000 ms, 45 gives 45000 ms.
            int timeout = Settings.PrintQueueTimeoutSec >= 30 ? Settings.PrintQueueTimeoutSec * 1000 : 60000;

            // The semaphore starts with Settings.MaxPrintComObjects free slots, so that many
            // print-type operations can run at once. The wait sits before the try block, so a
            // timeout throws without entering the finally block that releases a slot.
            if (!_printSemaphor.WaitOne(timeout))
                throw new Exception("Der Druck konnte nicht gestartet werden, da diese Funktion von einem anderen Prozess besetzt ist.");

            try
            {
                // The kit obtained here is closed through CloseBpProcess in finally with a 10
                // second timeout, so it is not reused after this call.
                app = GetBpAppPrint(ConnectionName, true);
                druck = (BpNT.AutoSpecialDrucken)app.BpApp.GetSpecialObject(BpNT.SpecialObjects.soDrucken);
                layoutGruppe = druck.OpenLayoutGroup("Au", "VogDrVorgang");
                druckLayout = layoutGruppe[Layout];
                dataSet = app.BpApp.DataSetInfos["Vorgang"].CreateDataSet();
                dataSet.Indices["BelegNr"].Select();
                // The same BelegNr is written as range start and range end on the BelegNr index,
                // so the dataset holds exactly the records with that key.
                dataSet.SetRangeStart();
                dataSet.Fields["BelegNr"].AsString = belegNr;
                dataSet.SetRangeEnd();
                dataSet.Fields["BelegNr"].AsString = belegNr;
                dataSet.ApplyRange();

                Utility.LogMessage(string.Format("PrintVorgang:\r\n- ConnectionName: {0}\r\n- Vorgang: {1}\r\n- Layout: {2}\r\n- PrintOutput: {3}\r\n- Dataset Info: {4}", ConnectionName, belegNr, Layout, PrintOutput, dataSet.GetInfoString())
                    , Utility.LogTypeEnum.DebugLog,
                    Utility.EventIdEnum.DebugPrint);

                if (PrintOutput == PrintOutputEnum.Printer)
                {
                    druckLayout.doPrintDirect(dataSet, true);
                }
                else if (PrintOutput == PrintOutputEnum.PREVIEW)
                {
                    druckLayout.doPreview(dataSet);
                }
                else
                {
                    druckLayout.doFaxDirect(dataSet, true);
                }

                Utility.LogMessage(string.Format("Drucken abgeschlossen:\r\nLayout: {0}\r\nDataset Info: {1}", druckLayout.Name, dataSet.GetInfoString()), Utility.LogTypeEnum.DebugLog, Utility.EventIdEnum.DebugPrint);

                return true;
            }
            catch
            {
                throw;
            }
            finally
            {
                // The COM objects are released in reverse order of creation before the process is
                // closed. The slot is released last, so the next waiter only starts after cleanup.
                CloseComObject(dataSet);
                CloseComObject(druckLayout);
                CloseComObject(layoutGruppe);
                CloseComObject(druck);

                if (app != null)
                    CloseBpProcess(app, 10);

                _printSemaphor.Release();
            }
        }

        public static bool PrintVorgang(string ConnectionName, BPDataClass Vorgang, string Layout, PrintOutputEnum PrintOutput, int TimeoutSec)
        {
            // Takes the document number from the current record of the data class and delegates to
            // the string overload, which does the range selection and printing.
            string belegNr = Vorgang.GetValueString("BelegNr");
            if (!Vorgang.Dataset.IsRanged())
            {
                if (Vorgang.GetValueString("BelegNr") != belegNr)
                {
                    Vorgang.Dataset.SetFilter("BelegNr", "BelegNr", belegNr, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }

            return PrintVorgang(ConnectionName, belegNr, Layout, PrintOutput, TimeoutSec);
        }

        /// <summary>
        /// Print Vorgang.
        /// </summary>
        /// <param name="ConnectionName"></param>
        /// <param name="belegNr">Die Belegnummer des Vorganges. Die Vorgangsart des Vorganges muss in dem Layout enthalten sein.</param>
        /// <param name="Layout">Layout Name in WinBUB</param>
        /// <returns></returns>
        public static bool PrintVorgang(string ConnectionName, string belegNr, string Layout, PrintOutputEnum PrintOutput, int TimeoutSec)
        {
            // Same flow as PrintVorgangNoThread, except that output goes through PrintDirect. A
            // print that hangs beyond TimeoutSec (at least 30 seconds) is aborted, and the method
            // returns false instead of blocking.
            BpAppKit app = null;
            BpNT.AutoDataSet dataSet = null;
            BpNT.AutoSpecialDrucken druck = null;
            BpNT.AutoDruckenLayoutGroup layoutGruppe = null;
            BpNT.AutoDruckLayout druckLayout = null;
            bool drucken = false;

            int timeout = Settings.PrintQueueTimeoutSec >= 30 ? Settings.PrintQueueTimeoutSec * 1000 : 60000;

            if (!_printSemaphor.WaitOne(timeout))
                throw new Exception("Der Druck konnte nicht gestartet werden, da diese Funktion von einem anderen Prozess besetzt ist.");

            try
            {
                app = GetBpAppPrint(ConnectionName, true);
                druck = (BpNT.AutoSpecialDrucken)app.BpApp.GetSpecialObject(BpNT.SpecialObjects.soDrucken);
                layoutGruppe = druck.OpenLayoutGroup("Au", "VogDrVorgang");
                druckLayout = layoutGruppe[Layout];
                dataSet = app.BpApp.DataSetInfos["Vorgang"].CreateDataSet();
                dataSet.Indices["BelegNr"].Select();
                dataSet.SetRangeStart();
                dataSet.Fields["BelegNr"].AsString = belegNr;
                dataSet.SetRangeEnd();
                dataSet.Fields["BelegNr"].AsString = belegNr;
                dataSet.ApplyRange();

                Utility.LogMessage(string.Format("PrintVorgang:\r\n- ConnectionName: {0}\r\n- Vorgang: {1}\r\n- Layout: {2}\r\n- PrintOutput: {3}\r\n- TimeoutSec: {4}\r\n- Dataset Info: {5}", ConnectionName, belegNr, Layout, PrintOutput, TimeoutSec, dataSet.GetInfoString()),
                    Utility.LogTypeEnum.DebugLog,
                    Utility.EventIdEnum.DebugPrint);

                // PrintDirect reports failure as false instead of an exception, so errors raised
                // by the print itself never reach the catch below.
                drucken = PrintDirect(dataSet, druckLayout, PrintOutput, TimeoutSec);
                return drucken;
            }
            catch
            {
                throw;
            }
            finally
            {
                CloseComObject(dataSet);
                CloseComObject(druckLayout);
                CloseComObject(layoutGruppe);
                CloseComObject(druck);

                if (app != null)
                    CloseBpProcess(app, 10);

                _printSemaphor.Release();
            }
        }

        /// <summary>
        /// Prints any table with a layout, module and group chosen by the caller, optionally
        /// limited by an index range. Output and timeout handling are the same as in PrintVorgang.
        /// </summary>
        public static bool Print(string Tabelle, string Layout, string Modul, string Group,
            string Index, string IndexField, string MinValue, string MaxValue,
            PrintOutputEnum PrintOutput, int TimeoutSec)
        {
            BpAppKit app = null;
            BpNT.AutoDataSet dataSet = null;
            BpNT.AutoSpecialDrucken druck = null;
            BpNT.AutoDruckenLayoutGroup layoutGruppe = null;
            BpNT.AutoDruckLayout druckLayout = null;
            bool drucken = false;

            int timeout = Settings.PrintQueueTimeoutSec >= 30 ? Settings.PrintQueueTimeoutSec * 1000 : 60000;

            if (!_printSemaphor.WaitOne(timeout))
                throw new Exception("Der Druck konnte nicht gestartet werden, da diese Funktion von einem anderen Prozess besetzt ist.");

            string con = string.Empty;
            // A table given as "connection:table" is split so that the print runs on that
            // connection. For example "lager:Artikel" gives connection "lager" and table
            // "Artikel". A plain name passes an empty connection name.
            if(Tabelle.ToLower().Contains(":"))
            {
                string[] split = Tabelle.Split(':');
                con = split[0];
                Tabelle = split[1];
            }
            try
            {
                app = GetBpAppPrint(con, true);
                druck = (BpNT.AutoSpecialDrucken)app.BpApp.GetSpecialObject(BpNT.SpecialObjects.soDrucken);
                layoutGruppe = druck.OpenLayoutGroup(Modul, Group);
                druckLayout = layoutGruppe[Layout];
                dataSet = app.BpApp.DataSetInfos[Tabelle].CreateDataSet();

                // Without an index the whole table is printed, starting at the first record. With
                // an index, a MinValue without MaxValue selects exactly that key, and in every
                // other case the suffix is appended to MaxValue. Examples: Min "100", Max "" gives
                // 100..100; Min "100", Max "200" gives 100..200ZZZZZ; Min "", Max "" gives
                // ""..ZZZZZ.
                if (Index.Length > 0)
                {
                    if (MinValue.Length > 0 && MaxValue.Length == 0)
                    {
                        MaxValue = MinValue;
                    }
                    else
                    {
                        MaxValue += "ZZZZZ"; //sonst bekommt mam nicht alles !!!
                    }
                    dataSet.Indices[Index].Select();
                    dataSet.SetRangeStart();
                    dataSet.Fields[IndexField].AsString = MinValue;
                    dataSet.SetRangeEnd();
                    dataSet.Fields[IndexField].AsString = MaxValue;
                    dataSet.ApplyRange();
                }
                else
                {
                    dataSet.First();
                }

                Utility.LogMessage(string.Format("Print:\r\n- Tabelle: {0}\r\n- Layout: {1}\r\n- Modul: {2}\r\n- Group: {3}\r\n- Index: {4}\r\n- IndexField: {5}\r\n- MinValue: {6}\r\n- MaxValue: {7}\r\n- PrintOutput: {8}\r\n- TimeoutSec: {9}\r\n- Dataset Info: {10}", Tabelle, Layout, Modul, Group, Index, IndexField, MinValue, MaxValue, PrintOutput, TimeoutSec, dataSet.GetInfoString()),
                    Utility.LogTypeEnum.DebugLog, Utility.EventIdEnum.DebugPrint);

                drucken = PrintDirect(dataSet, druckLayout, PrintOutput, TimeoutSec);
                return drucken;
            }
            catch
            {
                throw;
            }
            finally
            {
                CloseComObject(dataSet);
                CloseComObject(druckLayout);
                CloseComObject(layoutGruppe);
                CloseComObject(druck);
                CloseBpProcess(app, 10);

                _printSemaphor.Release();
            }
        }

        /// <summary>
        /// Runs the print on a worker thread and waits at most TimeoutSec, raised to 30 when
        /// smaller (10 becomes 30 s). Slot 3 of the argument array is the result channel: the
        /// worker stores its exception there, so a non-null value after the join means failure.
        /// </summary>
        private static bool PrintDirect(AutoDataSet dataset, AutoDruckLayout druckLayout, PrintOutputEnum PrintOutput, int TimeoutSec)
        {
            if (TimeoutSec < 30)
                TimeoutSec = 30;

            Thread printingThread = new Thread(new ParameterizedThreadStart(PrintDirectThread));
            var printArgs = new object[] { dataset, druckLayout, PrintOutput, null };
            printingThread.Start(printArgs);
            // Only the Running state counts as a timeout. A thread that is still alive but in
            // another state is not aborted here and is judged only by slot 3.
            printingThread.Join(TimeoutSec * 1000);
            if (printingThread.ThreadState == System.Threading.ThreadState.Running)
            {
                Utility.LogMessage(string.Format("Der Druckprozess wird wegen Timeout abgebrochen. Timeout = {0} Sek.", TimeoutSec), Utility.LogTypeEnum.ErrorLog, Utility.EventIdEnum.ErrorPrintTimeout);
                printingThread.Abort();
                return false;
            }


            if (printArgs[3] != null)
                return false;

            return true;
        }

        /// <summary>
        /// Worker for PrintDirect. The array carries dataset, layout, output kind and an empty
        /// result slot. Errors are logged and written into slot 3 instead of thrown, because the
        /// waiting caller cannot catch an exception raised on another thread.
        /// </summary>
        private static void PrintDirectThread(object Data)
        {
            try
            {
                object[] args = (object[])Data;
                BpNT.AutoDataSet dataSet = (BpNT.AutoDataSet)args[0];
                BpNT.AutoDruckLayout druckLayout = (BpNT.AutoDruckLayout)args[1];

                if ((PrintOutputEnum)args[2] == PrintOutputEnum.Printer)
                {
                    druckLayout.doPrintDirect(dataSet, true);
                }
                else if ((PrintOutputEnum)args[2] == PrintOutputEnum.PREVIEW)
                {
                    druckLayout.doPreview(dataSet);
                }
                else
                {
                    druckLayout.doFaxDirect(dataSet, true);
                }

                Utility.LogMessage(string.Format("Drucken abgeschlossen:\r\nLayout: {0}\r\nDataset Info: {1}", druckLayout.Name, dataSet.GetInfoString()), Utility.LogTypeEnum.DebugLog, Utility.EventIdEnum.DebugPrint);
            }
            catch (System.Exception ex)
            {
                Utility.LogError(ex, "Fehler beim Drucken", Utility.EventIdEnum.ErrorExceptionThrown);
                ((object[])Data)[3] = ex; //exception um diese weiter zugeben
            }
        }

        public static bool PrintVorgangProcess(string vorgangNr, string printLayout, string verbindung)
        {
            return false;
        }
        #endregion


        /// <summary>
        /// Snapshot of the IDs of all running processes that have the application's process name,
        /// taken before a new COM application is created. If an error occurs, whatever was
        /// collected so far is returned, possibly an empty list.
        /// </summary>
        private static List<int> GetBpProcessIdList()
        {
            List<int> proczesse = new List<int>(2);
            try
            {
                Process[] allProcesses = Process.GetProcessesByName("BpNexT");
                foreach (Process p in allProcesses)
                {
                    proczesse.Add(p.Id);
                }
                return proczesse;
            }
            catch (Exception ex)
            {
                Utility.LogError(ex, "Fehler in GetBpProcessIdList");
                return proczesse;
            }
        }

        /// <summary>
        /// Finds the process started by the preceding COM creation by comparing the current
        /// processes with that snapshot. Exactly one new process is accepted, and its ID is stored
        /// through PidStore.SavePID. No new process, or several, returns null. An error also
        /// returns null after logging.
        /// </summary>
        private static Process GetBpProcess(List<int> existingProcessIds)
        {
            try
            {
                Process myProc = null;

                List<Process> proczesse = new List<Process>(1);
                Process[] allProcesses = Process.GetProcessesByName("BpNexT");
                foreach (Process p in allProcesses)
                {
                    if (!existingProcessIds.Contains(p.Id))
                    {
                        proczesse.Add(p);
                    }
                }
                // Several new processes can appear, for example when another instance starts at
                // the same moment. Returning null then leaves every process running instead of
                // picking one.
                if (proczesse.Count == 1)
                {
                    myProc = proczesse[0];
                    Utility.LogMessage(string.Format("Büro+ Prozess gestartet. ID = {0}", myProc.Id), Utility.LogTypeEnum.DebugLog, Utility.EventIdEnum.DebugInitialisation);
                    PidStore.SavePID(myProc.Id);
                    return myProc;
                }
                else
                {
                    Utility.LogMessage(null, "Problem in GetBpProcess festgestellt: Mehrere mögliche PID's gefunden", Utility.LogTypeEnum.WarningLog, Utility.EventIdEnum.ErrorGeneral);
                    //Wir wissen nicht welcher Prozess von uns gestartet wurde
                    return null;
                }
            }
            catch (Exception ex)
            {
                Utility.LogError(ex, "Fehler beim Laden der Büro+ PID");
                return null;
            }

        }

        /// <summary>
        /// Returns false for a null process. Otherwise it waits, kills the process if it is still
        /// running, removes its ID through PidStore.RemovePID and returns true. Anything thrown by
        /// WaitForExit or Kill is logged and rethrown, and the PID then stays stored.
        /// </summary>
        internal static bool KillBpProcess(Process MyProc, int ClosingTimeout, string info)
        {
            if (MyProc == null)
                return false;

            try
            {
                // ClosingTimeout is in seconds, so 3 waits up to 3000 ms for the process to exit
                // on its own before Kill is used.
                MyProc.WaitForExit(ClosingTimeout * 1000);
                if (!MyProc.HasExited)
                {
                    MyProc.Kill();
                    Utility.LogMessage(string.Format("Büro+ Prozess mit ID = {0} musste abgeschossen werden.\r\nInfo: {1}, Timeout: {2} Sek.", MyProc.Id, info, ClosingTimeout), Utility.LogTypeEnum.WarningLog, Utility.EventIdEnum.WarningProcessKilled);
                }
                else
                {
                    Utility.LogMessage(string.Format("Büro+ Prozess erfolgreich beendet. ID = {0}\r\nInfo: {1}, Timeout: {2} Sek.", MyProc.Id, info, ClosingTimeout), Utility.LogTypeEnum.DebugLog, Utility.EventIdEnum.DebugInitialisation);
                }
                PidStore.RemovePID(MyProc.Id);

                return true;
            }
            catch (Exception ex)
            {
                Utility.LogError(ex, string.Format("BpApplication.KillBpProcess: Der Prozess kann nicht beendet werden! ID = {0}", MyProc.Id), Utility.EventIdEnum.ErrorProcessKill);
                throw;
            }
        }

        /// <summary>
        /// Releases a runtime-callable wrapper completely with FinalReleaseComObject and ignores
        /// non-COM objects. It then collects the object's generation and waits for finalizers, so
        /// the COM reference goes away at once instead of at some later collection. Returns true in
        /// every case, null included. Each call therefore includes a blocking garbage collection.
        /// </summary>
        public static bool CloseComObject(object cObject)
        {
            bool ret = false;
            if (cObject != null)
            {
                int release = 0;
                // The generation is read before the release, while the object is certainly still
                // reachable through the parameter.
                int gen = GC.GetGeneration(cObject);
                if (Marshal.IsComObject(cObject))
                    release = Marshal.FinalReleaseComObject(cObject);

                cObject = null;
                GC.Collect(gen);
                GC.WaitForPendingFinalizers();

                ret = true;
            }
            else
                ret = true;

            return ret;
        }

        #region " Felder von Tabellen auslesen "
        /// <summary>
        /// Lists the field names of a table. A "connection:table" name selects the connection, and
        /// a plain name uses the main connection through the empty name. Only dataset metadata is
        /// read, no records.
        /// </summary>
        public static List<string> GetFields(string tableName)
        {
            var con = string.Empty;
            if (tableName.Contains(":"))
            {
                var split = tableName.Split(':');
                con = split[0];
                tableName = split[1];
            }
            var tabInfo = GetBpApp(con).DataSetInfos[tableName];
            var list = new List<string>(50);

            foreach (AutoFieldInfo feldInfo in tabInfo.Fields)
            {
                list.Add(feldInfo.Name);
            }
            return list;
        }

        /// <summary>
        /// Splits "connection:table" the same way as GetFields, e.g. "lager:Artikel" opens Artikel
        /// on connection lager. A name without a colon uses the main connection.
        /// </summary>
        public static BPDataset GetDataset(string TableName)
        {
            var con = string.Empty;
            if (TableName.Contains(":"))
            {
                var split = TableName.Split(':');
                con = split[0];
                TableName = split[1];
            }
            return GetDataset(con, TableName);
        }

        /// <summary>
        /// Opens a BPDataset and checks the client path again afterwards, so a dataset on a wrong
        /// client ends in an exception. Every failure is wrapped with connection and table name.
        /// </summary>
        public static BPDataset GetDataset(string ConnectionName, string TableName)
        {

            try
            {
                BpNT.Application bpApp = GetBpApp(ConnectionName);

                BPDataset ds = new BPDataset(bpApp, TableName, ConnectionName);

                CheckMandPathWithException(ConnectionName, bpApp.MandPfad, "GetDataset");

                return ds;
            }
            catch (Exception ex)
            {
                // An exception whose message is exactly "Zu wenig Arbeitsspeicher" also sets
                // BpApplicationFault before the wrapped exception is thrown.
                if (ex.Message == "Zu wenig Arbeitsspeicher")
                {
                    Utility.LogMessage("COM Fehler in GetDataset: " + ex.Message, Utility.LogTypeEnum.WarningLog, Utility.EventIdEnum.ErrorApplication);
                    BpApplicationFault = true;
                }
                throw new Exception(string.Format("Error in GetDataset: ConnectionName={0} / TableName={1}", ConnectionName, TableName), ex);
            }
        }
        #endregion

        #region " Vorgang anlegen "

        /// <summary>
        /// Converts without a delivery date, package count or new number. The document date becomes
        /// today.
        /// </summary>
        public string VorgangWandeln(string ConnectionName, string BelegNr, int VorgangArt, int LiefermengeKey)
        {
            return VorgangWandeln(ConnectionName, BelegNr, VorgangArt, false, null, false, null, string.Empty, LiefermengeKey, null, false);
        }

        /// <summary>
        /// Same as the overload above, but with a chosen document date. Null means today.
        /// </summary>
        public string VorgangWandeln(string ConnectionName, string BelegNr, int VorgangArt, int LiefermengeKey, DateTime? Datum)
        {
            return VorgangWandeln(ConnectionName, BelegNr, VorgangArt, false, null, false, null, string.Empty, LiefermengeKey, Datum, false);
        }

        /// <summary>
        /// Sets the delivery-date flag with the given date, where null means now, and passes zero
        /// packages.
        /// </summary>
        public string VorgangWandeln(string ConnectionName, string BelegNr, int VorgangArt, int LiefermengeKey, DateTime? Datum, DateTime? LieferDatum)
        {
            return VorgangWandeln(ConnectionName, BelegNr, VorgangArt, true, LieferDatum, false, 0, string.Empty, LiefermengeKey, Datum, false);
        }

        /// <summary>
        /// Also passes a new document number. With UsePrintLicense the conversion runs on a kit
        /// from GetBpAppPrint, which is closed afterwards.
        /// </summary>
        public string VorgangWandeln(string ConnectionName, string BelegNr, int VorgangArt, int LiefermengeKey, DateTime? Datum,
            DateTime? LieferDatum, string VorgangNrNeu, bool UsePrintLicense)
        {
            return VorgangWandeln(ConnectionName, BelegNr, VorgangArt, true, LieferDatum, false, 0, VorgangNrNeu, LiefermengeKey, Datum, UsePrintLicense);
        }

        /// <summary>
        /// Converts document BelegNr into a new document of kind VorgangArt through the COM
        /// conversion object, then sets the date of the new document. A null LieferDatum becomes
        /// the current time and a null AnzahlPakete becomes 0. The conversion counts as failed when
        /// LastError is non-empty, or when the returned number is empty or equal to BelegNr. All
        /// failures are rethrown wrapped with the parameter list.
        /// </summary>
        private string VorgangWandeln(string ConnectionName, string BelegNr, int VorgangArt, bool LieferDatKZ, DateTime? LieferDatum,
            bool AzPaketKz, int? AnzahlPakete, string VorgangNrNeu, int LiefermengeKey, DateTime? Datum, bool UsePrintLicense = false)
        {
            DateTime liefDat = DateTime.Now;
            if (LieferDatum != null)
            {
                liefDat = Convert.ToDateTime(LieferDatum);
            }

            int Pakete = 0;
            if (AnzahlPakete != null)
            {
                Pakete = (int)AnzahlPakete;
            }

            BpAppKit app = null;
            // With the print license a separate kit is used. Otherwise the cached connection is
            // wrapped in a new kit, and finally closes a process only when the kit's Process is
            // set.
            if (UsePrintLicense)
            {
                app = GetBpAppPrint(ConnectionName, true);
            }
            else
            {
                app = new BpAppKit(GetBpApp(ConnectionName), null, null);
            }

            if (Datum == null)
            {
                Datum = DateTime.Now.Date;
            }

            // The object is obtained before the try block, so an error here propagates unwrapped
            // and skips the finally block.
            BpNT.AutoWandeln wandeln = (BpNT.AutoWandeln)app.BpApp.GetSpecialObject(BpNT.SpecialObjects.soWandeln);
            try
            {
                BpNT.LieferMengeSchluessel lieferMengeSchluessel;
                // Maps 0 to 3 to the four delivery-quantity keys. Any other value, such as 7 or
                // -1, falls back to the same key as 1.
                switch (LiefermengeKey)
                {
                    case 0:
                        lieferMengeSchluessel = LieferMengeSchluessel.lmsNBeachten;
                        break;
                    case 1:
                        lieferMengeSchluessel = LieferMengeSchluessel.lmsBeachtenNAendern;
                        break;
                    case 2:
                        lieferMengeSchluessel = LieferMengeSchluessel.lmsBeachtenBerechnen;
                        break;
                    case 3:
                        lieferMengeSchluessel = LieferMengeSchluessel.lmsBeachtenBeiNullBerechnen;
                        break;
                    default:
                        lieferMengeSchluessel = LieferMengeSchluessel.lmsBeachtenNAendern;
                        break;
                }

                string debugMsg = string.Format(" - BelegNr: {0}\r\n - VorgangArt: {1}\r\n - LieferDatKZ: {2}\r\n - LieferDatum: {3}\r\n - AzPaketKz: {4}\r\n - AzPaket: {5}\r\n - VorgangNrNeu: {6}\r\n - LieferMgeSch: {7}"
                    , BelegNr, VorgangArt, LieferDatKZ, liefDat, AzPaketKz, Pakete, VorgangNrNeu, lieferMengeSchluessel);

                Utility.LogMessage(null, "Vorgang Wandeln:\r\n" + debugMsg, Utility.LogTypeEnum.DebugLog, Utility.EventIdEnum.DebugTransform);

                string vorgangWandeln = wandeln.WandelnEx(BelegNr, VorgangArt, LieferDatKZ, liefDat, AzPaketKz, Pakete, VorgangNrNeu, lieferMengeSchluessel);


                // LastError is checked first, so a returned number is discarded whenever the
                // conversion object also reports an error.
                if (wandeln.LastError != null && wandeln.LastError != string.Empty)
                {
                    throw new Exception("Fehler beim Wandeln: " + wandeln.LastError);
                }
                else if (vorgangWandeln != null && vorgangWandeln != string.Empty && vorgangWandeln != BelegNr)
                {
                    // The date is set through GetDataset on the same connection name, so even with
                    // UsePrintLicense it goes through the cached connection and not through the
                    // print kit.
                    SetDatumVorgang(ConnectionName, vorgangWandeln, Datum);
                }
                else
                {
                    throw new Exception(string.Format("Fehler beim Wandeln: Die Funktion autoWandeln.WandelnEx hat keine gültige Vorgangsnummer zurückgegeben ({0})\r\nParameter:\r\n" + debugMsg, vorgangWandeln));
                }

                return vorgangWandeln;

            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Fehler in BPApplication.VorgangWandeln:\r\n - BelegNr: {0}\r\n - VorgangArt: {1}\r\n - LieferDatKZ: {2}\r\n - LieferDatum: {3}\r\n - AzPaketKz: {4}\r\n - AzPaket: {5}\r\n - VorgangNrNeu: {6}\r\n - LieferMgeSch: {7}", BelegNr, VorgangArt, LieferDatKZ, liefDat, AzPaketKz, Pakete, VorgangNrNeu, LiefermengeKey), ex);
            }
            finally
            {
                CloseComObject(wandeln);
                if (app.Process != null)
                {
                    CloseBpProcess(app, 10);
                }
            }
        }

        /// <summary>
        /// Opens the document for editing and books it. Post runs only when booking reports
        /// success, and that result is returned.
        /// </summary>
        public bool VorgangBuchen(string ConnectionName, string BelegNr)
        {
            IAutoVorgang7 vorgang = (IAutoVorgang7)GetBpApp(ConnectionName).GetSpecialObject(SpecialObjects.soVorgang);
            vorgang.Edit(BelegNr);
            bool gebucht = vorgang.Buchen();
            if (gebucht)
            {
                vorgang.Post();
            }
            return gebucht;
        }

        /// <summary>
        /// Creates a document of the given kind for an address and returns its number, read right
        /// after Append. XML child elements are written as field values, with the element name as
        /// field name and the inner text as value. The Vorgang object is posted in the outer
        /// finally, also when an exception escapes.
        /// </summary>
        public string VorgangAdd(string ConnectionName, string AdressNr, int VorgangsArt, XmlElement xmlData)
        {
            AutoVorgang vorgang = (AutoVorgang)GetBpApp(ConnectionName).GetSpecialObject(SpecialObjects.soVorgang);
            vorgang.Append(VorgangsArt, AdressNr);

            AutoDataSet ds = vorgang.DataSet;
            string ret = string.Empty;

            try
            {
                ret = ds.Fields["BelegNr"].AsString;

                if (xmlData != null)
                {
                    BPDataClass dc = new BPDataClass(new BPDataset(ds));

                    dc.Edit();
                    try
                    {
                        foreach (XmlNode x in xmlData.ChildNodes)
                        {
                            dc.SetValue(x.Name, x.InnerText, true);
                        }
                    }
                    catch
                    {
                        throw;
                    }
                    finally
                    {
                        // Beende den Editmode auch beim exceptionless werden
                        dc.Dataset.Post();
                    }
                }
                return ret;
            }
            catch
            {
                throw;
            }
            finally
            {
                // Posting here ends the Append even if writing the XML values failed, so the
                // document created above is kept in that case too.
                vorgang.Post();
            }
        }

        /// <summary>
        /// Copies a document and its positions, possibly into another connection, and returns the
        /// new number. If the source number is not found, an empty string comes back. A negative
        /// VorgangsArt keeps the kind of the source.
        /// </summary>
        public string VorgangCopy(string ConnectionSource, string BelegNrSource, string ConnectionDest, int VorgangsArt, bool SameBelegNr)
        {
            BpNT.Application bpAppSource = GetBpApp(ConnectionSource);

            BPDataset ds0 = new BPDataset(bpAppSource, "Vorgang", ConnectionSource);
            ds0.SetFilter("BelegNr", "BelegNr", BelegNrSource, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

            if (ds0.EOF)
                return string.Empty;

            //Wenn Vorgangsart = -1, dann hole es aus der Ursprungs-Datensatz zweile..
            if (VorgangsArt < 0)
            {
                // Example: VorgangsArt -1 with a source of kind 3 creates the copy as kind 3.
                VorgangsArt = ds0.GetValueInteger("Art");
            }

            BpNT.Application bpAppDest = (ConnectionSource == ConnectionDest) ? bpAppSource : GetBpApp(ConnectionDest);

            AutoVorgang vorgang = (AutoVorgang)bpAppDest.GetSpecialObject(SpecialObjects.soVorgang);
            // The copy is created with the address number of the source. Post runs right away so
            // that a document number exists before the fields are copied.
            vorgang.Append(VorgangsArt, ds0.GetValueString("AdrNr"));
            AutoDataSet ds1 = vorgang.DataSet;
            //BelegNr wird im Append angelegt.
            vorgang.Post();

            //Wenn der SameBelegNr Flag gesetzt ist UND die Verbindungen ungleich sind, ändern wir den BelegNr.
            if (SameBelegNr && ConnectionSource != ConnectionDest)
            {
                // The changed number is not posted here. DatasetRecordCopy calls Edit and Post on
                // ds1, so it is saved together with the copied fields.
                ds1.Edit();
                ds1.Fields["BelegNr"].Value = ds0.GetValueString("BelegNr");
            }

            // Header fields other than BelegNr, ID, Art and QuickInfo are copied. The target
            // therefore keeps its own number, key and the kind chosen above.
            DatasetRecordCopy(ds0.GetAutoDataSet(), ds1, new string[] { "BelegNr", "ID", "Art", "QuickInfo" });
            string newBelegNr = ds1.Fields["BelegNr"].AsString;

            BPDataset ds0P = new BPDataset(bpAppSource, "VorgangPosition", ConnectionSource);
            ds0P.SetFilter("Nr", "BelegNr", BelegNrSource, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            BPDataset ds1P = new BPDataset(bpAppDest, "VorgangPosition", ConnectionDest);

            // Positions are read while the cursor stays on the source number. The key check ends
            // the loop at the first position of another document.
            while (!ds0P.EOF && ds0P.GetValueString("BelegNr") == BelegNrSource)
            {
                // CreateNew and Edit come first so that the new position receives the new number.
                // DatasetRecordCopy then copies the remaining fields, except ID, BelegNr and
                // QuickInfo, and posts them.
                ds1P.CreateNew();
                ds1P.Edit();
                ds1P.SetValue("BelegNr", newBelegNr);
                DatasetRecordCopy(ds0P.GetAutoDataSet(), ds1P.GetAutoDataSet(), new string[] { "ID", "BelegNr", "QuickInfo" });
                ds0P.FetchNext();
            }

            return newBelegNr;
        }

        /// <summary>
        /// Adress-Kopierer
        /// </summary>
        /// <param name="ConnectionSource"></param>
        /// <param name="AdrNrSource"></param>
        /// <param name="ConnectionTarget"></param>
        /// <param name="SameAdrNr"></param>
        /// <returns></returns>
        public string AddressCopy(string ConnectionSource, string AdrNrSource, string ConnectionTarget, bool SameAdrNr)
        {
            // Copies an address with all its Anschriften and their Ansprechpartner. Both
            // applications are fetched up front, so a bad target connection fails before anything
            // is read. If the source address is missing, an empty string is returned; otherwise
            // the target number.
            Application bpAppSource = GetBpApp(ConnectionSource);
            Application bpAppDest = GetBpApp(ConnectionTarget);
            string AdrNrTarget = string.Empty;

            BPDataset ds0 = new BPDataset(bpAppSource, "Adressen", ConnectionSource);
            ds0.SetFilter("Nr", "AdrNr", AdrNrSource);

            if (ds0.EOF || ds0.GetValueString("AdrNr") != AdrNrSource)
            {
                return string.Empty;
            }

            // The source number is kept only when the connections differ (compared
            // case-insensitively) and SameAdrNr is set. In every other case the next free number
            // is computed from the start number of the address's status in the target client.
            if (ConnectionSource.ToLower() != ConnectionTarget.ToLower() & SameAdrNr)
            {
                AdrNrTarget = AdrNrSource;
            }
            else
            {
                string Status = GetAddressStatusVonAdrNr(ConnectionTarget, ds0.GetValueString("Status"));
                AdrNrTarget = GetNextAddressNumber(ConnectionTarget, Status);
            }

            BPDataset ds1 = new BPDataset(bpAppDest, "Adressen", ConnectionTarget);
            ds1.SetFilter("Nr", "AdrNr", AdrNrTarget);

            // An existing target address with that number is updated in place, otherwise a record
            // is created. Repeating a copy to the same number therefore overwrites the earlier
            // copy instead of adding a second one.
            if (ds1.EOF || ds1.GetValueString("AdrNr") != AdrNrTarget)
            {
                ds1.CreateNew();
            }
            else
            {
                ds1.Edit();
            }

            ds1.SetValue("AdrNr", AdrNrTarget);
            DatasetRecordCopy(ds0.GetAutoDataSet(), ds1.GetAutoDataSet(), new string[] { "AdrNr", "ID", "WShopId" });


            BPDataset ds0A = new BPDataset(bpAppSource, "Anschriften", ConnectionSource);
            BPDataset ds1A = new BPDataset(bpAppDest, "Anschriften", ConnectionTarget);
            ds0A.SetFilter("AdrNrAnsNr", "AdrNr", AdrNrSource);
            // Each Anschrift is matched in the target by address and Anschrift number and then
            // created or updated. The same pattern repeats one level down for Ansprechpartner,
            // keyed by address, Anschrift and Ansprechpartner number.
            while (!ds0A.EOF && ds0A.GetValueString("AdrNr") == AdrNrSource)
            {
                string AnsNr = ds0A.GetValueString("AnsNr");
                ds1A.SetFilter("AdrNrAnsNr", "AdrNr", AdrNrTarget, "AnsNr", AnsNr);
                if (ds1A.EOF || ds1A.GetValueString("AdrNr") != AdrNrTarget || ds1A.GetValueString("AnsNr") != AnsNr)
                {
                    ds1A.CreateNew();
                }
                else
                {
                    ds1A.Edit();
                }
                ds1A.SetValue("AdrNr", AdrNrTarget);
                DatasetRecordCopy(ds0A.GetAutoDataSet(), ds1A.GetAutoDataSet(), new string[] { "AdrNr", "ID", "PLZOrtInfo", "WShopId" });

                //Ansprechpartner
                BPDataset ds0ASP = new BPDataset(bpAppSource, "Ansprechpartner", ConnectionSource);
                BPDataset ds1ASP = new BPDataset(bpAppDest, "Ansprechpartner", ConnectionTarget);
                ds0ASP.SetFilter("AdrNrAnsNrAspNr", "AdrNr", AdrNrSource, "AnsNr", AnsNr);
                while (!ds0ASP.EOF && ds0ASP.GetValueString("AdrNr") == AdrNrSource && ds0ASP.GetValueString("AnsNr") == AnsNr)
                {
                    //Ansprechpartner
                    string AspNr = ds0ASP.GetValueString("AspNr");
                    ds1ASP.SetFilter("AdrNrAnsNrAspNr", "AdrNr", AdrNrTarget, "AnsNr", AnsNr, "AspNr", AspNr);
                    if (ds1ASP.EOF || ds1ASP.GetValueString("AdrNr") != AdrNrTarget || ds1ASP.GetValueString("AnsNr") != AnsNr || ds1ASP.GetValueString("AspNr") != AspNr)
                    {
                        ds1ASP.CreateNew();
                    }
                    else
                    {
                        ds1ASP.Edit();
                    }
                    // The key fields are set explicitly and excluded from the copy, so they hold
                    // the target values and not those of the source.
                    ds1ASP.SetValue("AdrNr", AdrNrTarget);
                    ds1ASP.SetValue("AnsNr", AnsNr);
                    ds1ASP.SetValue("AspNr", AspNr);
                    DatasetRecordCopy(ds0ASP.GetAutoDataSet(), ds1ASP.GetAutoDataSet(), new string[] { "AdrNr", "AnsNr", "AspNr", "ID" });

                    ds0ASP.FetchNext();
                }

                ds0A.FetchNext();
            }

            return AdrNrTarget;
        }

        /// <summary>
        /// Kopiert einen Datensatz in im Ziel ein.
        /// Es können optional auch Felder ausgeschlossen werden.
        /// </summary>
        /// <param name="ConnectionSource"></param>
        /// <param name="TableName"></param>
        /// <param name="ID"></param>
        /// <param name="ConnectionTarget"></param>
        /// <param name="ExcludedFields"></param>
        /// <param name="Values">Überschreibt den Wert mit dem aus der Xml-Datei.</param>
        /// <returns>Die ID des kopierten Datensatzes bzw -1 wenn nicht kopiert wurde.</returns>
        public int DatasetRecordCopy(string ConnectionSource, string TableName, int ID, string ConnectionTarget, List<string> ExcludedFields, XmlElement Values,
            bool CopyNestedDatasets, string TargetIndex, string TargetField1, object TargetValue1, string TargetField2, object TargetValue2)
        {
            // Copies one record, found by ID, from one connection to another and returns the ID of
            // the written record, or -1 when the source ID does not exist. The target record is
            // searched on TargetIndex with one or two key values. If nothing matches, or no index
            // is given, a new record is created; otherwise the match is overwritten.
            Application appSource = GetBpApp(ConnectionSource);
            Application appTarget = GetBpApp(ConnectionTarget);
            BPDataset ds0 = new BPDataset(appSource, TableName, ConnectionSource);
            ds0.SetFilter("ID", "ID", ID);
            if (ds0.EOF || ds0.GetValueInteger("ID") != ID)
            {
                return -1;
            }

            BPDataset ds1 = new BPDataset(appTarget, TableName, ConnectionTarget);

            bool EOF = true;
            if (TargetIndex != string.Empty)
            {
                // A two-field search needs both second-field arguments; otherwise only
                // TargetField1 and TargetValue1 are used. The values are compared as strings, so a
                // TargetValue1 of 42 matches a field reading "42".
                if (TargetField1 != string.Empty && TargetField2 != string.Empty && TargetValue1 != null && TargetValue2 != null)
                {
                    ds1.SetFilter(TargetIndex, TargetField1, TargetValue1, TargetField2, TargetValue2);
                    EOF = (ds1.EOF || (ds1.GetValueString(TargetField1) != TargetValue1.ToString() || ds1.GetValueString(TargetField2) != TargetValue2.ToString()));
                }
                else
                {
                    ds1.SetFilter(TargetIndex, TargetField1, TargetValue1);
                    EOF = (ds1.EOF || ds1.GetValueString(TargetField1) != TargetValue1.ToString());
                }
            }

            // With no TargetIndex, EOF keeps its initial true, so a new record is always created.
            if (EOF)
            {
                ds1.CreateNew();
            }

            if (ExcludedFields == null)
            {
                ExcludedFields = new List<string>();
            }
            return DatasetRecordCopy(ds0.GetAutoDataSet(), ds1.GetAutoDataSet(), ExcludedFields.ToArray(), Values, CopyNestedDatasets);
        }

        /// <summary>
        /// Copies each source field by name into the current record of dsDest, posts it and returns
        /// the destination ID. A field that fails to set is skipped, so one bad field does not stop
        /// the copy.
        /// </summary>
        public int DatasetRecordCopy(AutoDataSet dsSource, AutoDataSet dsDest, string[] excludeFields, XmlElement Values = null, bool CopyNestedDatsets = false)
        {
            dsDest.Edit();

            List<string> fehler = new List<string>();

            foreach (AutoField fld in dsSource.Fields)
            {
                string fldName = fld.Name;
                // Excluded names compare case-insensitively, so "adrnr" also excludes "AdrNr".
                if (excludeFields.Contains(fld.Name, StringComparer.InvariantCultureIgnoreCase))
                {
                    continue;
                }

                // ID is skipped even when it is not excluded, so the target keeps its own key and
                // the returned ID is the target's.
                if (fld.Name == "ID")
                {
                    continue;
                }

                if (fld.FieldType == "DataSet")
                {
                    continue;
                }

                // Nested DataSet fields are always skipped. BlobTable fields are copied only when
                // CopyNestedDatsets is set.
                if (fld.FieldInfo.Art == FeldDefArt.fdaBlobTable && !CopyNestedDatsets)
                {
                    continue;
                }

                if (Values != null && Values[fld.Name] != null)
                {
                    try
                    {
                        // A child element of Values with the field's name replaces the source
                        // value, and the destination field's type decides the conversion. Date and
                        // DateTime fields parse the text as an XML date with unspecified kind.
                        // Blob fields receive the text through AsString, and all others through
                        // Value.
                        if (dsDest.Fields[fld.Name].FieldType == "Date" || dsDest.Fields[fld.Name].FieldType == "DateTime")
                        {
                            dsDest.Fields[fld.Name].Value = XmlConvert.ToDateTime(Values[fld.Name].InnerText, XmlDateTimeSerializationMode.Unspecified);
                        }
                        else if (dsDest.Fields[fld.Name].FieldType == "Blob")
                        {
                            dsDest.Fields[fld.Name].AsString = Values[fld.Name].InnerText;
                        }
                        else
                        {
                            dsDest.Fields[fld.Name].Value = Values[fld.Name].InnerText;
                        }
                        continue;
                    }
                    catch
                    {
                        fehler.Add(fld.Name);
                        continue;
                    }
                }
                try
                {
                    dsDest.Fields[fld.Name].Value = dsSource.Fields[fld.Name].Value;
                }
                catch
                {
                    fehler.Add(fld.Name);
                }
            }

            dsDest.Post();

            return dsDest.Fields["ID"].AsInteger;
        }

        /// <summary>
        /// Looks up the nested Sts list of the first Mandant record for the status whose Bez equals
        /// StatusName (case-sensitive). It returns that status's VonAdrNr, which AddressCopy uses
        /// as the start value for a new number. Returns an empty string when no status matches.
        /// </summary>
        public string GetAddressStatusVonAdrNr(string ConnectionName, string StatusName)
        {
            BPDataset ds = GetDataset(ConnectionName, "Mandant");
            ds.FetchFirst();
            BPDataset ds2 = ds.GetNestedDataset("Sts");
            string ret = string.Empty;
            while (!ds2.EOF)
            {
                if (StatusName == ds2.GetValueString("Bez"))
                {
                    ret = ds2.GetValueString("VonAdrNr");
                    break;
                }
                ds2.FetchNext();
            }
            return ret;
        }

        /// <summary>
        /// Next free address number on index Nr and field AdrNr, continuing from StartValue.
        /// </summary>
        public static string GetNextAddressNumber(string ConnectionName, string StartValue)
        {
            return GetNextNumber(ConnectionName, StartValue, "Adressen", "Nr", "AdrNr");
        }

        /// <summary>
        /// Splits StartValue into an optional prefix and a number, asks the dataset for the next
        /// free value after it, and rebuilds a string of the same shape. The length of the numeric
        /// part is kept as VorigeBelegNrLength for padding when leading zeros were present.
        /// </summary>
        private static string GetNextNumber(string ConnectionName, string StartValue, string tableName, string indexName, string indexField)
        {
            BPDataset ds = GetDataset(ConnectionName, tableName);


            string Prefix = string.Empty;
            int Num = 0;
            bool LeadingZero = false;
            int VorigeBelegNrLength = 0;
            // For a purely numeric start such as "00042", the whole string is the numeric part, so
            // the length passed on is 5 and the prefix stays empty.
            if (StartValue.IsInteger())
            {
                LeadingZero = StartValue.HasLeadingZeros();
                VorigeBelegNrLength = StartValue.Length;
                Num = StartValue.GetInteger();
            }
            else
            {
                Prefix = StartValue.GetPrefix();

                string tmpNr = StartValue.Substring(Prefix.Length);
                LeadingZero = tmpNr.HasLeadingZeros();
                VorigeBelegNrLength = tmpNr.Length;
                Num = StartValue.GetNumericValue();
            }

            // Prefix, start number, leading-zero flag and length all go to GetNextFreeValue, so
            // the free-value search sees the same number shape the result will have.
            int NextVal = ds.GetNextFreeValue(indexField, indexName, Prefix, Num, LeadingZero, VorigeBelegNrLength);

            if (LeadingZero == false)
            {
                if (Prefix == string.Empty)
                {
                    return NextVal.ToString();
                }
                else
                {
                    return string.Format("{0}{1}", Prefix, NextVal);
                }
            }
            else
            {
                // With leading zeros the number goes through FillupLeft with "0" and the previous
                // length. Without them it is written as a plain integer after the prefix.
                if (Prefix == string.Empty)
                {
                    return NextVal.ToString().FillupLeft("0", VorigeBelegNrLength);
                }
                else
                {
                    return string.Format("{0}{1}", Prefix, NextVal.ToString().FillupLeft("0", VorigeBelegNrLength));
                }
            }


        }
        #endregion

        #region " Artikel anlegen "
        /// <summary>
        /// Same numbering as addresses, but on Artikel with index Nr and field ArtNr.
        /// </summary>
        public static string GetNextArticleNumber(string ConnectionName, string StartValue)
        {
            return GetNextNumber(ConnectionName, StartValue, "Artikel", "Nr", "ArtNr");
        }

        /// <summary>
        /// Returns the ArtNr of the record that the BarCd index finds for the barcode, or an empty
        /// string when SetFilter reports no match.
        /// </summary>
        public static string GetArtNrByBarcode(string ConnectionName, string Barcode)
        {
            BPDataset ds = GetDataset(ConnectionName, "Artikel");
            if (ds.SetFilter("BarCd", "BarCd", Barcode))
            {
                return ds.GetValueString("ArtNr");
            }
            return string.Empty;
        }
        #endregion

        #region " VorgangPosition anlegen "

        /// <summary>
        /// Adds a position with no unit and no extra field values.
        /// </summary>
        public bool VorgangPositionAdd(string ConnectionName, string BelegNr, string ArtikelNr, decimal Menge)
        {
            return VorgangPositionAdd(ConnectionName, BelegNr, ArtikelNr, Menge, string.Empty, null);
        }

        /// <summary>
        /// Adds an article position to an existing document. When XML is given, its values are
        /// written twice: once into the positions dataset of the open document before Post, and
        /// again after Post into the last VorgangPosition record of that BelegNr, if its ZeilenNr
        /// equals the ID read earlier. Any error cancels open edits, logs the parameters with the
        /// XML, and returns false instead of throwing.
        /// </summary>
        public bool VorgangPositionAdd(string ConnectionName, string BelegNr, string ArtikelNr, decimal Menge, string Einheit, XmlElement xmlData)
        {
            BPDataClass dc = null;
            IAutoVorgang8 vorgang = null;
            try
            {
                BpNT.Application bpApp = GetBpApp(ConnectionName);
                vorgang = (IAutoVorgang8)bpApp.GetSpecialObject(SpecialObjects.soVorgang);
                vorgang.Edit(BelegNr);

                // Menge is converted from decimal to double for the COM call.
                vorgang.Positionen.Add((double)Menge, Einheit, ArtikelNr);
                int id = 0;
                if (xmlData != null)
                {
                    dc = new BPDataClass(new BPDataset(vorgang.Positionen.DataSet));

                    dc.Edit();
                    foreach (XmlNode x in xmlData.ChildNodes)
                    {
                        dc.SetValue(x.Name, x.InnerText, true);
                    }
                    dc.Dataset.Post();
                    id = dc.GetValueInt("ID");
                }

                vorgang.Post();

                if (xmlData != null)
                {
                    var ds = new BPDataset(bpApp, "VorgangPosition", ConnectionName);

                    // SetRangeFilter followed by FetchLast picks the last record of this document
                    // on the Nr index. The check below decides whether it is written.
                    if (ds.SetRangeFilter("Nr", "BelegNr", BelegNr))
                    {
                        ds.FetchLast();

                        if (ds.GetValueString("BelegNr") == BelegNr && ds.GetValueInteger("ZeilenNr") == id)
                        {
                            dc = new BPDataClass(ds);
                            dc.Edit();

                            foreach (XmlNode x in xmlData.ChildNodes)
                            {
                                dc.SetValue(x.Name, x.InnerText, true);
                            }
                            dc.Dataset.Post();
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // Edits are cancelled innermost first: the position data, then the document, so
                // that no edit mode is left open on the connection.
                if (dc != null)
                {
                    dc.CancelEditMode();
                }
                if (vorgang != null)
                {
                    vorgang.Cancel();
                }

                string xml = string.Empty;
                if (xmlData != null)
                {
                    xml = xmlData.OuterXml;
                }

                string fehler = string.Format("Error in VorgangPositionAdd: ConnectionName = {0} / BelegNr = {1} / ArtikelNr = {2} / Menge = {3} / Einheit = {4}\r\nxmlData: {5}", ConnectionName, BelegNr, ArtikelNr, Menge, Einheit, xml);
                Utility.LogError(ex, fehler);
                return false;
            }
        }
        #endregion

        #region " VorgangFunctions "

        /// <summary>
        /// Cancels without archiving and without a credit note.
        /// </summary>
        public bool VorgangStornieren(string ConnectionName, string BelegNr)
        {
            return VorgangStornieren(ConnectionName, BelegNr, false, false, 0);
        }

        /// <summary>
        /// With Gutschrift, the requested credit-note kind must be in the comma-separated list from
        /// PossibleStorno; otherwise the edit is cancelled and false returned. A successful
        /// Stornieren is posted. Without Gutschrift, a failed Stornieren cancels the edit.
        /// </summary>
        public bool VorgangStornieren(string ConnectionName, string BelegNr, bool archivieren, bool Gutschrift, int GutschriftArt)
        {
            bool ret = false;
            IAutoVorgang3 vorgang = (IAutoVorgang3)GetBpApp(ConnectionName).GetSpecialObject(SpecialObjects.soVorgang);
            vorgang.Edit(BelegNr);
            if (Gutschrift)
            {
                bool moeglich = false;
                // Example: "3,5," allows kinds 3 and 5, and the empty piece after the last comma
                // is skipped. A piece that is not a number makes Convert.ToInt32 throw.
                string[] moeglicheArten = vorgang.PossibleStorno().Split(',');
                foreach (string s in moeglicheArten)
                {
                    if (s.Length > 0)
                    {
                        int i = Convert.ToInt32(s);
                        if (i == GutschriftArt)
                        {
                            moeglich = true;
                            break;
                        }
                    }
                }

                if (moeglich)
                {
                    ret = vorgang.Stornieren(archivieren, Gutschrift, GutschriftArt);
                    if (ret)
                    {
                        vorgang.Post();
                    }
                }
                else
                {
                    vorgang.Cancel();
                }
            }
            else
            {
                ret = vorgang.Stornieren(archivieren, Gutschrift, GutschriftArt);
                if (ret)
                {
                    vorgang.Post();
                }
                else
                {
                    vorgang.Cancel();
                }
            }

            return ret;
        }

        /// <summary>
        /// Edits the document, recalculates prices and posts it. The result is true unless a COM
        /// call throws, in which case the exception propagates.
        /// </summary>
        public bool CalculatePreis(string ConnectionName, string BelegNr)
        {
            IAutoVorgang5 vorgang = (IAutoVorgang5)GetBpApp(ConnectionName).GetSpecialObject(SpecialObjects.soVorgang);
            vorgang.Edit(BelegNr);
            vorgang.CalculatePreis();
            vorgang.Post();
            return true;
        }

        /// <summary>
        /// Rabatt neu berechnen.
        /// </summary>
        /// <param name="ConnectionName"></param>
        /// <param name="BelegNr"></param>
        /// <returns></returns>
        public bool CalculateRabatt(string ConnectionName, string BelegNr)
        {
            // Same edit, recalculate, post sequence as CalculatePreis, applied to discounts.
            IAutoVorgang5 vorgang = (IAutoVorgang5)GetBpApp(ConnectionName).GetSpecialObject(SpecialObjects.soVorgang);
            vorgang.Edit(BelegNr);
            vorgang.CalculateRabatt();
            vorgang.Post();
            return true;
        }

        /// <summary>
        /// Steuer neu berechnen.
        /// </summary>
        /// <param name="ConnectionName"></param>
        /// <param name="BelegNr"></param>
        /// <returns></returns>
        public bool CalculateSteuer(string ConnectionName, string BelegNr)
        {
            IAutoVorgang5 vorgang = (IAutoVorgang5)GetBpApp(ConnectionName).GetSpecialObject(SpecialObjects.soVorgang);
            vorgang.Edit(BelegNr);
            vorgang.CalculateSteuer();
            vorgang.Post();
            return true;
        }

        /// <summary>
        /// Währung neu berechnen.
        /// </summary>
        /// <param name="ConnectionName"></param>
        /// <param name="BelegNr"></param>
        /// <returns></returns>
        public bool CalculateWaehrung(string ConnectionName, string BelegNr)
        {
            IAutoVorgang5 vorgang = (IAutoVorgang5)GetBpApp(ConnectionName).GetSpecialObject(SpecialObjects.soVorgang);
            vorgang.Edit(BelegNr);
            vorgang.CalculateWaehrung();
            vorgang.Post();
            return true;
        }

        /// <summary>
        /// Frachtberechnung aktualisieren.
        /// </summary>
        /// <param name="ConnectionName"></param>
        /// <param name="BelegNr"></param>
        /// <returns></returns>
        public bool CalculateFracht(string ConnectionName, string BelegNr)
        {
            // Same sequence for freight, through the AutoVorgang interface instead of
            // IAutoVorgang5.
            AutoVorgang vorgang = (AutoVorgang)GetBpApp(ConnectionName).GetSpecialObject(SpecialObjects.soVorgang);
            vorgang.Edit(BelegNr);
            vorgang.CalculateFracht();
            vorgang.Post();
            return true;
        }

        /// <summary>
        /// Walks the positions of the opened document to the first one with the given ZeilenNr,
        /// sets its RabSz field, posts the position and recalculates prices. The document is posted
        /// whether or not a position matched, and the result tells whether one did.
        /// </summary>
        public bool VorgangPositionSetRabatt(string ConnectionName, string BelegNr, int ZeilenNr, decimal Rabatt)
        {
            AutoVorgang vorgang = (AutoVorgang)GetBpApp(ConnectionName).GetSpecialObject(SpecialObjects.soVorgang);
            vorgang.Edit(BelegNr);
            bool ret = false;
            AutoDataSet ds = vorgang.Positionen.DataSet;
            ds.First();
            while (!ds.Eof)
            {
                if (ds.Fields["ZeilenNr"].AsInteger == ZeilenNr)
                {
                    ds.Edit();
                    ds.Fields["RabSz"].AsVariant = Rabatt;
                    ds.Post();
                    vorgang.CalculatePreis();
                    ret = true;
                    break;
                }

                ds.Next();
            }
            vorgang.Post();
            return ret;
        }

        /// <summary>
        /// Stückliste (Baugruppe Stücklistentyp) auflösen mit verschiedenen Varianten: Auflösen, Aufrollen oder Einrollen
        /// </summary>
        /// <param name="ConnectionName"></param>
        /// <param name="BelegNr"></param>
        /// <param name="ZeilenNr">ZeilenNr = 0 z.Z. keine Möglich sich 
        /// auf einzelnde Stücklisten zu beziehen 
        /// </param>
        /// <param name="Funktion"></param>
        /// <param name="DoCalculateOnPost"></param>
        /// <returns></returns>
        public bool StkListeFunktionen(string ConnectionName, string BelegNr, int ZeilenNr, StkListeFunctionsEnum Funktion, bool DoCalculateOnPost)
        {
            // Applies the chosen part-list operation to positions of a document and returns true
            // if at least one call succeeded. Example: three flagged positions where only the
            // second call succeeds still give true. DoCalculateOnPost is set before the loop and
            // takes effect at the final Post.
            AutoVorgang vorgang = (AutoVorgang)GetBpApp(ConnectionName).GetSpecialObject(SpecialObjects.soVorgang);
            vorgang.Edit(BelegNr);
            vorgang.Positionen.DataSet.First();
            vorgang.DoCalculateOnPost = DoCalculateOnPost;
            bool check = false;
            while (!vorgang.Positionen.DataSet.Eof)
            {
                // ZeilenNr 0 selects every position whose ArtSLiKz flag is set. A positive
                // ZeilenNr selects only the line with that number, whether flagged or not.
                if ((ZeilenNr == 0 && vorgang.Positionen.DataSet.Fields["ArtSLiKz"].AsBoolean) || (ZeilenNr > 0 && vorgang.Positionen.DataSet.Fields["ZeilenNr"].AsInteger == ZeilenNr))
                {
                    //damit ist es erlaubt mehere Stueckliste zu bearbeiten falls ZeilenNr = 0
                    //Falls eine ZeilenNr vergeben wurde break
                    bool ret = false;
                    switch (Funktion)
                    {
                        case StkListeFunctionsEnum.Aufloesen:
                            ret = vorgang.Positionen.StkListeAufloesen();
                            break;
                        case StkListeFunctionsEnum.AufloesenErsteEbene:
                            ret = vorgang.Positionen.StkListeAufloesenersteEbene();
                            break;
                        case StkListeFunctionsEnum.AufloesenArtikel:
                            ret = vorgang.Positionen.StkListeAufloesenArtikel();
                            break;
                        case StkListeFunctionsEnum.Aufrollen:
                            ret = vorgang.Positionen.StkListeAufrollen();
                            break;
                        case StkListeFunctionsEnum.Einrollen:
                            ret = vorgang.Positionen.StkListeEinrollen();
                            break;
                    }

                    if (ret)
                    {
                        check = ret;
                    }

                    // With a line number the loop ends after the first match. With 0 it continues
                    // through all positions.
                    if (ZeilenNr > 0)
                    {
                        break;
                    }
                }

                vorgang.Positionen.DataSet.Next();
            }

            vorgang.Post();
            return check;

        }

        #endregion

        /// <summary>
        /// Sends a group message to the connection and returns false for any exception. allClients
        /// stays false. Wichtig 0, 1 and 2 map to low, normal and high, and other values stay low.
        /// BenutzerNachricht maps priority numbers differently.
        /// </summary>
        public bool ProtokollEintrag(string ConnectionName, string Meldung, string Meldungsart, int Wichtig, bool Erledigt)
        {
            ConnectionName = ConnectionName.ToLower();
            try
            {
                //Allen Arbeitsplätzen 
                //Meldungsart ist varchar(10)
                bool allClients = false;
                string mArt = string.Empty;
                // The kind is cut to 10 characters, e.g. a 14-character kind keeps its first 10.
                if (Meldungsart.Length > 10)
                {
                    mArt = Meldungsart.Substring(0, 10);
                }
                else
                {
                    mArt = Meldungsart;
                }

                naNachrichtArt naArt = naNachrichtArt.naLow;
                switch (Wichtig)
                {
                    case 0:
                        naArt = naNachrichtArt.naLow;
                        break;
                    case 1:
                        naArt = naNachrichtArt.naNormal;
                        break;
                    case 2:
                        naArt = naNachrichtArt.naHigh;
                        break;
                }
                IAutoSpecialNachricht nachricht = (IAutoSpecialNachricht)GetBpApp(ConnectionName).GetSpecialObject(SpecialObjects.soNachricht);
                nachricht.GrpNachricht(Meldung, mArt, naArt, allClients, Erledigt);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool VorganPositionCheck(string ConnectionName, string BelegNr, string ArtikelNr, decimal Menge)
        {
            return VorganPositionCheck(ConnectionName, BelegNr, ArtikelNr, Menge, string.Empty);
        }

        /// <summary>
        /// Returns true when a position of the document has exactly the given quantity and article
        /// number, and also the unit when one is given. Quantities compare as doubles, so 10
        /// matches 10.0 but not 10.0001.
        /// </summary>
        public bool VorganPositionCheck(string ConnectionName, string BelegNr, string ArtikelNr, decimal Menge, string Einheit)
        {
            AutoDataSet ds = GetBpApp(ConnectionName).DataSetInfos["VorgangPosition"].CreateDataSet();
            ds.Indices["Nr"].Select();
            ds.SetRangeStart();
            ds.Fields["BelegNr"].AsString = BelegNr;
            ds.SetRangeEnd();
            ds.Fields["BelegNr"].AsString = BelegNr + "ZZZZZ";
            // With KeyFieldCount 1 only the first index field bounds the range from BelegNr to
            // BelegNr + "ZZZZZ".
            ds.KeyFieldCount = 1;
            ds.ApplyRange();
            while (!ds.Eof)
            {
                if (Einheit.Length > 0)
                {
                    if ((ds.Fields["Mge"].AsFloat == (double)Menge) && (ds.Fields["ArtNr"].AsString == ArtikelNr) && (ds.Fields["Einh"].AsString == Einheit))
                    {
                        return true;
                    }
                }
                else
                {
                    if ((ds.Fields["Mge"].AsFloat == (double)Menge) && (ds.Fields["ArtNr"].AsString == ArtikelNr))
                    {
                        return true;
                    }
                }

                ds.Next();
            }
            return false;
        }

        /// <summary>
        /// Deletes the document found by exact key. Returns true also when no document has that
        /// number, and false only when a COM call throws.
        /// </summary>
        public bool VorgangDelete(string ConnectionName, string BelegNr)
        {
            BpNT.Application bpApp = GetBpApp(ConnectionName);
            DateTime dt = DateTime.MinValue;
            AutoDataSet ds = bpApp.DataSetInfos["Vorgang"].CreateDataSet();
            try
            {

                ds.Indices["BelegNr"].Select();
                ds.SetKey();
                ds.Fields["BelegNr"].AsString = BelegNr;
                if (ds.GotoKey())
                {
                    ds.Delete();
                }

            }
            catch (System.Exception ex)
            {
                return false;
            }

            return true;

        }

        /// <summary>
        /// Answers a check about a document chosen by AnzahlParameter: 0 it exists, 1 its booked
        /// flag, 2 its cancelled flag, 3 it has exactly one position, 4 exactly one position and a
        /// document date of tomorrow. Other values return false.
        /// </summary>
        public bool VorgangCheck(string ConnectionName, string BelegNr, int AnzahlParameter)
        {
            BpNT.Application bpApp = GetBpApp(ConnectionName);
            DateTime dt = DateTime.MinValue;
            AutoDataSet ds = bpApp.DataSetInfos["Vorgang"].CreateDataSet();

            ds.Indices["BelegNr"].Select();
            ds.SetKey();
            ds.Fields["BelegNr"].AsString = BelegNr;
            bool ret = ds.GotoKey();
            if (ret)
            {
                dt = ds.Fields["Dat"].AsDateTime;
            }

            AutoDataSet ds2 = bpApp.DataSetInfos["VorgangPosition"].CreateDataSet();
            ds2.Indices["Nr"].Select();
            ds2.SetRangeStart();
            ds2.Fields["BelegNr"].AsString = BelegNr;
            ds2.SetRangeEnd();
            ds2.Fields["BelegNr"].AsString = BelegNr + "ZZZZZ";
            ds2.KeyFieldCount = 1;
            ds2.ApplyRange();

            // Case 5 needs exactly two positions: the first with delivery today, the second with
            // delivery tomorrow and "Rückstand" in its Pos text. These delivery dates are the ones
            // VorgangAnlegen writes when given a second article.
            switch (AnzahlParameter)
            {
                case 0:
                    return ret;
                case 1:
                    return ds.Fields["GebuchtKz"].AsBoolean;
                case 2:
                    return ds.Fields["StorniertKz"].AsBoolean;
                case 3:
                    if (ds2.RecordCount == 1)
                    {
                        return true;
                    }

                    break;
                case 4:
                    if (ds2.RecordCount == 1)
                    {
                        if (dt.Date == DateTime.Now.AddDays(1).Date)
                        {
                            return true;
                        }
                    }

                    break;
                case 5:
                    if (ds2.RecordCount == 2)
                    {
                        if (ds2.Fields["LiefDat"].AsDateTime.Date == DateTime.Now.Date)
                        {
                            ds2.Next();
                            if (ds2.Fields["LiefDat"].AsDateTime.Date == DateTime.Now.AddDays(1).Date && ds2.Fields["Pos"].AsString.IndexOf("Rückstand") >= 0)
                            {
                                return true;
                            }
                        }
                    }

                    return false;

            }
            return false;
        }

        public string VorgangAnlegen(string ConnectionName, int VorgangsArt, string AdressNr, string Einheit, string ArtikelNr)
        {
            return VorgangAnlegen(ConnectionName, VorgangsArt, AdressNr, Einheit, ArtikelNr, string.Empty);
        }

        /// <summary>
        /// Creates a document for an address with a position of quantity 10 for ArtikelNr and
        /// returns its number. With a second article a second position of 10 is added and the
        /// document posted. The two positions in the Nr range then get delivery dates of now and
        /// now plus one day, in index order.
        /// </summary>
        public string VorgangAnlegen(string ConnectionName, int VorgangsArt, string AdressNr, string Einheit, string ArtikelNr, string ArtikelNr2)
        {
            BpNT.Application bpApp = GetBpApp(ConnectionName);

            IAutoVorgang vorgang = (IAutoVorgang)bpApp.GetSpecialObject(SpecialObjects.soVorgang);

            vorgang.Append(VorgangsArt, AdressNr);
            vorgang.Positionen.Add(10D, Einheit, ArtikelNr);
            string s1 = vorgang.DataSet.Fields["BelegNr"].AsString;
            if (ArtikelNr2.Length > 0)
            {
                vorgang.Positionen.Add(10, Einheit, ArtikelNr2);
                vorgang.Post();

                AutoDataSet ds = bpApp.DataSetInfos["VorgangPosition"].CreateDataSet();
                ds.Indices["Nr"].Select();
                ds.SetRangeStart();
                ds.Fields["BelegNr"].AsString = s1;
                ds.SetRangeEnd();
                ds.Fields["BelegNr"].AsString = s1 + "ZZZZZ";
                ds.KeyFieldCount = 1;
                ds.ApplyRange();
                ds.Edit();
                ds.Fields["LiefDat"].AsDateTime = DateTime.Now;
                ds.Post();
                ds.Next();
                ds.Edit();
                ds.Fields["LiefDat"].AsDateTime = DateTime.Now.AddDays(1);
                ds.Post();
            }
            else
            {
                vorgang.Post();
            }

            return s1;
        }

        /// <summary>
        /// Returns the application's indexed value for module and table. Exceptions propagate.
        /// </summary>
        public string GetPossibleLayoutGroup(string ConnectionName, string Modul, string Tabelle)
        {
            return GetBpApp(ConnectionName)[Modul, Tabelle];
        }

        /// <summary>
        /// Same lookup, but null or any exception gives an empty string.
        /// </summary>
        public string PossibleLayoutGroup(string connectionName, string module, string table)
        {
            try
            {
                string ret = GetBpApp(connectionName)[module, table];
                return ret == null ? string.Empty : ret;
            }
            catch
            {
                return string.Empty;
            }
        }


        #region " Einlagern "
        /// <summary>
        /// Lagerzugang und Buchungen im Lager
        /// </summary>
        /// <param name="ConnectionName"></param>
        /// <param name="LagerNr"></param>
        /// <param name="ArtikelNr"></param>
        /// <param name="Menge"></param>
        /// <param name="AuftragsNr"></param>
        /// <param name="BelegNr"></param>
        /// <param name="BelegPosition"></param>
        /// <param name="LieferantNr"></param>
        /// <param name="StandardLeferant"></param>
        /// <param name="PreisInLieferant"></param>
        /// <param name="Einzelpreisfaktor"></param>
        /// <param name="Mengenfaktor">-1 für Abgang</param>
        /// <param name="EkBerechgrundlage"></param>
        /// <param name="EPreisMenge"></param>
        /// <param name="EPreis"></param>
        /// <param name="Verfallsdatum"></param>
        /// <param name="KalkVkPreis"></param>
        /// <param name="InHistory"></param>
        /// <param name="BestNr_Artikel"></param>
        /// <param name="ChargeNr"></param>
        /// <param name="SerienNr"></param>
        /// <param name="KostenstelleNr"></param>
        /// <param name="MitEkNeu"></param>
        public void Einlagern(
            string ConnectionName, string LagerNr, string ArtikelNr, double Menge, string AuftragsNr,
            string BelegNr, int BelegPosition, string LieferantNr,
            bool StandardLeferant, bool PreisInLieferant, int Einzelpreisfaktor,
            int Mengenfaktor, double EkBerechgrundlage,
            int EPreisMenge, double EPreis, DateTime Verfallsdatum, bool KalkVkPreis, bool InHistory,
            string BestNr_Artikel, string ChargeNr, string SerienNr, string KostenstelleNr, bool MitEkNeu
            )
        {

            // Books stock for one article. A negative Mengenfaktor withdraws Menge from LagerNr, a
            // positive one makes an entry with all purchase parameters, and 0 does nothing after
            // initialising the article. A missing article throws, and the stock object is released
            // in finally.
            BpNT.Application bpApp = GetBpApp(ConnectionName);

            bool aufrag = false;

            if (AuftragsNr.Length > 0)
            {
                aufrag = true;
            }

            // Without a document number the position is forced to 0, which the entry step then
            // leaves unset.
            if (BelegNr.Length == 0) { BelegPosition = 0; }

            AutoLager lager = (AutoLager)bpApp.GetSpecialObject(SpecialObjects.soLager);
            try
            {

                if (((IAutoLager2)lager).InitLager(ArtikelNr, null))
                {
                    AutoSeriennummern serial = lager.SerienNrObj();

                    // A withdrawal uses only LagerNr and Menge. All other parameters apply to
                    // entries alone.
                    if (Mengenfaktor < 0)
                    {
                        AutoLagerAbgang ab = lager.Abgang();
                        ab.LagerNr = LagerNr;
                        ab.Menge = Menge;
                        ab.Execute();
                    }

                    if (Mengenfaktor > 0)
                    {
                        AutoLagerEinbuchen lbc = lager.Einbuchen();
                        lbc.InLagerBuchen = true;
                        lbc.AuftNrbuchen = aufrag;
                        if (aufrag)
                        {
                            lbc.Auftragsnummer = AuftragsNr;
                        }
                        lbc.Belegnummer = BelegNr;
                        if (BelegPosition > 0)
                        {
                            lbc.BelegPosition = BelegPosition;
                        }
                        lbc.BestellNr = BestNr_Artikel;
                        lbc.Charge = ChargeNr;
                        lbc.Einzelpreisfaktor = Einzelpreisfaktor;
                        lbc.EkBerechgrundlage = EkBerechgrundlage;
                        lbc.EPreis = EPreis;
                        lbc.EPreisMenge = EPreisMenge;
                        lbc.InHistory = InHistory;
                        lbc.KalkVkPreis = KalkVkPreis;
                        if (KostenstelleNr != null && KostenstelleNr != string.Empty)
                        {
                            lbc.Kostenstellennummer = KostenstelleNr;
                        }
                        lbc.LagerNummer = LagerNr;
                        lbc.Lagerzugang2 = Menge;

                        // A serial number is registered only for a quantity of exactly 1. For any
                        // other quantity SerienNr has no effect.
                        if (Menge == 1 && SerienNr.Length > 0)
                        {
                            serial.Add(SerienNr);
                        }

                        lbc.LieferantNr = LieferantNr;
                        // The price-in-supplier and standard-supplier flags are set only together
                        // with a non-empty supplier number.
                        if (LieferantNr.Length > 0)
                        {
                            lbc.PreisInLieferant = PreisInLieferant;
                            lbc.STDLieferant = StandardLeferant;
                        }

                        lbc.Mengenfaktor = Mengenfaktor;
                        lbc.MitEkNeu = MitEkNeu;
                        // Verfallsdatum is written only when it is later than DateTime.MinValue.
                        if (Verfallsdatum > DateTime.MinValue)
                        {
                            lbc.Verfallsdatum = Verfallsdatum;
                        }
                        lbc.Execute();



                    }
                }
                else
                {
                    throw new Exception(string.Format("Artikel {0} nicht gefunden", ArtikelNr));
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                CloseComObject(lager);
            }
        }

        /// <summary>
        /// Umbuchen Seriennummer im Lager
        /// </summary>
        /// <param name="ConnectionName"></param>
        /// <param name="ArtikelNr"></param>
        /// <param name="VonLager"></param>
        /// <param name="NachLager"></param>
        /// <param name="Menge"></param>
        /// <param name="SerienNummer"></param>
        /// <param name="Buchungsdatum"></param>
        /// <param name="Auftragsnummer"></param>
        /// <param name="Belegnummer"></param>
        /// <param name="BelegPosition"></param>
        /// <param name="Charge"></param>
        /// <param name="Kostenstellennummer"></param>
        /// <param name="Verfallsdatum"></param>
        public void LagerUmbuchen(string ConnectionName, string ArtikelNr, string VonLager, string NachLager,
            decimal Menge, string SerienNummer, DateTime Buchungsdatum, string Auftragsnummer,
            string Belegnummer, int BelegPosition, string Charge, string Kostenstellennummer,
            DateTime? Verfallsdatum)
        {
            // Moves Menge of an article from one store to another. Optional fields are written
            // only when non-empty, positive or present. A missing article throws, and the stock
            // object is released in finally.
            BpNT.Application bpApp = GetBpApp(ConnectionName);
            AutoLager lager = (AutoLager)bpApp.GetSpecialObject(SpecialObjects.soLager);
            try
            {
                if (((IAutoLager2)lager).InitLager(ArtikelNr, null))
                {
                    AutoLagerUmbuchen umbuchen = lager.Umbuchen();

                    // With a serial number Menge must be exactly 1, otherwise the method throws
                    // before anything is booked.
                    if (SerienNummer != string.Empty)
                    {
                        if (Menge != 1)
                            throw new Exception("Bei Verwendung mit Seriennummer muss Menge=1 sein.");
                        lager.SerienNrObj().Add(SerienNummer);
                    }

                    umbuchen.VonLager = VonLager;
                    umbuchen.NachLager = NachLager;
                    umbuchen.Menge = (double)Menge;
                    umbuchen.Buchungsdatum = Buchungsdatum;

                    if (Auftragsnummer != string.Empty)
                        umbuchen.Auftragsnummer = Auftragsnummer;
                    if (Belegnummer != string.Empty)
                        umbuchen.Belegnummer = Belegnummer;
                    if (BelegPosition > 0)
                        umbuchen.BelegPosition = BelegPosition;

                    if (Charge != string.Empty)
                        umbuchen.Charge = Charge;
                    if (Kostenstellennummer != string.Empty)
                        umbuchen.Kostenstellennummer = Kostenstellennummer;
                    if (Verfallsdatum.HasValue)
                        umbuchen.Verfallsdatum = Verfallsdatum.Value;

                    umbuchen.Execute();
                }
                else
                {
                    throw new Exception(string.Format("Artikel {0} nicht gefunden", ArtikelNr));
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                CloseComObject(lager);
            }
        }

        #endregion

        #region " Zahlungsverkehr "

        /// <summary>
        /// Startet das Herunterladen von Zahlungsbewegungen bzw. Kontoumsätzen im Internet.
        /// </summary>
        /// <param name="ConnectionName"></param>
        /// <param name="Bankleitzahl"></param>
        /// <param name="Kontonummer"></param>
        /// <param name="BnkVerbindungsNummer"></param>
        /// <param name="VonDatum"></param>
        /// <param name="BisDatum"></param>
        /// <param name="RegularExpAdrNr"></param>
        /// <param name="RegularExpBelegNr"></param>
        /// <param name="NurKontoauszuege"></param>
        /// <returns></returns>
        public bool ZahlungsverkehrOnlineAktualisieren(string ConnectionName, string Bankleitzahl, string Kontonummer, int BnkVerbindungsNummer, DateTime VonDatum, DateTime BisDatum, string RegularExpAdrNr, string RegularExpBelegNr, bool NurKontoauszuege)
        {
            // Passes all parameters to the banking object's online update and returns its result.
            // The banking object is released after the call returns.
            Application bpApp = GetBpApp(ConnectionName);

            try
            {
                AutoSpecialBanking zv = (AutoSpecialBanking)bpApp.GetSpecialObject(SpecialObjects.soBanking);
                bool ret = zv.ZahlungsverkehrOnlineAktualisieren(Bankleitzahl, Kontonummer, BnkVerbindungsNummer, VonDatum, BisDatum, RegularExpAdrNr, RegularExpBelegNr, NurKontoauszuege);
                ReleaseComObject(zv);
                return ret;
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region " Dokumente "

        /// <summary>
        /// Cast one-to-one onto BpNT.DokumentImportArt in DocumentAdd, so the order of the members
        /// must match that enum.
        /// </summary>
        public enum DokumentImportArt
        {
            doiDatei,
            doiOLE,
            doiLink,
            doiFileLink
        }

        /// <summary>
        /// Fügt in Büro+ ein Dokument hinzu.
        /// </summary>
        /// <param name="ConnectionName">Büro+ Verbindung</param>
        /// <param name="MasterData">Datensatz zu welchen ein Dokument hinzugefügt werden soll.</param>
        /// <param name="Filename">Pfad zum Dokument, welches hinzugefügt werden soll.</param>
        /// <param name="Art">Art in welcher es in Büro+ hinzugfügt wird.</param>
        /// <param name="Nummer">Nummer des Dokumentes falls vorhanden.</param>
        /// <param name="Name">Name des Dokumentes</param>
        /// <param name="Info">Info-Text zu diesen Dokument.</param>
        /// <param name="Wichtigkeit">Wichtigkeit welche das Dokument in Büro+ erhalten soll.</param>
        /// <returns></returns>
        public bool DocumentAdd(string ConnectionName, BPDataset MasterData, string Filename, DokumentImportArt Art, string Nummer, string Name, string Info, int Wichtigkeit)
        {
            // Attaches a file as a document to the current record of MasterData, or to a fresh
            // Dokumente dataset when MasterData is null. Settings are written into the document
            // dataset and posted. Errors propagate, and the document object is released in
            // finally.
            Application bpApp = GetBpApp(ConnectionName);

            AutoDataSet master;

            if (MasterData != null)
            {
                master = MasterData.GetCurrent();
            }
            else
            {
                master = bpApp.DataSetInfos["Dokumente"].CreateDataSet();
            }

            // An empty name falls back to the file name without extension, e.g. "Rechnung.pdf"
            // becomes "Rechnung".
            if (Name == string.Empty)
            {
                Name = Path.GetFileNameWithoutExtension(Filename);
            }

            BpNT.AutoDokument dokument = (AutoDokument)bpApp.GetSpecialObject(BpNT.SpecialObjects.soDokumente);
            try
            {
                dokument.InitDB(master);
                dokument.Append();

                // A Nummer, if given, sets Nr. For a document whose DBBkzBez is "Vog" and whose
                // master AuftrNr equals Nummer, IxName becomes AuftrNr.
                dokument.SetDokData((BpNT.DokumentImportArt)Art, Filename);
                if (Nummer != null && Nummer != string.Empty)
                {
                    dokument.DataSet.Fields["Nr"].AsString = Nummer;
                    if (dokument.DataSet.Fields["DBBkzBez"].AsString == "Vog" && MasterData != null && MasterData.GetValueString("AuftrNr") == Nummer)
                    {
                        dokument.DataSet.Fields["IxName"].AsString = "AuftrNr";
                    }
                }
                dokument.DataSet.Fields["Na"].AsString = Name;
                dokument.DataSet.Fields["Info"].AsString = Info;
                dokument.DataSet.Fields["Wichtig"].AsInteger = Wichtigkeit;

                // For a master table whose name starts with "buchungen" (case-insensitive),
                // DBBkzBez is set to "Bch" and Nr to Nummer, even when Nummer is empty.
                if (master.Name.ToLower().StartsWith("buchungen"))
                {
                    dokument.DataSet.Fields["DBBkzBez"].AsString = "Bch";
                    dokument.DataSet.Fields["Nr"].AsString = Nummer;
                }

                dokument.Post();
                return true;
            }
            catch
            {
                throw;
            }
            finally
            {
                CloseComObject(dokument);
            }
        }

        /// <summary>
        /// Speichert ein Dokument aus Büro+ als Datei.
        /// </summary>
        /// <param name="ConnectionName"></param>
        /// <param name="DocumentData"></param>
        /// <param name="Filename"></param>
        /// <returns></returns>
        public bool DocumentSave(string ConnectionName, BPDataset DocumentData, string Filename)
        {
            // Finds the document by the ID of DocumentData's current record and writes its content
            // to Filename. Returns false when the ID is not found or when GetDokDataEx returns a
            // non-empty string, and true otherwise.
            BpNT.Application app = GetBpApp(ConnectionName);
            AutoDokument doc = (AutoDokument)app.GetSpecialObject(BpNT.SpecialObjects.soDokumente);
            try
            {
                AutoDataSet ds = DocumentData.GetCurrent();
                doc.InitDB(ds);
                doc.DataSet.Indices["ID"].Select();
                doc.DataSet.SetKey();
                doc.DataSet.Fields["ID"].AsVariant = DocumentData.GetValue("ID");
                if (!doc.DataSet.GotoKey())
                {
                    return false;
                }

                string check = doc.GetDokDataEx(Filename);
                if (check != null && check != string.Empty)
                {
                    return false;
                }

                return true;
            }
            catch
            {
                throw;
            }
            finally
            {
                CloseComObject(doc);
            }
        }
        #endregion

        #region " Import Export "
        private enum ImportExportEnum
        {
            Import,
            Export
        }

        public bool Import(string Modul, string Gruppe, string LayoutFile, string ConnectionName)
        {
            return ImportExport(Modul, Gruppe, LayoutFile, ConnectionName, ImportExportEnum.Import);
        }

        public bool Export(string Modul, string Gruppe, string LayoutFile, string ConnectionName)
        {
            return ImportExport(Modul, Gruppe, LayoutFile, ConnectionName, ImportExportEnum.Export);
        }

        /// <summary>
        /// Loads a layout file into the module and group and runs it as an import or an export. A
        /// missing file returns false before a slot is taken. The layout name is the file name
        /// without extension and is passed by reference.
        /// </summary>
        private bool ImportExport(string Modul, string Gruppe, string LayoutFile, string ConnectionName, ImportExportEnum ImpExp)
        {
            if (!File.Exists(LayoutFile))
            {
                return false;
            }

            IAutoLayoutGroup lg = null;
            AutoLayout layout = null;
            BpAppKit app = null;

            int timeout = Settings.PrintQueueTimeoutSec >= 30 ? Settings.PrintQueueTimeoutSec * 1000 : 60000;

            if (!_printSemaphor.WaitOne(timeout))
                throw new Exception("Der Import/Export konnte nicht gestartet werden, da diese Funktion von einem anderen Prozess besetzt ist.");

            try
            {
                // Like printing, this holds a _printSemaphor slot and its own kit, and both are
                // released in finally.
                app = GetBpAppPrint(ConnectionName, false);
                lg = app.BpApp.OpenLayoutGroup(Modul, Gruppe);
                string LayoutName = Path.GetFileNameWithoutExtension(LayoutFile);
                layout = lg.ImportLayoutFromFile(LayoutFile, ref LayoutName, true);
                AutoPreparedLayout exp;
                if (ImpExp == ImportExportEnum.Import)
                {
                    exp = layout.doImport();
                }
                else
                {
                    exp = layout.doExport();
                }

                exp.Execute();

                return true;
            }
            catch
            {
                throw;
            }
            finally
            {
                if (lg != null)
                {
                    CloseComObject(lg);
                }

                if (layout != null)
                {
                    CloseComObject(layout);
                }

                if (app != null)
                {
                    CloseBpProcess(app, 10);
                }

                _printSemaphor.Release();
            }
        }

        #endregion

        #region " Hilfsfunktionen "

        /// <summary>
        /// Sets the document date to today.
        /// </summary>
        private void SetDatumVorgang(string ConnectionName, string BelegNr)
        {
            SetDatumVorgang(ConnectionName, BelegNr, null);
        }

        /// <summary>
        /// Writes only the date part, and only when it differs, then re-reads the document through
        /// a fresh dataset to confirm the value was kept. A missing document, or a date that was
        /// not taken, is only logged as a warning, so VorgangWandeln still returns the new number.
        /// </summary>
        private void SetDatumVorgang(string ConnectionName, string BelegNr, DateTime? date)
        {
            if (date == null)
            {
                date = DateTime.Now;
            }
            BPDataset ds = GetDataset(ConnectionName, "Vorgang");
            if (ds.SetFilter("BelegNr", "BelegNr", BelegNr))
            {
                if (ds.GetValueDateTime("Dat").Date != date.Value.Date)
                {
                    ds.Edit();
                    ds.SetValueAsDateTime("Dat", date.Value.Date);
                    ds.Post();
                }
            }
            else
            {
                Utility.LogMessage(null, string.Format("Fehler beim Setzen des Vorgangsdatum. Vorgang nicht gefunden: {0}", BelegNr), Utility.LogTypeEnum.WarningLog, Utility.EventIdEnum.DebugTransform);
                return;
            }

            // A new dataset is opened for the check, so the date compared is the one read back
            // from the application and not the value still held in the edited dataset.
            ds = GetDataset(ConnectionName, "Vorgang");
            if (ds.SetFilter("BelegNr", "BelegNr", BelegNr))
            {
                if (ds.GetValueDateTime("Dat").Date != date.Value.Date)
                {
                    Utility.LogMessage(null, string.Format("Fehler beim Setzen des Vorgangsdatum auf Vorgang {0}. Datum wurde nicht angenommen.", BelegNr), Utility.LogTypeEnum.WarningLog, Utility.EventIdEnum.DebugTransform);
                    return;
                }
            }
            else
            {
                Utility.LogMessage(null, string.Format("Fehler beim Setzen des Vorgangsdatum. Vorgang nicht mehr vorhanden: {0}", BelegNr), Utility.LogTypeEnum.WarningLog, Utility.EventIdEnum.DebugTransform);
                return;
            }

        }

        /// <summary>
        /// Moves exactly one record to history. If the range holds more or fewer than one record,
        /// the move is refused with "Datensatz nicht gefunden". Errors of the move itself become
        /// ErrorMessage, while range errors propagate.
        /// </summary>
        public bool MoveFromToArchiv(string ConnectionName, string TableName, string IndexName, string IndexField, string IndexWert, out string ErrorMessage)
        {
            BpNT.AutoDataSet ds = GetBpApp(ConnectionName).DataSetInfos[TableName].CreateDataSet();
            string indexWert1;

            indexWert1 = IndexWert + "ZZZZZ";
            // The range runs from IndexWert to IndexWert + "ZZZZZ", except for an ID field
            // (compared case-insensitively), where start and end are the same value. Example: "A1"
            // with records "A1" and "A10" in that range counts 2 and is refused.
            if (IndexField.ToLower() == "id")
                indexWert1 = IndexWert;

            try
            {
                ds.Indices[IndexName].Select();
                ds.SetRangeStart();
                ds.Fields[IndexField].AsString = IndexWert;
                ds.SetRangeEnd();
                ds.Fields[IndexField].AsString = indexWert1;
                ds.KeyFieldCount = 1;
                ds.ApplyRange();

                // Requiring exactly one record means a range that also catches other keys starting
                // with the same text refuses the move.
                if (ds.RecordCount == 1)
                {
                    try
                    {
                        ErrorMessage = string.Empty;
                        bool ret = ds.MoveFromToHistory();
                        ErrorMessage = ret ? string.Empty : "Verschieben nicht möglich";
                        return ret;
                    }
                    catch (Exception ex)
                    {
                        ErrorMessage = "Fehler: " + ex.Message;
                        return false;
                    }
                }
                else
                {
                    ErrorMessage = "Datensatz nicht gefunden";
                    return false;
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                CloseComObject(ds);
            }
        }


        /// <summary>
        /// Same selection rules as MoveFromToArchiv, but copies the record to history and leaves it
        /// in place.
        /// </summary>
        public bool CopyFromToArchiv(string ConnectionName, string TableName, string IndexName, string IndexField, string IndexWert, out string ErrorMessage)
        {
            BpNT.AutoDataSet ds = GetBpApp(ConnectionName).DataSetInfos[TableName].CreateDataSet();
            string indexWert1;

            indexWert1 = IndexWert + "ZZZZZ";
            if (IndexField.ToLower() == "id")
                indexWert1 = IndexWert;

            try
            {
                ds.Indices[IndexName].Select();
                ds.SetRangeStart();
                ds.Fields[IndexField].AsString = IndexWert;
                ds.SetRangeEnd();
                ds.Fields[IndexField].AsString = indexWert1;
                ds.KeyFieldCount = 1;
                ds.ApplyRange();

                if (ds.RecordCount == 1)
                {
                    try
                    {
                        ErrorMessage = string.Empty;
                        bool ret = ds.CopyFromToHistory();
                        ErrorMessage = ret ? string.Empty : "Kopieren nicht möglich";
                        return ret;
                    }
                    catch (Exception ex)
                    {
                        ErrorMessage = "Fehler: " + ex.Message;
                        return false;
                    }
                }
                else
                {
                    ErrorMessage = "Datensatz nicht gefunden";
                    return false;
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                CloseComObject(ds);
            }
        }

        #endregion

        #region " Büro+ Meldung "

        /// <summary>
        /// Sends a group message. MessageGroup may be null and is otherwise cut to 10 characters.
        /// The message object is released after sending.
        /// </summary>
        public void BenutzerNachricht(string ConnectionName, string Message, string MessageGroup, int Priority, bool AllClients, bool Done)
        {
            Application bpApp = GetBpApp(ConnectionName);

            if (MessageGroup != null)
            {
                if (MessageGroup.Length > 10)
                {
                    MessageGroup = MessageGroup.Substring(0, 10);
                }
            }
            naNachrichtArt art;
            // Priority 1 is low and 2 is high. Priority 0 and all other values are normal, unlike
            // in ProtokollEintrag, where 0 means low.
            switch (Priority)
            {
                case 0: art = naNachrichtArt.naNormal; break;
                case 1: art = naNachrichtArt.naLow; break;
                case 2: art = naNachrichtArt.naHigh; break;
                default: art = naNachrichtArt.naNormal; break;
            }

            IAutoSpecialNachricht nachricht = (IAutoSpecialNachricht)bpApp.GetSpecialObject(SpecialObjects.soNachricht);
            nachricht.GrpNachricht(Message, MessageGroup, art, AllClients, Done);
            CloseComObject(nachricht);
        }

        #endregion

        #region " Abfragen "

        /// <summary>
        /// Builds a sorted description of all tables of the connection. A first pass collects every
        /// table name so that GetTableFields can tell which referenced tables exist. The second
        /// pass reads each table once, reports progress such as 7 of 120, and returns null when a
        /// handler cancels.
        /// </summary>
        public NextTableList GetTables(string ConnectionName)
        {
            NextTableList myTables = new NextTableList();

            Application bpApp = GetBpApp(ConnectionName);

            //alle dataset infos zu einer liste hinzufügen
            NextTableList refTables = new NextTableList();
            foreach (AutoDataSetInfo ds in bpApp.DataSetInfos)
            {
                NextTable nt = new NextTable(ds.Name);
                refTables.Add(nt);
            }

            int progress = 0;

            foreach (AutoDataSetInfo ds in bpApp.DataSetInfos)
            {
                progress++;

                //nur hinzufügen, falls noch nicht in der liste vorhanden
                if (myTables.Find(x => x.TableName == ds.Name) == null)
                {
                    // A name that was already added is skipped, so a table listed twice is read
                    // once, while the progress count still advances for it.
                    if (!SendProgressEvent(string.Format("Tabelle {0}", ds.Name), progress, bpApp.DataSetInfos.Count))
                    {
                        return null;
                    }
                    NextTable nt = GetTableFields(ds, refTables);
                    myTables.Add(nt);
                }
            }

            myTables.Sort(new NextTableComparer());
            myTables.TrimExcess(); //Kapazität auf anzahl anpassen
            return myTables;
        }

        /// <summary>
        /// Converts one table's metadata into a NextTable: index fields per index, accessible plain
        /// fields, references for Table and BlobTable fields that name a known table, and nested
        /// datasets read recursively. Errors are logged with the table name and rethrown.
        /// </summary>
        public NextTable GetTableFields(AutoDataSetInfo DataSetInfo, NextTableList refTables)
        {
            try
            {
                NextTable myTable = new NextTable(DataSetInfo.Name);

                foreach (AutoIndexInfo indexInfo in DataSetInfo.Indices)
                {
                    NextIndex index = new NextIndex();
                    index.IndexName = indexInfo.Name;
                    index.IndexInfo = indexInfo.Info;

                    foreach (AutoFieldInfo fld in indexInfo.IndexFields)
                    {
                        NextField myField = new NextField(myTable.TableName);
                        myField.FieldName = fld.Name;
                        myField.CanAccess = fld.CanAccess;
                        myField.IsCalcField = fld.IsCalcField;
                        myField.FieldSize = fld.Size;
                        myField.FieldType = fld.FieldType;
                        myField.Info = Utility.RemoveChar(fld.Info, 0, 31, string.Empty);
                        myField.IndexNames = indexInfo.Name;
                        myField.ReadOnly = false;
                        myTable.IndexFields.Add(myField);
                        index.IndexFields.Add(myField);
                    }

                    myTable.Indexes.Add(index);
                }

                myTable.RefTables = new List<NextTable>();
                foreach (AutoFieldInfo fld in DataSetInfo.Fields)
                {
                    // Table and BlobTable fields become references, and only when their Info names
                    // a table from the first pass. Their Info is not checked for CanAccess.
                    if (fld.FieldType == "Table" || fld.FieldType == "BlobTable")
                    {
                        //das wird zu einem verweis auf eine Tabelle

                        if (refTables.Find(x => x.TableName == fld.Info) != null)
                        {
                            NextTable nt = new NextTable(fld.Info);
                            myTable.RefTables.Add(nt);
                        }
                    }
                    else if (fld.CanAccess)
                    {
                        NextField myField = new NextField(myTable.TableName);
                        myField.FieldName = fld.Name;
                        myField.CanAccess = fld.CanAccess;
                        myField.IsCalcField = fld.IsCalcField;
                        myField.FieldSize = fld.Size;
                        myField.FieldType = fld.FieldType;
                        myField.Info = Utility.RemoveChar(fld.Info, 0, 31, string.Empty);
                        // Indexes were filled before the fields, because GetIndexNames looks them
                        // up for each field. Fields that can be imported are marked writable,
                        // while index fields are always marked not read-only.
                        myField.IndexNames = myTable.GetIndexNames(myField.FieldName);
                        myField.ReadOnly = !fld.IsImport;
                        myTable.Fields.Add(myField);
                    }
                }

                foreach (AutoDataSetInfo fld in DataSetInfo.NestedDataSets)
                {
                    NextTable nt = GetTableFields(fld, refTables);
                    myTable.NestedTables.Add(nt);
                }

                myTable.Fields.TrimExcess();
                myTable.Fields.Sort(new NextFieldComparer());
                myTable.IndexFields.TrimExcess();
                myTable.RefTables.TrimExcess();
                myTable.NestedTables.TrimExcess();

                return myTable;
            }
            catch (Exception ex)
            {
                Utility.LogError(ex, string.Format("Fehler beim Lesen der Tabelle {0} in Methode ReadTableFields()", DataSetInfo.Name));
                throw;
            }
        }

        #endregion

        /// <summary>
        /// Aufruf eine Büro+ Funktion.
        /// Die Bürofunktion muss wie in der Hilfe beschrieben aufgesetzt sein.
        /// </summary>
        /// <param name="ConnectionName">Büro+ Login</param>
        /// <param name="Function">Büro+ Funktion, beispielsweise GetAdress.</param>
        /// <param name="Table">Name der Tabelle, beispielsweise Adressen.</param>
        /// <param name="IdValue">Id Wert der Büro+ Funktion, beispielsweise die AdressNr.</param>
        /// <returns>Rückmeldung der Funktion falls eine vorhanden ist.</returns>
        public string FunctionCall(string ConnectionName, string Function, string Table, string IdValue)
        {
            // Builds "[Function]|Table|[IdValue]", adding brackets only where missing. Example:
            // "GetAdress", "Adressen", "100" gives "[GetAdress]|Adressen|[100]". An empty IdValue
            // stays empty, giving "[GetAdress]|Adressen|".
            if (!Function.StartsWith("["))
            {
                Function = "[" + Function;
            }

            if (!Function.EndsWith("]"))
            {
                Function = Function + "]";
            }

            if (IdValue != string.Empty)
            {
                if (!IdValue.StartsWith("["))
                {
                    IdValue = "[" + IdValue;
                }

                if (!IdValue.EndsWith("]"))
                {
                    IdValue = IdValue + "]";
                }
            }

            //Verwendet den PrintSemaphor. Es gibt noch keinen weiteren.
            BpAppKit app = null;
            // Shares the print slots and uses a kit from GetBpAppPrint. A slot timeout is still
            // thrown as an exception.
            int timeout = Settings.PrintQueueTimeoutSec >= 30 ? Settings.PrintQueueTimeoutSec * 1000 : 60000;
            if (!_printSemaphor.WaitOne(timeout))
                throw new Exception("Die Funktion konnte nicht gestartet werden, da diese von einem anderen Prozess besetzt ist.");
            try
            {
                app = GetBpAppPrint(ConnectionName, true);
                string combExec = string.Format("{0}|{1}|{2}", Function, Table, IdValue);

                string ret = app.BpApp.FunctionCall(combExec);

                return ret == null ? string.Empty : ret;
            }
            catch (Exception ex)
            {
                // Errors are logged and returned as text beginning with "Fehler: " instead of
                // thrown, so callers must inspect the returned string.
                Utility.LogError(ex, "Fehler beim Aufruf von FunctionCall");
                return "Fehler: " + ex.Message;
            }
            finally
            {
                if (app != null)
                {
                    CloseBpProcess(app, 10);
                }
                _printSemaphor.Release();
            }
        }

        /// <summary>
        /// Offenen Posten im Büro+ abschließen.
        /// </summary>
        /// <param name="ConnectionName">Büro+ Login</param>
        /// <param name="Dataset">Der Offene Posten Datensatz im Büro+, der abgeschlossen werden soll.</param>
        /// <param name="AusgleichBetrag">Ausgleichsbetrag.</param>
        /// <param name="AusgleichWaehrung">Auszugleichende Währung.</param>
        /// <param name="Skonto">Eventuell veranlagtes Skonto.</param>
        /// <param name="RestIstNachlass">Ob der verbleibene Rest als Nachlass gewertet wird.</param>
        /// <param name="BuchSatzErstellen">Ob ein Buchungssatz erstellt wird.</param>
        /// <param name="KreditKarteVerwenden">Ob die im Offenen Posten vorhandene Kreditkarte zur Zahlung verwendet wird.</param>
        /// <param name="Buchungsdatum">Datum welches in der Buchung für den Ausgleich verwendet werden soll.</param>
        /// <returns>true falls Funktion erfolgreich ausgeführt wurde.</returns>
        public bool OffenerPostenAusgleich(string ConnectionName, BPDataset Dataset, decimal AusgleichBetrag, string AusgleichWaehrung,
            decimal Skonto, bool RestIstNachlass, bool BuchSatzErstellen, bool KreditKarteVerwenden, DateTime Buchungsdatum)
        {
            // Settles an open item and returns the result of the settlement. Returns false when
            // the special object is not of the expected type or when no record has the item's ID.
            BpNT.Application bpApp = GetBpApp(ConnectionName);

            try
            {
                IAutoSpecialOffenePosten offenePosten = bpApp.GetSpecialObject(SpecialObjects.soOffenePosten) as IAutoSpecialOffenePosten;
                if (offenePosten == null)
                {
                    return false;
                }

                // The item is read again by ID on this connection, so the settlement works on a
                // dataset of this application and not on the one passed in.
                BPDataset ds = new BPDataset(bpApp, Dataset.TableName, ConnectionName);
                ds.SetFilter("ID", "ID", Dataset.GetId());
                if (ds.EOF || ds.GetValueInteger("ID") != Dataset.GetId())
                {
                    return false;
                }

                offenePosten.InitOffenerPosten(ds.GetAutoDataSet());

                bool ret = offenePosten.OffenerPostenAusgleich(AusgleichBetrag, AusgleichWaehrung, Skonto, RestIstNachlass, BuchSatzErstellen, KreditKarteVerwenden, Buchungsdatum);

                ReleaseComObject(offenePosten);

                return ret;
            }
            catch
            {
                throw;
            }


        }

        /// <summary>
        /// Books payment orders and returns true when the resulting dataset has at least one
        /// record.
        /// </summary>
        public bool ZahlungsverkehrAuftragBuchen(string ConnectionName, bool OpAusgleich, bool BuchungenErstellen)
        {
            BpNT.Application bpApp = GetBpApp(ConnectionName);

            try
            {
                AutoSpecialZahlungsverkehr Zv = (AutoSpecialZahlungsverkehr)bpApp.GetSpecialObject(SpecialObjects.soZahlungsverkehr);
                AutoDataSet ds = Zv.AuftragBuchen(OpAusgleich, BuchungenErstellen);

                ReleaseComObject(Zv);

                return ds.RecordCount > 0;
            }
            catch
            {
                throw;
            }



        }

        /// <summary>
        /// Same as ZahlungsverkehrAuftragBuchen, but books into financial accounting with
        /// FibuBuchNr.
        /// </summary>
        public bool ZahlungsverkehrFiBuBuchen(string ConnectionName, bool OpAusgleich, bool BuchungenErstellen, int FibuBuchNr)
        {
            Application bpApp = GetBpApp(ConnectionName);

            try
            {
                AutoSpecialZahlungsverkehr Zv = (AutoSpecialZahlungsverkehr)bpApp.GetSpecialObject(SpecialObjects.soZahlungsverkehr);
                AutoDataSet ds = Zv.FiBuBuchen(OpAusgleich, BuchungenErstellen, FibuBuchNr);

                ReleaseComObject(Zv);

                return ds.RecordCount > 0;
            }
            catch
            {
                throw;
            }
        }

        #region " Buchungen "

        /// <summary>
        /// Books one booking record found by ID. Returns false with a debug log when the ID does
        /// not exist, and otherwise the result of Buche. Every error is logged and rethrown,
        /// wrapped with connection, number, target and ID.
        /// </summary>
        public bool BuchungBuchen(string connectionName, int buchNr, string ziel, int id, bool singleProcess = false)
        {
            //info logging
            string info = string.Format("ConnectionName: {0}\r\nBuchNr: {1}\r\nZiel: {2}\r\nID: {3}", connectionName, buchNr, ziel, id);

            BpAppKit app = null;
            AutoSpecialBuchungen buchungen = null;

            // With singleProcess a _printSemaphor slot and a GetBpAppPrint kit are used, and both
            // are released in finally. Without it the cached connection is used and stays open.
            if (singleProcess)
            {
                int timeout = Settings.PrintQueueTimeoutSec >= 30 ? Settings.PrintQueueTimeoutSec * 1000 : 60000;
                if (!_printSemaphor.WaitOne(timeout))
                    throw new Exception("Die Funktion BuchungBuchen konnte nicht ausgeführt werden, da diese Aktion von einem anderen Prozess besetzt ist.");
            }
            try
            {
                if (singleProcess)
                {
                    app = GetBpAppPrint(connectionName, false);
                }
                else
                {
                    app = new BpAppKit(GetBpApp(connectionName), null, null);
                }
                buchungen = (AutoSpecialBuchungen)app.BpApp.GetSpecialObject(SpecialObjects.soBuchungen);

                BpNT.BuchungenZiel buchungenZiel;

                // The target text is case-insensitive. Both "auftrag" and "aufrag" map to the
                // order target, "FiBu" maps to FiBu, and any other text throws.
                switch (ziel.ToLower())
                {
                    case "auftrag":
                    case "aufrag":
                        buchungenZiel = BuchungenZiel.Aufrag;
                        break;
                    case "fibu":
                        buchungenZiel = BuchungenZiel.FiBu;
                        break;
                    case "kasse":
                        buchungenZiel = BuchungenZiel.Kasse;
                        break;
                    case "lohn":
                        buchungenZiel = BuchungenZiel.Lohn;
                        break;
                    default:
                        throw new Exception("Ungültiges Buchungsziel: " + ziel);
                }

                buchungen.Init(buchNr, buchungenZiel);
                // The ID is written through the ID index field in edit-key mode, and GotoKey then
                // positions on exactly that record.
                buchungen.DataTable().Indices["ID"].Select();
                buchungen.DataTable().SetKey();
                buchungen.DataTable().EditKey();
                buchungen.DataTable().Indices["ID"].IndexFields["ID"].AsVariant = id;
                if (!buchungen.DataTable().GotoKey())
                {
                    Utility.LogMessage(null, string.Format("Fehler in BuchungBuchen. Datensatz {0} nicht vorhanden: {0}\r\n{1}", id, info), Utility.LogTypeEnum.DebugLog, Utility.EventIdEnum.DebugTaskAction);
                    return false;
                }

                bool ret = buchungen.Buche();
                Utility.LogMessage(null, string.Format("BuchungBuchen ausgeführt: {0}\r\n{1}", ret, info), Utility.LogTypeEnum.DebugLog, Utility.EventIdEnum.DebugTaskAction);

                return ret;
            }
            catch (Exception ex)
            {
                string msg = "Fehler in Funktion BuchungBuchen:\r\n" + info;
                Utility.LogMessage(ex, msg, Utility.LogTypeEnum.ErrorLog, Utility.EventIdEnum.ErrorTask);
                throw new Exception(msg, ex);
            }
            finally
            {
                if (buchungen != null)
                {
                    CloseComObject(buchungen);
                }
                if (singleProcess)
                {
                    if (app != null)
                    {
                        CloseBpProcess(app, 10);
                    }
                    _printSemaphor.Release();
                }
            }
        }

        /// <summary>
        /// Creates a booking record from XML children, with the element name as field and the text
        /// as value, and returns its new ID. Connection, semaphore and target handling match
        /// BuchungBuchen. xmlData is read for logging first, so it must not be null.
        /// </summary>
        public int BuchungErstellen(string connectionName, int buchNr, string ziel, XmlElement xmlData, bool singleProcess = false)
        {
            //info logging
            string info = string.Format("ConnectionName: {0}\r\nBuchNr: {1}\r\nZiel: {2}\r\nxmlData: {3}", connectionName, buchNr, ziel, xmlData.OuterXml);

            BpAppKit app = null;
            AutoSpecialBuchungen buchungen = null;

            if (singleProcess)
            {
                int timeout = Settings.PrintQueueTimeoutSec >= 30 ? Settings.PrintQueueTimeoutSec * 1000 : 60000;
                if (!_printSemaphor.WaitOne(timeout))
                    throw new Exception("Die Funktion BuchungErstellen konnte nicht ausgeführt werden, da diese Aktion von einem anderen Prozess besetzt ist.");
            }
            try
            {
                if (singleProcess)
                {
                    app = GetBpAppPrint(connectionName, false);
                }
                else
                {
                    app = new BpAppKit(GetBpApp(connectionName), null, null);
                }
                buchungen = (AutoSpecialBuchungen)app.BpApp.GetSpecialObject(SpecialObjects.soBuchungen);

                BpNT.BuchungenZiel buchungenZiel;

                switch (ziel.ToLower())
                {
                    case "auftrag":
                    case "aufrag":
                        buchungenZiel = BuchungenZiel.Aufrag;
                        break;
                    case "fibu":
                        buchungenZiel = BuchungenZiel.FiBu;
                        break;
                    case "kasse":
                        buchungenZiel = BuchungenZiel.Kasse;
                        break;
                    case "lohn":
                        buchungenZiel = BuchungenZiel.Lohn;
                        break;
                    default:
                        throw new Exception("Ungültiges Buchungsziel: " + ziel);
                }

                buchungen.Init(buchNr, buchungenZiel);

                // The dataset of the booking object is wrapped, so CreateNew and Update act
                // directly on the booking table chosen by Init.
                BPDataClass ds = new BPDataClass(new BPDataset(buchungen.DataTable()));
                ds.CreateNew();
                string fld = string.Empty;
                string val = string.Empty;
                try
                {
                    foreach (XmlNode x in xmlData.ChildNodes)
                    {
                        fld = x.Name;
                        val = x.InnerText;
                        ds.SetValue(x.Name, x.InnerText);
                    }
                }
                catch (Exception ex)
                {
                    ds.CancelEditMode();
                    throw new Exception(string.Format("Fehler in Funktion BuchungErstellen beim zuweisen des Wertes: {0} = {1}", fld, val), ex);
                }

                // Reached only when every assignment worked. A failed one has already cancelled
                // the edit and reported the field name and value.
                ds.Update();
                Utility.LogMessage(null, "Buchung erstellt:\r\n" + info, Utility.LogTypeEnum.DebugLog, Utility.EventIdEnum.DebugTaskAction);
                return ds.GetValueInt("ID");
            }
            catch (Exception ex)
            {
                string msg = "Fehler in Funktion BuchungErstellen:\r\n" + info;
                Utility.LogMessage(ex, msg, Utility.LogTypeEnum.ErrorLog, Utility.EventIdEnum.ErrorTask);
                throw new Exception(msg, ex);
            }
            finally
            {
                if (buchungen != null)
                {
                    CloseComObject(buchungen);
                }
                if (singleProcess)
                {
                    if (app != null)
                    {
                        CloseBpProcess(app, 10);
                    }
                    _printSemaphor.Release();
                }
            }
        }

        #endregion

        #region " Änderungsmonitor "
        /// <summary>
        /// Monitor der Differenzen von freien Tabellen ausgeben.
        /// </summary>
        /// <param name="connectionName"></param>
        /// <param name="freeTableName"></param>
        /// <param name="monitorTable"></param>
        /// <param name="description"></param>
        /// <param name="fieldList"></param>
        /// <returns></returns>
        public DataTable ModificationMonitorGet(string connectionName, string freeTableName, string monitorTable, string description, string fieldList)
        {
            //info logging
            string info = string.Format("freeTableName: {0} / monitorTable: {1} / description: {2} / fieldList: {3}", freeTableName, monitorTable, description, fieldList);


            // Reads pending change records of a free table into a DataTable with a FunctionCode
            // column plus a new-value and an "old_" column per listed field. Returns null when
            // Init fails. Errors in the loop are logged, and the rows gathered so far are
            // returned.
            IAutoModificationMonitor modifiationMonitor = (IAutoModificationMonitor)GetBpApp(connectionName).GetSpecialObject(SpecialObjects.soModificationMonitor);

            if (!modifiationMonitor.Init(freeTableName))
            {
                Utility.LogMessage(null, string.Format("ModificationMonitorGet: Tabelle kann nicht initialisiert werden: {0}", info), Utility.LogTypeEnum.DebugLog, Utility.EventIdEnum.DebugTaskQuery);
                return null;
            }

            modifiationMonitor.Setup(monitorTable, description);
            int FieldListHandle = modifiationMonitor.AcquireFieldList(fieldList);
            DataTable dtRet = new DataTable("Data");
            dtRet.Columns.Add("FunctionCode", typeof(string));

            // Example: "Nr,!Name" gives the columns Nr, old_Nr, Name and old_Name. Names are not
            // trimmed, so "Nr, Name" would create a column " Name".
            foreach (string fld in fieldList.Split(','))
            {
                string fldName = fld;
                if (fldName.StartsWith("!"))
                    fldName = fldName.Substring(1);

                dtRet.Columns.Add(fldName, typeof(string));
                dtRet.Columns.Add("old_" + fldName, typeof(string));
            }

            try
            {
                int FunctionCode;

                // Each change found adds one row before the next is fetched, so the row order
                // follows the monitor's find order.
                bool ok = modifiationMonitor.FindFirst(out FunctionCode);
                while (ok)
                {
                    // The result holds names, new values and old values. The old values may be
                    // null, and the old_ columns then stay empty. A returned name without a
                    // matching column throws and ends the loop.
                    object[] cv = modifiationMonitor.ReadFieldListDiffValues(FieldListHandle, 2) as object[];
                    object[] fieldNames = (object[])cv[0];
                    object[] newValues = (object[])cv[1];
                    object[] oldValues = (object[])cv[2];

                    DataRow row = dtRet.NewRow();
                    dtRet.Rows.Add(row);
                    row["FunctionCode"] = FunctionCode;

                    for (int i = 0; i < fieldNames.Length; i++)
                    {
                        string fldName = fieldNames[i].ToString();
                        row[fldName] = newValues[i].ToString();

                        if (oldValues != null)
                        {
                            row["old_" + fldName] = oldValues[i].ToString();
                        }
                    }

                    int numRecordsWritten = 0;
                    // WriteAenderungsInfo is called for every processed change before FindNext
                    // moves on.
                    modifiationMonitor.WriteAenderungsInfo(out numRecordsWritten);
                    ok = modifiationMonitor.FindNext(1, out FunctionCode);
                }
            }
            catch (Exception ex)
            {
                Utility.LogError(ex, string.Format("Fehler in ModificationMonitorGet: {0}", info));
            }
            finally
            {
                modifiationMonitor.ReleaseFieldList(FieldListHandle);
                modifiationMonitor.FindClose();
            }

            return dtRet;
        }

        #endregion

        /// <summary>
        /// Event-Infos durchschicken
        /// </summary>
        /// <param name="ActionName"></param>
        /// <param name="Count"></param>
        /// <param name="MaxCount"></param>
        private bool SendProgressEvent(string ActionName, int Count, int MaxCount)
        {
            // Without subscribers this returns true, so the scan continues. Count is capped at
            // MaxCount, so 125 of 120 is reported as 120. Returns false when a handler set Cancel.
            if (ProgressEvent != null)
            {
                if (Count > MaxCount)
                {
                    Count = MaxCount;
                }
                ProgressEventArgs x = new ProgressEventArgs(ActionName, Count, MaxCount);
                ProgressEvent(this, x);
                if (x.Cancel)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
