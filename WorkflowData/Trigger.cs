using BraroTro;
using System;
using System.Drawing;
using System.Linq;
using System.Xml;

namespace WorkflowData
{
    public class Trigger : BaseData, IWorkflowElement
    {
        #region __________private vars

        private string _triggerElement;
        private DateTime _lastExecution;

        #endregion

        #region __________public props

        public bool Active { get; set; }

        public Guid IdTrigger { get; set; }

        public Guid IdInitialElement { get; set; }

        public Guid IdNextElement { get; set; }

        public Guid IdTerminationElement { get; set; }

        public Guid IdErrorElement { get; set; }

        public string Title { get; set; }

        public DataTypeEnum TriggerType { get; set; }

        public string Connection { get; set; }

        /// <summary>
        /// Anzuzeigender Triggertext
        /// gebildet aus Datenquelle : Dateiname oder DBConnection : Tabellenname
        /// </summary>
        public string TriggerElement
        {
            get
            {
                if (TriggerType == DataTypeEnum.Database)
                {
                    if (Connection != string.Empty || FilterMinValue != string.Empty)
                        _triggerElement = Connection + ":" + Utility.SqlGetTableName(FilterMinValue);
                }
                return _triggerElement;
            }
            set
            {
                _triggerElement = value;
            }
        }

        public string FilterIndex { get; set; }

        public string FilterField { get; set; }

        public string FilterMinValue { get; set; }

        public string FilterMaxValue { get; set; }

        /// <summary>
        /// Wenn true wird für Datenbank Join Strategie opt_delete verwendet.
        /// Löscht alle verarbeiteten Aufträge aus der Auftragstabelle vor der Ausführung workflow veröffentlicht ist.
        /// </summary>
        public bool eSynKOptimization { get; set; }

        public FileTypeEnum FileType { get; set; }

        public string CSVSeparator { get; set; }

        public string FileEncoding { get; set; }

        public int CodePage { get; set; }

        public string FileMoveTo { get; set; }

        public bool FileDelete { get; set; }

        /// <summary>
        /// Name des FTP Servers
        /// </summary>
        public string FTPServer { get; set; }

        /// <summary>
        /// Filter für Quelldateien
        /// </summary>
        public string FTPFile { get; set; }

        /// <summary>
        /// FTP Benutzername
        /// </summary>
        public string FTPUser { get; set; }

        /// <summary>
        /// FTP Passwort
        /// </summary>
        public string FTPPassword { get; set; }

        /// <summary>
        /// Zielordner für Downloads
        /// </summary>
        public string FTPDownloadFolder { get; set; }

        /// <summary>
        /// Quelldateien nach dem Download löschen
        /// </summary>
        public bool FTPDelete { get; set; }
        /// <summary>
        /// FTP-Passiver Modus
        /// </summary>
        public bool FtpUsePassive { get; set; }
        /// <summary>
        /// Übertragung im Binärmodus
        /// </summary>
        public bool FtpUseBinary { get; set; }


        /// <summary>
        /// Intervall, in dem der Workflow gestartet werden soll
        /// </summary>
        public int Interval { get; set; }

        /// <summary>
        /// Einheit des Intervals
        /// </summary>
        public IntervalUnitEnum IntervalUnit { get; set; }

        /// <summary>
        /// Wochentage und Uhrzeiten an denen der Workflow gestartet wird
        /// </summary>
        public string Weekdays { get; set; }

        /// <summary>
        /// Startzeit eines Tages
        /// </summary>
        public string TimeStart { get; set; }

        /// <summary>
        /// Endzeit eines Tages
        /// </summary>
        public string TimeEnd { get; set; }

        /// <summary>
        /// Nächster Ausführungszeitpunkt
        /// </summary>
        public DateTime NextExecution { get; set; }

        /// <summary>
        /// letzter Ausführungszeitpunkt
        /// </summary>
        public DateTime LastExecution
        {
            get { return _lastExecution; }
            set
            {
                if ((_lastExecution > DateTime.MinValue) && (value != _lastExecution))
                {
                    ActRecord = 0;
                }
                _lastExecution = value;
            }
        }

        /// <summary>
        /// Startzeit der letzten Ausführung
        /// </summary>
        public DateTime LastStartTime { get; set; }

        /// <summary>
        /// Info über den letzten Start
        /// Running
        /// Stopped
        /// Error:<Errortext>
        /// </summary>
        public string LastRunningInfo { get; set; }

        /// <summary>
        /// Anzahl Fehler
        /// </summary>
        public int FaultCount { get; set; }

