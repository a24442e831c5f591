/*
 * Wraps a Trigger in views meant for a property editor. TriggerSettingsTime exposes the scheduling
 * settings, and each subclass adds one more group of fields. Every property reads from and writes
 * to the shared _trigger field, so an edit reaches the trigger at once and the views hold no
 * settings of their own. The DisplayName, Category and Description attributes give the labels,
 * groups and help text a PropertyGrid shows, and properties without a setter appear there as
 * read-only. Weekday setters call Trigger.SetWeekday rather than the DayXxx properties their
 * getters read.
 */
using BraroTro;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WorkflowData
{
    public class TriggerSettingsTime
    {
        #region Fields

        /// <summary>
        /// Internal so the subclasses below can reach it; each property of every view in this file
        /// reads and writes through it.
        /// </summary>
        internal Trigger _trigger;

        #endregion Fields

        #region Ctor

        /// <summary>
        /// Stores the trigger without a null check, so a null trigger only surfaces as a
        /// NullReferenceException on the first property read.
        /// </summary>
        public TriggerSettingsTime(Trigger trigger)
        {
            _trigger = trigger;
        }

        #endregion Ctor

        #region Eigenschaften

        /// <summary>
        /// Title and the other plain pass-through properties apply no validation; an empty or null
        /// title is handed to the trigger unchanged.
        /// </summary>
        [DisplayName("Bezeichnung"), Category("Allgemein")]
        public string Title
        {
            get => _trigger.Title;
            set
            {
                _trigger.Title = value;
            }
        }

        [DisplayName("Aktiv"), Category("Allgemein")]
        public bool Activ
        {
            get => _trigger.Active;
            set
            {
                _trigger.Active = value;
            }
        }

        /// <summary>
        /// Has no setter, so the grid lists it as read-only; the text shown is whatever ToString
        /// returns for the trigger's TriggerType value.
        /// </summary>
        [DisplayName("Trigger Typ"), Category("Allgemein")]
        public string TriggerType => _trigger.TriggerType.ToString();

        /// <summary>
        /// Passed through unchecked, so zero or a negative count reaches the trigger unchanged; how
        /// it is read depends on IntervalUnit below.
        /// </summary>
        [DisplayName("Interval"), Category("Ausführen")]
        public int Interval
        {
            get => _trigger.Interval;
            set
            {
                _trigger.Interval = value;
            }
        }

        [DisplayName("Interval Einheit"), Category("Ausführen")]
        public IntervalUnitEnum IntervalUnit
        {
            get => _trigger.IntervalUnit;
            set
            {
                _trigger.IntervalUnit = value;
            }
        }

        /// <summary>
        /// Times are kept as text and not parsed here, so any string, including an empty one, is
        /// written to the trigger exactly as typed.
        /// </summary>
        [DisplayName("Interval Zeit Beginn"), Category("Ausführen")]
        public string TimeStart
        {
            get => _trigger.TimeStart;
            set
            {
                _trigger.TimeStart = value;
            }
        }

        [DisplayName("Interval Zeit Beginn"), Category("Ausführen")]
        public string TimeEnd
        {
            get => _trigger.TimeEnd;
            set
            {
                _trigger.TimeEnd = value;
            }
        }

        /// <summary>
        /// Reads DayMon directly but writes through Trigger.SetWeekday with the key Mon. The other
        /// six days follow the same pattern with Tue to Sun, so these keys must match what
        /// SetWeekday accepts.
        /// </summary>
        [DisplayName("Montag"), Category("Ausführen")]
        public bool DayMon
        {
            get => _trigger.DayMon;
            set
            {
                _trigger.SetWeekday("Mon", value);
            }
        }

        [DisplayName("Dienstag"), Category("Ausführen")]
        public bool DayTue
        {
            get => _trigger.DayTue;
            set
            {
                _trigger.SetWeekday("Tue", value);
            }
        }

        [DisplayName("Mittwoch"), Category("Ausführen")]
        public bool DayWed
        {
            get => _trigger.DayWed;
            set
            {
                _trigger.SetWeekday("Wed", value);
            }
        }

        [DisplayName("Donnerstag"), Category("Ausführen")]
        public bool DayThu
        {
            get => _trigger.DayThu;
            set
            {
                _trigger.SetWeekday("Thu", value);
            }
        }

        [DisplayName("Freitag"), Category("Ausführen")]
        public bool DayFri
        {
            get => _trigger.DayFri;
            set
            {
                _trigger.SetWeekday("Fri", value);
            }
        }

        [DisplayName("Samstag"), Category("Ausführen")]
        public bool DaySat
        {
            get => _trigger.DaySat;
            set
            {
                _trigger.SetWeekday("Sat", value);
            }
        }

        [DisplayName("Sonntag"), Category("Ausführen")]
        public bool DaySun
        {
            get => _trigger.DaySun;
            set
            {
                _trigger.SetWeekday("Sun", value);
            }
        }

        /// <summary>
        /// Minutes, as the Description attribute states; there is no range check, so zero or
        /// negative values reach the trigger.
        /// </summary>
        [DisplayName("Trigger Timeout"), Category("Ausführen"), Description("Timeout in Minuten")]
        public int TimeoutMinutes
        {
            get => _trigger.TimeoutMinutes;
            set
            {
                _trigger.TimeoutMinutes = value;
            }
        }

        [DisplayName("Command Timeout"), Category("Ausführen"), Description("Timeout in Minuten")]
        public int TimeoutCommandMinuts
        {
            get => _trigger.TimeoutCommandMinuts;
            set
            {
                _trigger.TimeoutCommandMinuts = value;
            }
        }

        /// <summary>
        /// Both execution times can be edited here and are written straight to the trigger, with no
        /// check that NextExecution lies after LastExecution.
        /// </summary>
        [DisplayName("Letzte Ausführung"), Category("Ausführen")]
        public DateTime LastExecution
        {
            get => _trigger.LastExecution;
            set
            {
                _trigger.LastExecution = value;
            }
        }

        [DisplayName("Nächste Ausführung"), Category("Ausführen")]
        public DateTime NextExecution
        {
            get => _trigger.NextExecution;
            set
            {
                _trigger.NextExecution = value;
            }
        }

        [DisplayName("Weiterführen nach Unterbruch"), Category("Ausführen")
            , Description("Damit wird nach einem Fehler, Service Neustart oder manuellem Abbruch die Ausführung an der aktuellen Position weitergeführt. Achtung: nicht für jeden Filter geeignet!")]
        public bool ContinueAfterInterruption
        {
            get => _trigger.ContinueAfterInterruption;
            set
            {
                _trigger.ContinueAfterInterruption = value;
            }
        }

        #endregion Eigenschaften
    }

    /// <summary>
    /// Adds the Next Table group. Connection and the two filter bounds can be edited, while table,
    /// index and field have no setter and show as read-only.
    /// </summary>
    public class TriggerSettingsTable : TriggerSettingsTime
    {
        #region Ctor

        public TriggerSettingsTable(Trigger trigger) : base(trigger)
        {
        }

        #endregion Ctor

        #region Eigenschaften

        [DisplayName("Verbindung"), Category("Next Table")]
        public string Connection
        {
            get => _trigger.Connection;
            set
            {
                _trigger.Connection = value;
            }
        }
        [DisplayName("Filter Tabelle"), Category("Next Table")]
        public string TriggerElement => _trigger.TriggerElement;

        [DisplayName("Filter Index"), Category("Next Table")]
        public string FilterIndex => _trigger.FilterIndex;

        [DisplayName("Filter Feld"), Category("Next Table")]
        public string FilterField => _trigger.FilterField;

        /// <summary>
        /// The bounds are plain strings, and this view makes no comparison between minimum and
        /// maximum.
        /// </summary>
        [DisplayName("Filter Min. Value"), Category("Next Table")]
        public string FilterMinValue
        {
            get => _trigger.FilterMinValue;
            set
            {
                _trigger.FilterMinValue = value;
            }
        }

        [DisplayName("Filter Max. Value"), Category("Next Table")]
        public string FilterMaxValue
        {
            get => _trigger.FilterMaxValue;
            set
            {
                _trigger.FilterMaxValue = value;
            }
        }

        [DisplayName("eSynK Optimierung"), Category("Next Table")]
        public bool eSynKOptimization
        {
            get => _trigger.eSynKOptimization;
            set
            {
                _trigger.eSynKOptimization = value;
            }
        }

        #endregion Eigenschaften
    }

    /// <summary>
    /// Adds only Connection and the select command, in the Database group, to the shared scheduling
    /// properties.
    /// </summary>
    public class TriggerSettingsDatabase : TriggerSettingsTime
    {
        #region Ctor

        public TriggerSettingsDatabase(Trigger trigger) : base(trigger)
        {
        }

        #endregion Ctor

        #region Eigenschaften

        [DisplayName("Verbindung"), Category("Database")]
        public string Connection
        {
            get => _trigger.Connection;
            set
            {
                _trigger.Connection = value;
            }
        }

        /// <summary>
        /// A read-only view of the trigger's FilterMinValue. The select text therefore lives in the
        /// same Trigger field that TriggerSettingsTable edits as Filter Min. Value.
        /// </summary>
        [DisplayName("Select Befehl"), Category("Database")]
        public string SelectCommand => _trigger.FilterMinValue;

        #endregion Eigenschaften
    }

    /// <summary>
    /// Unlike TriggerSettingsTable, this view lets TriggerElement be edited, here labelled as
    /// directory or file; FileType stays read-only.
    /// </summary>
    public class TriggerSettingsFile : TriggerSettingsTime
    {
        #region Ctor

        public TriggerSettingsFile(Trigger trigger) : base(trigger)
        {
        }

        #endregion Ctor

        #region Eigenschaften

        [DisplayName("Verzeichnis/File"), Category("File")]
        public string TriggerElement
        {
            get => _trigger.TriggerElement;
            set
            {
                _trigger.TriggerElement = value;
            }
        }
        [DisplayName("File Typ"), Category("File")]
        public FileTypeEnum FileType => _trigger.FileType;

        /// <summary>
        /// FileDelete and FileMoveTo are stored independently, and this view does not couple the
        /// two flags.
        /// </summary>
        [DisplayName("File löschen"), Category("File")]
        public bool FileDelete
        {
            get => _trigger.FileDelete;
            set
            {
                _trigger.FileDelete = value;
            }
        }

        [DisplayName("File verschieben nach"), Category("File")]
        public string FileMoveTo
        {
            get => _trigger.FileMoveTo;
            set
            {
                _trigger.FileMoveTo = value;
            }
        }

        #endregion Eigenschaften
    }

    /// <summary>
    /// Repeats the File group of TriggerSettingsFile without TriggerElement. It adds the FTP group
    /// with server, remote file, credentials, download folder and transfer flags.
    /// </summary>
    public class TriggerSettingsFtp : TriggerSettingsTime
    {
        #region Ctor

        public TriggerSettingsFtp(Trigger trigger) : base(trigger)
        {
        }

        #endregion Ctor

        #region Eigenschaften

        [DisplayName("File Typ"), Category("File")]
        public FileTypeEnum FileType => _trigger.FileType;

        [DisplayName("File löschen"), Category("File")]
        public bool FileDelete
        {
            get => _trigger.FileDelete;
            set
            {
                _trigger.FileDelete = value;
            }
        }

        [DisplayName("File verschieben nach"), Category("File")]
        public string FileMoveTo
        {
            get => _trigger.FileMoveTo;
            set
            {
                _trigger.FileMoveTo = value;
            }
        }
        [DisplayName("Server"), Category("FTP")]
        public string FTPServer
        {
            get => _trigger.FTPServer;
            set
            {
                _trigger.FTPServer = value;
            }
        }

        [DisplayName("File"), Category("FTP")]
        public string FTPFile
        {
            get => _trigger.FTPFile;
            set
            {
                _trigger.FTPFile = value;
            }
        }

        [DisplayName("User"), Category("FTP")]
        public string FTPUser
        {
            get => _trigger.FTPUser;
            set
            {
                _trigger.FTPUser = value;
            }
        }

        /// <summary>
        /// The setter hands the trigger only the output of Utility.EasyEncrypt, and the getter
        /// returns the Utility.EasyDecrypt result. The grid therefore shows decoded text while
        /// Trigger.FTPPassword holds the encoded form.
        /// </summary>
        [DisplayName("Passwort"), Description("Passwort oder Key File für SFTP"), Category("FTP")]
        public string FTPPassword
        {
            get => Utility.EasyDecrypt(_trigger.FTPPassword);
            set
            {
                // sicherheitshalber überall Easy Encoden
                _trigger.FTPPassword = Utility.EasyEncrypt(value);
            }
        }

        [DisplayName("Download Verzeichnis"), Category("FTP")]
        public string FTPDownloadFolder
        {
            get => _trigger.FTPDownloadFolder;
            set
            {
                _trigger.FTPDownloadFolder = value;
            }
        }

        [DisplayName("Nach Download löschen"), Category("FTP")]
        public bool FTPDelete
        {
            get => _trigger.FTPDelete;
            set
            {
                _trigger.FTPDelete = value;
            }
        }

        /// <summary>
        /// Expression-bodied accessors with the same pass-through behaviour as the block-bodied
        /// properties above.
        /// </summary>
        [DisplayName("Passiv Mode"), Category("FTP")]
        public bool FtpUsePassive
        {
            get => _trigger.FtpUsePassive;
            set => _trigger.FtpUsePassive = value;
        }

        [DisplayName("Binär Mode"), Category("FTP")]
        public bool FtpUseBinary
        {
            get => _trigger.FtpUseBinary;
            set => _trigger.FtpUseBinary = value;
        }

        #endregion Eigenschaften
    }

    /// <summary>
    /// Reuses Trigger's FTP fields for a download. FTPServer is labelled Download URL, and every
    /// property sits in the FTP category.
    /// </summary>
    public class TriggerSettingsHttp : TriggerSettingsTime
    {
        #region Ctor

        public TriggerSettingsHttp(Trigger trigger) : base(trigger)
        {
        }

        #endregion Ctor

        #region Eigenschaften

        [DisplayName("Download Verzeichnis"), Category("FTP")]
        public string FTPDownloadFolder
        {
            get => _trigger.FTPDownloadFolder;
            set
            {
                _trigger.FTPDownloadFolder = value;
            }
        }


        [DisplayName("Download URL"), Category("FTP")]
        public string FTPServer
        {
            get => _trigger.FTPServer;
            set
            {
                _trigger.FTPServer = value;
            }
        }

        [DisplayName("User"), Category("FTP")]
        public string FTPUser
        {
            get => _trigger.FTPUser;
            set
            {
                _trigger.FTPUser = value;
            }
        }

        /// <summary>
        /// Unlike TriggerSettingsFtp, the password is read and written without EasyEncrypt or
        /// EasyDecrypt, so Trigger.FTPPassword receives exactly what is typed.
        /// </summary>
        [DisplayName("Passwort"), Category("FTP")]
        public string FTPPassword
        {
            get => _trigger.FTPPassword;
            set
            {
                _trigger.FTPPassword = value;
            }
        }

        #endregion Eigenschaften
    }
}
