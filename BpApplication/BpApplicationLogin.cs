using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using BpNT;
using WorkflowData;
using BraroTro;

namespace BpApplication
{
    public partial class BPApplication
    {
        /// <summary>
        /// Anmeldedaten (Firma, Benutzer, Passwort, Mandant) je Verbindung für die eigenen Instanzen von GetBpAppPrint
        /// </summary>
        private static Dictionary<string, string[]> _logins = new Dictionary<string, string[]>();

        /// <summary>
        /// Meldet sich bei Büro+ an und merkt sich die Instanz unter dem Verbindungsnamen.
        /// Wenn eine Verbindung existiert, wird diese nicht erneuert.
        /// </summary>
        public static void InitBpApp(string ConnectionName, string CompanyName, string UserName, string Password, string Mandant)
        {
            ConnectionName = ConnectionName.ToLower();

            using (var sem = new BpSemaphor(BpSemaphorType.Init))
            {
                if (_bpApps == null)
                    _bpApps = new Dictionary<string, BpAppKit>();
                if (_mandPath == null)
                    _mandPath = new Dictionary<string, string>();

                if (_bpApps.ContainsKey(ConnectionName))
                    return;

                var app = CreateBpApp(CompanyName, UserName, Password, Mandant, true);
                _bpApps.Add(ConnectionName, app);
                _mandPath[ConnectionName] = app.BpApp.MandPfad;
                _logins[ConnectionName] = new string[] { CompanyName, UserName, Password, Mandant };

                Utility.LogMessage(string.Format("Büro+ Verbindung '{0}' angemeldet: Firma {1}, Mandant {2}", ConnectionName, CompanyName, Mandant), Utility.LogTypeEnum.DebugLog, Utility.EventIdEnum.DebugInitialisation);
            }
        }

        /// <summary>
        /// Startet eine Büro+ Instanz und meldet sie mit Firma, Benutzer, Passwort und Mandant an.
        /// </summary>
        /// <param name="Notification">true: Meldefenster von Büro+ werden von BPApplication_OnMeldFenster beantwortet</param>
        private static BpAppKit CreateBpApp(string CompanyName, string UserName, string Password, string Mandant, bool Notification)
        {
            var proc1 = GetBpProcessIdList();
            var bpApp = new BpNT.Application();
            var app = new BpAppKit(bpApp, null, GetBpProcess(proc1));

            try
            {
                bpApp.Init(CompanyName, "", UserName, Password);
                bpApp.SelectMand(Mandant);
                bpApp.RequestRetryCount = Settings.RequestRetryCount;
                bpApp.RequestTimeOut = 2000;

                if (Notification)
                {
                    app.AutoNotification = (AutoNotifications)bpApp.GetSpecialObject(SpecialObjects.soEvents);
                    app.AutoNotification.OnMeldFenster += BPApplication_OnMeldFenster;
                }
            }
            catch (Exception)
            {
                CloseBpProcess(app, 3);
                throw;
            }

            return app;
        }

        /// <summary>
        /// Eigene Büro+ Instanz einer Verbindung (Druck, Import/Export, Funktionsaufruf, Buchungen).
        /// Sie wird nach Gebrauch mit CloseBpProcess beendet.
        /// </summary>
        /// <param name="Notification">true: Meldefenster von Büro+ werden von BPApplication_OnMeldFenster beantwortet</param>
        private static BpAppKit GetBpAppPrint(string ConnectionName, bool Notification)
        {
            if (ConnectionName == string.Empty)
                ConnectionName = _mainConnectionName;

            ConnectionName = ConnectionName.ToLower();

            InitBpApp(ConnectionName);

            if (!_logins.ContainsKey(ConnectionName))
            {
                throw new NoConnectionException(string.Format("Verbindung '{0}' nicht vorhanden", ConnectionName));
            }

            var login = _logins[ConnectionName];
            var app = CreateBpApp(login[0], login[1], login[2], login[3], Notification);

            try
            {
                CheckMandPathWithException(ConnectionName, app.BpApp.MandPfad, "GetBpAppPrint(..)");
            }
            catch (Exception)
            {
                CloseBpProcess(app, 3);
                throw;
            }

            return app;
        }

        /// <summary>
        /// Meldet die Büro+ Instanz ab, gibt ihre COM Objekte frei und beendet ihren Prozess.
        /// </summary>
        private static void CloseBpProcess(BpAppKit app, int ClosingTimeout)
        {
            if (app == null)
                return;

            try
            {
                if (app.AutoNotification != null)
                {
                    app.AutoNotification.OnMeldFenster -= BPApplication_OnMeldFenster;
                    CloseComObject(app.AutoNotification);
                    app.AutoNotification = null;
                }

                if (app.BpApp != null)
                {
                    app.BpApp.LogOff();
                    CloseComObject(app.BpApp);
                }
            }
            catch (Exception ex)
            {
                Utility.LogError(ex, "Fehler beim Abmelden von Büro+", Utility.EventIdEnum.ErrorRelease);
            }

            if (app.Process != null)
            {
                KillBpProcess(app.Process, ClosingTimeout, "CloseBpProcess");
            }
        }

        /// <summary>
        /// Gibt ein COM Objekt frei. Andere Objekte (der Büro+ Stellvertreter) brauchen das nicht.
        /// </summary>
        private static void ReleaseComObject(object cObject)
        {
            if (cObject != null && Marshal.IsComObject(cObject))
                Marshal.ReleaseComObject(cObject);
        }
    }
}