        /// <summary>
        /// Timeout, bis der Workflow abgebrochen wird.
        /// Standart wird die Einstellung des Dienstes benutzt.
        /// </summary>
        public int TimeoutMinutes { get; set; }

        /// <summary>
        /// Timeout, bis der angestosseneWindows- oder Powershell-Befehl abgebrochen wird.
        /// </summary>
        public int TimeoutCommandMinuts { get; set; }

        /// <summary>
        /// Wartzeit, bis nach einem geringen Fehler wieder ausgeführt wird.
        /// Standart wird die Einstellung des Dienstes benutzt.
        /// </summary>
        public int SoftErrorDelay { get; set; }

        /// <summary>
        /// Wartzeit, bis nach einem schweren Fehler wieder ausgeführt wird.
        /// Standart wird die Einstellung des Dienstes benutzt.
        /// </summary>
        public int HardErrorDelay { get; set; }


        public string Remark { get; set; }

        /// <summary>
        /// Datei mit Protokoll
        /// </summary>
        public string LogFile { get; set; }

        /// <summary>
        /// Nach X Tagen gelesen Datensätze löschen.
        /// </summary>
        public int LogDeleteDays { get; set; }

        /// <summary>
        /// Protokoll durchführen
        /// </summary>
        public bool LogActiv { get; set; }

        /// <summary>
        /// Typ des Workflow-Elementes
        /// </summary>
        public WorkflowElementTypeEnum ElementType
        {
            get
            {
                return WorkflowElementTypeEnum.Trigger;
            }
        }

        /// <summary>
        /// Positon
        /// </summary>
        public Point Location { get; set; }

        /// <summary>
        /// Größe
        /// </summary>
        public Size Size { get; set; }

        public bool DayMon
        {
            get
            {
                return this.Weekdays.Contains("Mon");
            }
        }

        public bool DayTue
        {
            get
            {
                return this.Weekdays.Contains("Tue");
            }
        }

        public bool DayWed
        {
            get
            {
                return this.Weekdays.Contains("Wed");
            }
        }

        public bool DayThu
        {
            get
            {
                return this.Weekdays.Contains("Thu");
            }
        }

        public bool DayFri
        {
            get
            {
                return this.Weekdays.Contains("Fri");
            }
        }

        public bool DaySat
        {
            get
            {
                return this.Weekdays.Contains("Sat");
            }
        }

        public bool DaySun
        {
            get
            {
                return this.Weekdays.Contains("Sun");
            }
        }

        /// <summary>
        /// Datensatz-Zeiger für FileList;
        /// NextTable -> ActRecord = 0, ActRecord = 1
        /// HTTPRequest -> ActRecord = 0, ActRecord = 1
        /// DBLookUp-Connection -> ActRecord =0
        /// </summary>
        public int ActRecord { get; set; }

        public bool ContinueAfterInterruption { get; set; }

        #endregion

        #region __________public methods

        /// <summary>
        /// Konstruktor
        /// </summary>
        public Trigger()
        {
            //Defaultwerte
            Active = true;
            IdTrigger = Guid.NewGuid();
            IdNextElement = Guid.Empty;
            IdInitialElement = Guid.Empty;
            IdTerminationElement = Guid.Empty;
            IdErrorElement = Guid.Empty;
            Title = string.Empty;
            TriggerType = DataTypeEnum.NextTable;
            TriggerElement = string.Empty;
            FilterIndex = string.Empty;
            FilterField = string.Empty;
            FilterMinValue = string.Empty;
            FilterMaxValue = string.Empty;
            eSynKOptimization = false;
            this.Connection = string.Empty;
            this.FTPDelete = false;
            this.FTPDownloadFolder = string.Empty;
            this.FTPPassword = string.Empty;
            this.FTPServer = string.Empty;
            this.FTPFile = string.Empty;
            this.FTPUser = string.Empty;
            this.FtpUsePassive = true;
            this.FtpUseBinary = true;
            this.Interval = 1;
            this.IntervalUnit = IntervalUnitEnum.Hours;
            this.TimeStart = string.Empty;
            this.TimeEnd = string.Empty;
            this.NextExecution = DateTime.MinValue;
            this.LastExecution = DateTime.MinValue;
            this.LastRunningInfo = string.Empty;
            this.FaultCount = 0;
            this.TimeoutMinutes = 0;  //gibt an, dass keine eigene Einstellung gemacht wird und die Einstellungen des Dienstes verwendet werden
            this.TimeoutCommandMinuts = 30;
            this.Remark = string.Empty;
            this.Weekdays = "Mon,Tue,Wed,Thu,Fri,Sat,Sun";
            this.ActRecord = 0;
            this.ContinueAfterInterruption = false;
            this.FileType = FileTypeEnum.XML;
            this.CSVSeparator = ";";
            this.FileEncoding = "Default";
            this.CodePage = 0;
            this.FileDelete = false;
            this.FileMoveTo = string.Empty;
            this.LogFile = string.Empty;
            this.LogDeleteDays = 0;
            this.LogActiv = false;

            this.Location = new Point(0, 0);
            this.Size = new Size(100, 100);
        }

        /// <summary>
        /// Nächsten Zeitpunkt für Ausführung berechnen.
        /// Es wird geprüft, ob der Wochentag zulässig ist und ob die Startzeit der aktuelle Zeit liegt (innerhalb des Intervalls).
        /// </summary>
        /// <param name="LastStartTime">Ausführungszeitpunkt des zuletzt ausgeführten Workflow</param>
        public void CalcNextExecutionTime(DateTime LastStartTime)
        {
            NextExecution = CalcNextExecutionTimeIntern(LastStartTime, true);
        }

        /// <summary>
        /// Nächsten Zeitpunkt für Ausführung berechnen.
        /// Es wird geprüft, ob der Wochentag zulässig ist und ob die Startzeit der aktuelle Zeit liegt (innerhalb des Intervalls).
        /// </summary>
        /// <param name="LastStartTime">Ausführungszeitpunkt des zuletzt ausgeführten Workflow</param>
        /// <param name="AddInterval">Wenn true wird bei der Berechnung zum letzten Start das Intervall addiert</param>
        public void CalcNextExecutionTime(DateTime LastStartTime, bool AddInterval)
        {
            NextExecution = CalcNextExecutionTimeIntern(LastStartTime, AddInterval);
        }

        private DateTime CalcNextExecutionTimeIntern(DateTime CalcBaseTime, bool AddInterval)
        {
            DateTime nextTime = DateTime.Now;

            //Zeitfolgen für Zeitraum prüfen
            DateTime dateTimeStart = DateTime.Now.Date;
            DateTime dateTimeEnd = DateTime.Now.Date;
            dateTimeEnd = dateTimeEnd.AddHours(23);
            dateTimeEnd = dateTimeEnd.AddMinutes(59);
            dateTimeEnd = dateTimeEnd.AddSeconds(59);
            
            if (TimeStart != string.Empty)
                dateTimeStart = Convert.ToDateTime(TimeStart);
            if (TimeEnd != string.Empty)
                dateTimeEnd = Convert.ToDateTime(TimeEnd);

            if (AddInterval) //zum letzten Start Intervall addieren
            {
                switch (IntervalUnit)
                {
                    case IntervalUnitEnum.Seconds:
                        nextTime = CalcBaseTime.AddSeconds(Interval);
                        if (nextTime < DateTime.Now) //Wenn kein Intervall ist, dann später ausführen
                            nextTime = DateTime.Now.AddSeconds(Interval);
                        break;
                    case IntervalUnitEnum.Minutes:
                        nextTime = CalcBaseTime.AddMinutes(Interval);
                        if (nextTime < DateTime.Now) //Wenn kein Intervall ist, dann später ausführen
                            nextTime = DateTime.Now.AddMinutes(Interval);
                        break;
                    case IntervalUnitEnum.Hours:
                        nextTime = CalcBaseTime.AddHours(Interval);
                        if (nextTime < DateTime.Now) //Wenn kein Intervall ist, dann später ausführen
                            nextTime = DateTime.Now.AddHours(Interval);
                        break;
                    case IntervalUnitEnum.Days:
                        nextTime = CalcBaseTime.AddDays(Interval);

                        nextTime = nextTime.Date;
                        nextTime = nextTime.AddHours(dateTimeStart.Hour);
                        nextTime = nextTime.AddMinutes(dateTimeStart.Minute);
                        if (nextTime < DateTime.Now) //Wenn kein Intervall ist, dann später ausführen
                        {
                            nextTime = DateTime.Now.AddDays(Interval);

                            nextTime = nextTime.Date;
                            nextTime = nextTime.AddHours(dateTimeStart.Hour);
                            nextTime = nextTime.AddMinutes(dateTimeStart.Minute);
                        }
                        break;
                    default:
                        throw new Exception(string.Format("Unbekannte Einheit {0} in Methode CalcNextExecutionTimeIntern", IntervalUnit));
                }
            }
            else //für Tagesstart Uhrzeit übernehmen
            {
                
                //Wenn die Zeitspanne abgelaufen ist beginnen wir an diesem Tag (betrifft alle Berechnungen ab Minute)
                if (dateTimeStart < DateTime.Now)
                    nextTime = DateTime.Now;
                else
                    nextTime = dateTimeStart;
            }

            //Bei Minutenweiser Ausführung nur im Zeitraum starten
            if (IntervalUnit != IntervalUnitEnum.Days && TimeStart != string.Empty && TimeEnd != string.Empty)
            {
                //wenn Zeit z.B. 21:00-06:00 dann wird das Enddatum auf den nächsten Tag bzw. das Startdatum auf den Vortag gesetzt
                DateTime dayDate = nextTime.Date;
                dateTimeStart = dayDate.AddHours(dateTimeStart.Hour).AddMinutes(dateTimeStart.Minute);
                dateTimeEnd = dayDate.AddHours(dateTimeEnd.Hour).AddMinutes(dateTimeEnd.Minute);

                if (dateTimeStart > dateTimeEnd)
                {
                    if (nextTime <= dateTimeEnd)
                        dateTimeStart = dateTimeStart.AddDays(-1);
                    else
                        dateTimeEnd = dateTimeEnd.AddDays(1);
                }

                //wenn Zeit in Vergangenheit ist dann frühesten Startzeitpunkt berechnen
                if (nextTime < dateTimeStart)
                    nextTime = dateTimeStart;
                else if (nextTime > dateTimeEnd)
                {
                    nextTime = dateTimeStart.AddDays(1);
                }
            }
            
            if (DayMon || DayTue || DayWed || DayThu || DayFri || DaySat || DaySun)
            {
                //prüfen, ob der ermittelte Tag zulässig ist, wenn nicht, dann ersten zulässigen Tag finden
                bool dayOk = false;
                while (!dayOk)
                {
                    dayOk = CheckDay(nextTime);
                    if (!dayOk)
                    {
                        //Einen Tag hinzu und Uhrzeit auf Startzeit setzen
                        nextTime = nextTime.AddDays(1);

                        nextTime = nextTime.Date;
                        nextTime = nextTime.AddHours(dateTimeStart.Hour);
                        nextTime = nextTime.AddMinutes(dateTimeStart.Minute);
                    }
                }

            }

            return nextTime;
        }

        /// <summary>
        /// prüft, ob der Tag zulässig ist
        /// </summary>
        /// <param name="nextExecTime"></param>
        /// <returns></returns>
        public bool CheckDay(DateTime nextExecTime)
        {
            if (!DayMon && !DayTue && !DayWed && !DayThu && !DayFri && !DaySat && !DaySun)
                return true;
            
            switch (nextExecTime.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    return DayMon;
                case DayOfWeek.Tuesday:
                    return DayTue;
                case DayOfWeek.Wednesday:
                    return DayWed;
                case DayOfWeek.Thursday:
                    return DayThu;
                case DayOfWeek.Friday:
                    return DayFri;
                case DayOfWeek.Saturday:
                    return DaySat;
                case DayOfWeek.Sunday:
                    return DaySun;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Ausführungszeitpunkte in XML-Datei schreiben
        /// </summary>
        /// <param name="Filename"></param>
        public void WriteExecutionTimesOld(string Filename)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(Filename);

            XmlNodeList nodeList = xmlDoc.GetElementsByTagName("Triggers");
            if (nodeList.Count == 0)
                return;

            foreach (XmlNode xmlNode in nodeList[0].ChildNodes)
            {
                if (XmlConvert.ToGuid(xmlNode.SelectSingleNode("IdTrigger").InnerText) == IdTrigger)
                {
                    XmlNode selNode = xmlNode.SelectSingleNode("NextExecution");
                    DateTime writeDate = new DateTime(NextExecution.Year, NextExecution.Month, NextExecution.Day, NextExecution.Hour, NextExecution.Minute, NextExecution.Second);
                    selNode.InnerText = XmlConvert.ToString(writeDate, XmlDateTimeSerializationMode.Unspecified);

                    selNode = xmlNode.SelectSingleNode("LastExecution");
                    writeDate = new DateTime(LastExecution.Year, LastExecution.Month, LastExecution.Day, LastExecution.Hour, LastExecution.Minute, LastExecution.Second);
                    selNode.InnerText = XmlConvert.ToString(writeDate, XmlDateTimeSerializationMode.Unspecified);

                    selNode = xmlNode.SelectSingleNode("LastStartTime");
                    if (selNode == null)
                    {
                        selNode = xmlDoc.CreateNode(XmlNodeType.Element, "LastStartTime", String.Empty);
                        xmlNode.AppendChild(selNode);
                    }
                    writeDate = new DateTime(LastStartTime.Year, LastStartTime.Month, LastStartTime.Day, LastStartTime.Hour, LastStartTime.Minute, LastStartTime.Second);
                    selNode.InnerText = XmlConvert.ToString(writeDate, XmlDateTimeSerializationMode.Unspecified);

                    selNode = xmlNode.SelectSingleNode("LastRunningInfo");
                    if (selNode == null)
                    {
                        selNode = xmlDoc.CreateNode(XmlNodeType.Element, "LastRunningInfo", String.Empty);
                        xmlNode.AppendChild(selNode);
                    }
                    selNode.InnerText = LastRunningInfo;

                    selNode = xmlNode.SelectSingleNode("FaultCount");
                    if (selNode == null)
                    {
                        selNode = xmlDoc.CreateNode(XmlNodeType.Element, "FaultCount", String.Empty);
                        xmlNode.AppendChild(selNode);
                    }
                    selNode.InnerText = FaultCount.ToString();

                    xmlDoc.Save(Filename);
                }
            }
        }

        /// <summary>
        /// Ausführungszeitpunkte in XML-Datei schreiben
        /// </summary>
        /// <param name="Filename"></param>
        public void WriteExecutionTimes(string Filename)
        {
            Workflow wf = Workflow.LoadWorkflow(Filename);
            if (wf == null)
                return;

            Trigger srcTrigger = wf.Triggers.FirstOrDefault(x => x.IdTrigger == this.IdTrigger);
            if (srcTrigger == null)
                return;

            //Zu schreibende Werte
            DateTime writeDate = new DateTime(NextExecution.Year, NextExecution.Month, NextExecution.Day, NextExecution.Hour, NextExecution.Minute, NextExecution.Second);
            srcTrigger.NextExecution = writeDate;
            writeDate = new DateTime(LastExecution.Year, LastExecution.Month, LastExecution.Day, LastExecution.Hour, LastExecution.Minute, LastExecution.Second);
            srcTrigger.LastExecution = writeDate;
            writeDate = new DateTime(LastStartTime.Year, LastStartTime.Month, LastStartTime.Day, LastStartTime.Hour, LastStartTime.Minute, LastStartTime.Second);
            srcTrigger.LastStartTime = writeDate;
            srcTrigger.LastRunningInfo = LastRunningInfo;
            srcTrigger.FaultCount = FaultCount;
            if (!srcTrigger.ContinueAfterInterruption)
                ActRecord = 0;
            srcTrigger.ActRecord = ActRecord;

            wf.SaveWorkflow();
        }

        /// <summary>
        /// Wochentag aktivieren/deaktivieren
        /// </summary>
        /// <param name="day">Wochentag</param>
        /// <param name="active">aktivieren/deaktivieren</param>
        public void SetWeekday(string day, bool active)
        {
            bool[] days = new bool[7];
            days[0] = DayMon;
            days[1] = DayTue;
            days[2] = DayWed;
            days[3] = DayThu;
            days[4] = DayFri;
            days[5] = DaySat;
            days[6] = DaySun;
            switch (day)
            {
                case "Mon":
                    days[0] = active;
                    break;
                case "Tue":
                    days[1] = active;
                    break;
                case "Wed":
                    days[2] = active;
                    break;
                case "Thu":
                    days[3] = active;
                    break;
                case "Fri":
                    days[4] = active;
                    break;
                case "Sat":
                    days[5] = active;
                    break;
                case "Sun":
                    days[6] = active;
                    break;
            }

            string saveStr = string.Empty;
            for (int i = 0; i < 7; i++)
            {
                if (days[i])
                {
                    switch (i)
                    {
                        case 0:
                            saveStr += "Mon,";
                            break;
                        case 1:
                            saveStr += "Tue,";
                            break;
                        case 2:
                            saveStr += "Wed,";
                            break;
                        case 3:
                            saveStr += "Thu,";
                            break;
                        case 4:
                            saveStr += "Fri,";
                            break;
                        case 5:
                            saveStr += "Sat,";
                            break;
                        case 6:
                            saveStr += "Sun";
                            break;
                    }
                }
            }
            Weekdays = saveStr;
        }

        #endregion


    }
}
