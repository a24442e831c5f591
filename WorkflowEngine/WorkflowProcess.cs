/*
 * Loads a workflow definition from its file into a runtime object, decides which of its triggers
 * are due, and runs each due trigger's chain of worker scripts. A trigger runs over downloaded or
 * local files, over the records of a filtered table, over the rows of an SQL query, or once per
 * time tick. After each run the trigger's next execution time is rescheduled from its soft or hard
 * errors and written back to the file. ExecuteScript records the current worker, record, file and
 * data row in fields, which the script-machine event handlers, the error mail and the virtual
 * global variables then read. The script machine is created on the first script of a trigger run
 * and disposed in that run's finally block, but the global variables dictionary lives on until
 * Dispose. Another thread can poll IsExecutionTimeout or call CancelWorkflow while a trigger runs,
 * and the current trigger and its start time are guarded by a monitor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Authentication;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BpApplication;
using BraroTro;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using WorkflowData;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS
{
    /// <summary>
    /// Inherits Workflow and copies the Triggers, Workers and other fields of a freshly loaded
    /// Workflow into itself, so the members used below are the inherited ones filled in by the
    /// constructor or by ReloadWorkflow.
    /// </summary>
    public class WorkflowProcess : Workflow, IDisposable
    {
        /// <summary>
        /// Lock object for _actTrigger and _triggerStartTime. SetActTrigger and IsExecutionTimeout
        /// each wait at most two seconds for it and throw if it stays held.
        /// </summary>
        private object _actTriggerSemaphor;
        /// <summary>
        /// The trigger currently being executed, or null between runs. ExecuteTrigger sets it first
        /// and clears it in its finally block, and the table and database loops read its ActRecord.
        /// </summary>
        private Trigger _actTrigger;
        /// <summary>
        /// Set together with _actTrigger under the lock. It is the base for the trigger timeout and
        /// is stamped onto progress and message events.
        /// </summary>
        private DateTime _triggerStartTime;
        /// <summary>
        /// Created lazily by the first ExecuteScript of a trigger run, with this class's handlers
        /// attached. It is disposed again at the end of every ExecuteTrigger, so each trigger run
        /// starts with a new machine.
        /// </summary>
        private ScriptMachine _scriptMachine;
        /// <summary>
        /// Script-level global variables keyed by lower-cased name. Nothing in a trigger run clears
        /// them, so values set by one trigger or run are still visible in the next until Dispose.
        /// </summary>
        private Dictionary<string, Variable> _globalVariables;
        /// <summary>
        /// The most recent exception caught while running scripts or table records. The
        /// ExceptionType, ExceptionMessage and ExceptionScript virtual variables are computed from
        /// it.
        /// </summary>
        private Exception _lastException;
        /// <summary>
        /// Resolves placeholders in trigger settings such as paths, servers, credentials,
        /// connections and SQL text before they are used.
        /// </summary>
        private PlaceholderList _placeholders;
        /// <summary>
        /// Refreshed by every buffered message. IsExecutionTimeout measures the command timeout
        /// from this moment, so any message resets that clock.
        /// </summary>
        public DateTime DebugInfoLogTime { get; private set; }
        /// <summary>
        /// Created with a limit of 20 and cleared at the start of each ExecuteWorkflow, so it holds
        /// the latest messages of the current run only.
        /// </summary>
        public LimitedList<string> DebugInfoList { get; private set; }
        /// <summary>
        /// Joins the buffered lines with CRLF, and yields an empty string when the list is null.
        /// </summary>
        public string DebugInfoString
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                if (DebugInfoList != null)
                {
                    foreach (string msg in DebugInfoList)
                    {
                        sb.Append(msg);
                        sb.Append("\r\n");
                    }
                }
                return sb.ToString();
            }
        }


        // Events ------------------------------------------------------
        private enum ExceptionDetailEnum
        {
            /// <summary>
            /// Selects the exception type names along the inner-exception chain.
            /// </summary>
            Type,
            /// <summary>
            /// Selects the exception messages along the inner-exception chain.
            /// </summary>
            Message,
            /// <summary>
            /// Selects the worker title stored under the "Script" key of the outermost exception's
            /// Data.
            /// </summary>
            Script
        }


        /// <summary>
        /// Occurs when a message or debug information is sent.
        /// </summary>
        /// <seealso cref="ProgressEvent"/>
        public event MessageEventHandler DebugEvent;

        /// <summary>
        /// Occurs when the Worker description of the actual execution step is changed.
        /// </summary>
        /// <seealso cref="DebugEvent"/>
        public event ProgressEventHandler WorkerInfoEvent;


        /// <summary>
        /// Occurs when progress updates in script execution.
        /// </summary>
        /// <seealso cref="DebugEvent"/>
        /// <seealso cref="WorkerInfoEvent"/>
        public event ProgressEventHandler ProgressEvent;

        /// <summary>
        /// Occurs when a script has updated the plugin license.
        /// </summary>
        public event WorkflowEngine.LicenseKeyChangedEventHandler LicenseKeyChanged;




        // Properties
        //-------------------------------------------------------------
        private bool _executeTerminationScript;

        /// <summary>
        /// Starts two hours in the past, so the first line TriggerLog writes also triggers the
        /// hourly cleanup of old log files.
        /// </summary>
        private DateTime _logCheckTimestamp;
        /// <summary>
        /// Flag gesetzt, wenn Ausführung abgebrochen werden soll
        /// </summary>
        public bool Cancel { get; private set; }


        /// <summary>
        /// Time der letzten Modifikation der Datei auf dem Datenträger
        /// </summary>
        public DateTime FileDate { get; set; }


        /// <summary>
        /// Aktiv, wenn der Workflow aktuell im Ausführung ist.
        /// </summary>
        public bool IsRunning { get; set; }


        /// <summary>
        /// Die Zeit, die Ausführung beendet wird
        /// </summary>
        public DateTime? DateAbord { get; set; }


        /// <summary>
        /// Das Laden der Datei ist fehlgeschlagen
        /// </summary>
        public bool LoadFailed { get; private set; }


        /// <summary>
        /// Gesetzt, wenn gerade ein Visual-Basic-Skript ausgeführt wird 
        /// </summary>
        public bool IsScriptExecuting { get; set; }

        /// <summary>
        /// Flag das angibt, ob der Workflow seit dem Laden verändert wurde
        /// </summary>
        public bool FileHasChanges { get; set; }

        /// <summary>
        /// File ist nicht mehr vorhanden
        /// </summary>
        public bool FileIsDeleted { get; set; }


        // Constructor -------------------------------------------------
        public WorkflowProcess(string Filename)
        {
            // Each field is initialised before the file is loaded, so a failed load still leaves a
            // usable debug buffer and lock.
            DateTime dt = DateTime.Now;
            // Two hours back, which exceeds the one-hour threshold in TriggerLog.
            _logCheckTimestamp = dt.AddHours(-2);

            _actTrigger = null;
            // Created once per instance, and it must exist before any thread calls SetActTrigger
            // or IsExecutionTimeout.
            _actTriggerSemaphor = new object();

            // Initial capacity of 5 entries. The dictionary grows as scripts declare or set more
            // variables.
            _globalVariables = new Dictionary<string, Variable>(5);
            _lastException = null;

            DateAbord = null;
            DebugInfoLogTime = DateTime.Now;
            // The limit of 20 sets how many recent messages DebugInfoString and GetDebugInfo can
            // return.
            DebugInfoList = new LimitedList<string>(20);

            // On a failed load only LoadFailed is set and the constructor returns early, leaving
            // Triggers, Workers and _placeholders unassigned. Callers must check LoadFailed before
            // using the instance.
            Workflow wf = Workflow.LoadWorkflow(Filename);
            if (wf == null)
            {
                LoadFailed = true;
                return;
            }
            IdWorkflow = wf.IdWorkflow;
            Triggers = wf.Triggers;
            Workers = wf.Workers;
            Active = wf.Active;
            FileHasChanges = false;
            FileIsDeleted = false;
            // The file name is stored on the base class because later writes (WriteExecutionTimes,
            // WriteErrorInfo) and messages all use it.
            base.Filename = Filename;
            IsRunning = false;
            IsScriptExecuting = false;
            IsNew = false;
            // Remembers the file's write time as loaded, so it can later be compared with the file
            // on disk.
            FileDate = System.IO.File.GetLastWriteTime(Filename);
            // Placeholder values are loaded only when the "Placeholder" function is valid.
            // Otherwise an empty list is used.
            if (FunctionInfo.IsValidFunction("Placeholder"))
                _placeholders = PlaceholderList.Load();
            else
                _placeholders = new PlaceholderList();
        }


        /// <summary>
        /// Detaches the event handlers before disposing the script machine, so a late event cannot
        /// call back into this instance. The global variables are then dropped.
        /// </summary>
        public void Dispose()
        {
            if (_scriptMachine != null)
            {
                _scriptMachine.MessageEvent -= scriptMachine_MessageEvent;
                _scriptMachine.DebugEvent -= scriptMachine_DebugEvent;
                _scriptMachine.ProgressEventScript -= scriptMachine_ProgressEvent;
                _scriptMachine.GlobalVariableEvent -= scriptMachine_GlobalVariableEvent;
                _scriptMachine.Dispose();
                _scriptMachine = null;
            }
            if (_globalVariables != null)
            {
                _globalVariables.Clear();
                _globalVariables = null;
            }

        }



        /// <summary>
        /// Testet, ob Workflow gestartet werden muss.
        /// </summary>
        public bool IsTimeToExecute()
        {
            // True as soon as one trigger is active, already due and has a first worker. Neither
            // the workflow's Active flag nor the trigger's day and time window is checked here;
            // ExecuteWorkflow applies those.
            foreach (Trigger trg in Triggers)
            {
                if ((trg.Active == true) && (trg.NextExecution <= DateTime.Now) && (trg.IdNextElement != Guid.Empty))
                {
                    return true;
                }
            }
            return false;
        }



        /// <summary>
        /// Reloads the workflow file
        /// </summary>
        public void ReloadWorkflow()
        {
            // Reloads the definition into this instance. A failed load returns without changes, so
            // the previous triggers and workers stay in effect and LoadFailed is not touched.
            Workflow wf = Workflow.LoadWorkflow(Filename);

            if (wf == null)
                return;

            IdWorkflow = wf.IdWorkflow;
            Triggers = wf.Triggers;
            Workers = wf.Workers;
            Active = wf.Active;
            FileHasChanges = false;
            FileIsDeleted = false;
            // FileDate is updated to the reloaded file's time, and the change flags are reset
            // because memory now matches disk.
            FileDate = System.IO.File.GetLastWriteTime(Filename);
        }



        /// <summary>
        /// Führt den Workflow aus. Er wird geprüft und ggfs die Trigger ausgeführt.
        /// </summary>
        public void ExecuteWorkflow()
        {
            // Only this overload honours the workflow's Active flag. The overloads taking a bool
            // or a Trigger run regardless of it.
            if (Active == false) return;
            ExecuteWorkflow(false);
        }

        /// <summary>
        /// With IgnoreTime false, due triggers are first checked against their allowed days and
        /// time window and rescheduled when outside them. With IgnoreTime true, every active
        /// trigger that has a first worker and is due runs without those checks.
        /// </summary>
        public void ExecuteWorkflow(bool IgnoreTime)
        {
            // The buffer is cleared so GetDebugInfo afterwards shows only this run.
            DebugInfoList.Clear();
            AddDebugInfoBuffer(string.Format("ExecuteWorkflow: {0}", Filename));

            InitBpApplication();

            // Cancel is reset per run, so a cancel left over from an earlier run does not block
            // this one.
            this.Cancel = false;

            // Triggers run in order of their NextExecution. ToList takes a snapshot, so the
            // rescheduling done inside the loop does not change the iteration.
            foreach (Trigger trg in Triggers.OrderBy(x => x.NextExecution).ToList())
            {
                // Trigger deaktiviert?
                if ((trg.IdNextElement == Guid.Empty) || (trg.Active == false))
                    continue;

                // Triggerzeitpunkt bzw weiterer Trigger überschritten?
                if (trg.NextExecution <= DateTime.Now && !IgnoreTime)
                {
                    // When the due time falls on a day the trigger must not run, the next
                    // execution is recalculated from now and saved. If the new time lies in the
                    // future, the later checks in this loop skip the trigger.
                    if (!trg.CheckDay(trg.NextExecution))
                    {
                        trg.CalcNextExecutionTime(DateTime.Now, false);
                        trg.WriteExecutionTimes(Filename);
                        // Each write to the workflow file is followed by a refresh of FileDate, so
                        // FileDate matches the write just made.
                        FileDate = System.IO.File.GetLastWriteTime(Filename);
                        SendMessage(string.Format("Zeit ausserhalb Ausführungszeit. Nächste Ausführung: {0:G}", trg.NextExecution), -1, MessageTypeEnum.Info, Utility.EventIdEnum.Event0000Reserved10000);
                    }
                }

                // Workflow darf im definierten Zeitraum ausgeführt werden
                if (trg.NextExecution <= DateTime.Now)
                {
                    // When only a start time is set, the end time is copied from it.
                    if (trg.TimeStart != string.Empty && trg.TimeEnd == string.Empty) 
                        trg.TimeEnd = trg.TimeStart;
                    if (!IgnoreTime)
                    {
                        if ((trg.TimeStart != string.Empty) && (trg.TimeEnd != string.Empty))
                        {
                            // Convert.ToDateTime on a time-only string yields that time on today's
                            // date. When end is earlier than start, the window crosses midnight:
                            // start 22:00 and end 06:00 become 22:00 today to 06:00 tomorrow.
                            var start = Convert.ToDateTime(trg.TimeStart);
                            var end = Convert.ToDateTime(trg.TimeEnd);
                            if (end < start)
                                end = end.AddDays(1);
                            // Outside the window the trigger is rescheduled from now and saved,
                            // and it runs only if the recalculated time is still due.
                            if ((DateTime.Now < start) || (DateTime.Now > end))
                            {
                                trg.CalcNextExecutionTime(DateTime.Now, false);
                                trg.WriteExecutionTimes(Filename);
                                FileDate = System.IO.File.GetLastWriteTime(Filename);
                                SendMessage(string.Format("Zeit ausserhalb Ausführungszeit. Nächste Ausführung: {0:G}", trg.NextExecution), -1, MessageTypeEnum.Info, Utility.EventIdEnum.Event0000Reserved10000);
                            }
                        }
                    }
                }

                // Trigger starten
                if (trg.NextExecution <= DateTime.Now)
                    ExecuteTrigger(trg);
            }
        }


        /// <summary>
        /// Runs exactly the given trigger at once. Active flags, due time and time window are all
        /// ignored.
        /// </summary>
        public void ExecuteWorkflow(Trigger trigger)
        {
            DebugInfoList.Clear();
            AddDebugInfoBuffer(string.Format("ExecuteWorkflow: {0} / Trigger: {1}", Filename, trigger.Title));

            InitBpApplication();

            this.Cancel = false;

            // Trigger starten
            ExecuteTrigger(trigger);
        }


        /// <summary>
        /// Runs one trigger and then schedules it. The data phase depends on the trigger type; it
        /// is followed by the optional error script, rescheduling, the fault counter, the error
        /// mail, the termination script, and persisting of run times. Errors raised here land in
        /// the outer catch, which postpones the trigger. The finally block always clears the active
        /// trigger and disposes the script machine.
        /// </summary>
        private void ExecuteTrigger(Trigger trg)
        {
            try
            {
                // Must come first: it records the trigger and the start time read by
                // IsExecutionTimeout, progress events and the record loops.
                SetActTrigger(trg);
                // Zeros the error counters of every worker in the main chain and writes them to
                // the file, so the counts shown after the run belong to this run.
                ResetErrorInfo(trg);

                // Startzeit vormerken
                DateTime triggerRun = DateTime.Now;
                bool softError = false;
                bool hardError = false;
                // Stays true unless a soft or hard error occurs. Only then is LastExecution moved
                // forward at the end of the run.
                bool updateLastExecutionTime = true;
                int totalCount = 0;
                int updateCount = 0;
                string ErrorString = string.Empty;
                string CurrentStep = string.Empty;
                // ExecuteInitialScript is the only place that sets this flag. The termination
                // script therefore runs only if the data phase got as far as the initial script.
                _executeTerminationScript = false;
                switch (trg.TriggerType)
                {
                    case DataTypeEnum.NextTable:
                        // A false result means the run was cancelled, either by a debug handler or
                        // through the script machine. Setting Cancel makes the scheduling below
                        // retry in ten minutes.
                        if (!ExecuteTableTrigger(trg, out softError, out hardError, ref totalCount, ref updateCount, ref updateLastExecutionTime))
                            Cancel = true;
                        break;

                    case DataTypeEnum.Database:
                        if (!ExecuteDatabaseTrigger(trg, out softError, out hardError, ref totalCount, ref updateCount, ref updateLastExecutionTime))
                            Cancel = true;
                        break;

                    case DataTypeEnum.File:
                    case DataTypeEnum.FTP:
                    case DataTypeEnum.SFTP:
                    case DataTypeEnum.HTTP:
                        string CurrentFile = string.Empty;
                        string[] files;
                        files = null;
                        CurrentStep = string.Empty;

                        SendMessage(string.Format("Trigger gestartet '{0}'", trg.Title), -1, MessageTypeEnum.Info, Utility.EventIdEnum.Event0000Reserved10001);

                        // FTP?
                        if (trg.TriggerType == DataTypeEnum.FTP || trg.TriggerType == DataTypeEnum.SFTP)
                        {
                            // FTP and SFTP triggers both use this downloader. The protocol is
                            // chosen by whether the resolved server string starts with "sftp",
                            // ignoring case, and not by the trigger type.
                            WebDownload webDownload = new WebDownload("ftp");
                            string strFtpServer = _placeholders.GetPlaceholderValue(trg.FTPServer);
                            string strFtpDownloadFolder = _placeholders.GetPlaceholderValue(trg.FTPDownloadFolder);
                            string strFtpUser = _placeholders.GetPlaceholderValue(trg.FTPUser);
                            // The stored password is first passed through Utility.EasyDecrypt and
                            // then through placeholder resolution.
                            string strFtpPassword = _placeholders.GetPlaceholderValue(Utility.EasyDecrypt(trg.FTPPassword));
                            string strFtpFile = _placeholders.GetPlaceholderValue(trg.FTPFile);

                            bool success;
                            if (strFtpServer.StartsWithIgnoreCase("sftp"))
                                success = webDownload.SFtpGetFiles(strFtpServer, strFtpFile, strFtpUser, strFtpPassword, strFtpDownloadFolder, trg.FTPDelete, trg.FtpUsePassive, trg.FtpUseBinary);
                            else
                                success = webDownload.FtpGetFiles(strFtpServer, strFtpFile, strFtpUser, strFtpPassword, strFtpDownloadFolder, trg.FTPDelete, trg.FtpUsePassive, trg.FtpUseBinary);

                            // A failed download leaves the switch with both error flags false and
                            // without running the initial script. Scheduling then treats the run
                            // like one that found no data.
                            if (!success)
                            {
                                SendDebugInfo(string.Format("Fehler beim FTP Download: {0}", System.IO.Path.Combine(strFtpServer, strFtpFile)), -1);
                                break;
                            }

                            // After downloading, the local folder is searched with the same file
                            // pattern that was used on the server.
                            files = System.IO.Directory.GetFiles(strFtpDownloadFolder, strFtpFile);
                            if (files.Count() == 0)
                            {
                                SendDebugInfo(string.Format("Keine Files auf FTP-Server vorhanden - {0}", strFtpServer + strFtpFile), -1);
                                break;
                            }
                        }
                        else if (trg.TriggerType == DataTypeEnum.HTTP)
                        {
                            // HTTP download Process
                            WebDownload webDownload = new WebDownload("http");
                            // For HTTP the FTPServer setting holds the URL, and the local file
                            // name is its last path segment. For example, a URL ending in
                            // /data.csv is stored as data.csv in the download folder.
                            string strFtpServer = _placeholders.GetPlaceholderValue(trg.FTPServer);
                            string fileName = System.IO.Path.GetFileName(strFtpServer);
                            string localFile = System.IO.Path.Combine(_placeholders.GetPlaceholderValue(trg.FTPDownloadFolder), fileName);

                            string strFtpUser = _placeholders.GetPlaceholderValue(trg.FTPUser);
                            string strFtpPassword = _placeholders.GetPlaceholderValue(Utility.EasyDecrypt(trg.FTPPassword));

                            // Download exceptions are swallowed. Success is judged only by whether
                            // the local file exists afterwards, so a file left over from an
                            // earlier download would also count.
                            try
                            {
                                webDownload.DownloadFile(strFtpServer, localFile, strFtpUser, strFtpPassword, SecurityProtocolTypeX.None);
                            }
                            catch
                            {
                            }


                            if (System.IO.File.Exists(localFile))
                                files = new string[] { localFile };
                        }
                        else
                        {
                            // Files suchen
                            string folder = System.IO.Path.GetDirectoryName(_placeholders.GetPlaceholderValue(trg.TriggerElement));
                            // TriggerElement holds a folder plus a file pattern. For
                            // "C:\in\*.csv", Directory.GetFiles searches C:\in for *.csv.
                            string fileName = System.IO.Path.GetFileName(_placeholders.GetPlaceholderValue(trg.TriggerElement));
                            files = System.IO.Directory.GetFiles(folder, fileName);
                        }

                        // Alle Dateien durchsuchen
                        if (files == null)
                            files = new string[0];
                        // totalCount is the number of files found, whether or not each one is
                        // later processed.
                        totalCount = files.Length;
                        CurrentStep = string.Empty;
                        // One try covers the whole file loop, so an exception on one file stops
                        // the remaining files and turns the run into a hard error.
                        try
                        {
                            // nur einmal pro Trggerausführung aufrufen
                            if (files.Length > 0)
                                ExecuteInitialScript(trg, ref softError);

                            // Alle Files durchgehen
                            foreach (string currentFile in files)
                            {
                                // softError is reset per file, so an error on one file does not
                                // stop the next file from being deleted or moved.
                                // updateLastExecutionTime, once false, stays false for the run.
                                softError = false;
                                // A listed file may have disappeared by the time it is processed;
                                // such files are skipped silently.
                                if (System.IO.File.Exists(currentFile))
                                {
                                    CurrentFile = currentFile;

                                    // File öffnen
                                    IDataFile datafile;

                                    SendMessage(string.Format("File öffnen: '{0}'", currentFile), -1, MessageTypeEnum.Info, Utility.EventIdEnum.Event0000Reserved10016);
                                    CurrentStep = string.Empty;
                                    // XML files are read as an XMLFile. Every other file type is
                                    // read as a FlatFile with the trigger's separator and
                                    // encoding.
                                    if (trg.FileType == FileTypeEnum.XML)
                                    {
                                        datafile = new XMLFile(currentFile, "InputFile");
                                    }
                                    else
                                    {
                                        // The encoding name passed on is "Default" unless
                                        // FileEncoding is "CodePage" with a positive CodePage,
                                        // which is then passed as a number string. Any other
                                        // FileEncoding value is passed unchanged.
                                        string enc = "Default";
                                        if (trg.FileEncoding == "CodePage")
                                        {
                                            if (trg.CodePage > 0)
                                                enc = trg.CodePage.ToString();
                                        }
                                        else
                                            enc = trg.FileEncoding;
                                        datafile = new FlatFile(currentFile, trg.FileType, "InputFile", trg.CSVSeparator, enc);
                                    }

                                    // The trigger's first worker. ExecuteScript then walks the
                                    // rest of the chain itself.
                                    Worker wkrA = GetWorker(trg.IdNextElement);
                                    CurrentStep = wkrA.Title;
                                    if (wkrA != null)
                                    {
                                        // A false result means a debug handler cancelled. The
                                        // return skips scheduling and persisting for this trigger,
                                        // though the finally block still runs.
                                        if (SendDebugInfo(string.Format("File: {0} -------------------------------------------", currentFile), -1) == false)
                                            return;

                                        // Skript ausführen
                                        if (ExecuteScript(wkrA, null, datafile, null, trg.LastExecution, out softError, true, trg) == true)
                                            updateCount++;
                                        // After a cancel the loop stops and the current file is
                                        // neither deleted nor moved.
                                        if (Cancel)
                                            break;

                                        if (softError)
                                            updateLastExecutionTime = false;
                                    }

                                    // Soll die Datei gelöscht bzw. verschoben werden?
                                    if ((!Cancel) && (!softError))
                                    {
                                        // Files are deleted or moved only after a run with no
                                        // cancel and no soft error, so a failed file stays in
                                        // place and is picked up again next time. Deleting takes
                                        // precedence over moving.
                                        if (trg.FileDelete == true)
                                        {
                                            // Existence is checked after deleting so the message
                                            // can report whether the file is really gone.
                                            System.IO.File.Delete(currentFile);
                                            if (System.IO.File.Exists(currentFile) == false)
                                                SendMessage(string.Format("File wurde gelöscht: {0}", currentFile), -1, MessageTypeEnum.Info, Utility.EventIdEnum.Event0000Reserved10000);
                                            else
                                                SendMessage(string.Format("Achtung! File wurde nicht gelöscht: {0}", currentFile), -1, MessageTypeEnum.Important, Utility.EventIdEnum.Event20000Reserved20000);
                                        }
                                        else if (trg.FileMoveTo != string.Empty)
                                        {
                                            // The destination folder is resolved through
                                            // placeholders. An empty result skips the move
                                            // silently.
                                            string destinationPath = _placeholders.GetPlaceholderValue(trg.FileMoveTo);
                                            if (destinationPath != string.Empty)
                                            {
                                                string destinationFile = System.IO.Path.Combine(destinationPath, System.IO.Path.GetFileName(currentFile));
                                                // A file already at the destination is deleted
                                                // first, because File.Move throws when the
                                                // destination exists. The full-path comparison,
                                                // ignoring case, stops this from deleting the source
                                                // itself when both paths name the same file.
                                                if (System.IO.File.Exists(destinationFile) && !string.Equals(System.IO.Path.GetFullPath(destinationFile), System.IO.Path.GetFullPath(currentFile), StringComparison.OrdinalIgnoreCase))
                                                    System.IO.File.Delete(destinationFile);
                                                // If the move throws, the outer catch of this case
                                                // marks a hard error and stops processing the
                                                // remaining files.
                                                System.IO.File.Move(currentFile, destinationFile);
                                                if (System.IO.File.Exists(destinationFile))
                                                    SendMessage(string.Format("File verschoben nach: {0}", destinationFile), -1, MessageTypeEnum.Info, Utility.EventIdEnum.Event0000Reserved10000);
                                                else
                                                    SendMessage(string.Format("Achtung: File wurde nicht verschoben: {0}", currentFile), -1, MessageTypeEnum.Important, Utility.EventIdEnum.Event20000Reserved20000);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception errA)
                        {
                            // Any exception in the file loop is a hard error and keeps
                            // LastExecution where it was.
                            hardError = true;
                            updateLastExecutionTime = false;
                            // The message names the trigger, the worker title last reached, and
                            // the file being processed.
                            ErrorString = string.Format("Fehler beim Ausführen von '{0}' / Schritt: {1} / File: {2}", trg.Title, CurrentStep, CurrentFile);
                            Utility.LogError(errA, ErrorString, Utility.EventIdEnum.Event30001EngineError);
                            SendError(ErrorString, -1, errA, Utility.EventIdEnum.Event30001EngineError);
                        }
                        break;
                    // A time trigger has no data. The initial script runs, then the main chain
                    // runs once with no record, file or row.
                    case DataTypeEnum.Time:
                        ExecuteInitialScript(trg, ref softError);

                        Worker wkr = GetWorker(trg.IdNextElement);
                        CurrentStep = wkr.Title;
                        SendMessage(string.Format("Trigger gestartet '{0}'", trg.Title), -1, MessageTypeEnum.Info, Utility.EventIdEnum.Event0000Reserved10001);
                        // Progress is reported as 0 of 1 before the chain and 1 of 1 after it.
                        SendProgress(0, 1, wkr.Title, trg.Title);
                        if (wkr != null)
                        {
                            // Cancelled through the debug handler: returns without rescheduling,
                            // as in the file case.
                            if (SendDebugInfo(string.Format("Time: {0} -------------------------------------------", DateTime.Now), -1) == false)
                                return;

                            try
                            {
                                // Scripting errors come back as a soft error. The catch below only
                                // sees exceptions rethrown by ExecuteScript, such as COM failures
                                // or lost connections, and marks them as hard errors.
                                if (ExecuteScript(wkr, null, null, null, trg.LastExecution, out softError, true, trg) == true)
                                    updateCount++;
                                if (Cancel)
                                    break;

                                if (softError)
                                    updateLastExecutionTime = false;
                            }
                            catch (Exception errX)
                            {
                                hardError = true;
                                updateLastExecutionTime = false;
                                ErrorString = string.Format("Fehler beim Ausführen von '{0}' / Schritt: {1}", trg.Title, CurrentStep);
                                Utility.LogError(errX, ErrorString, Utility.EventIdEnum.Event30001EngineError);
                                SendError(ErrorString, -1, errX, Utility.EventIdEnum.Event30001EngineError);
                            }
                        }
                        // Also reached after a soft error or a caught exception. Only a cancel
                        // skips it, through the break above.
                        SendProgress(1, 1, wkr.Title, trg.Title);
                        break;
                }

                // ExceptionScript zurücksetzen
                if (FunctionInfo.IsValidFunction("ExceptionType"))
                {
                    // The error script runs here once per run, only when the "ExceptionType"
                    // function is valid. Table triggers are excluded because ExecuteTableTrigger
                    // already calls HandleErrorSkript for each failing record.
                    if ((softError | hardError) && (trg.TriggerType != DataTypeEnum.NextTable))
                    {
                        // Recorded as the step name in case the error handling itself throws.
                        CurrentStep = "HandleErrorSkript";
                        HandleErrorSkript(trg, ref softError, ref hardError, ref updateLastExecutionTime, null);
                    }
                }

                // Zeit für die weitere Ausführung updaten
                if (!Cancel && !hardError && updateLastExecutionTime)
                {
                    // The next time is calculated from the run's start, not its end, so a long run
                    // does not push the schedule back. LastExecution becomes that start and is
                    // handed to scripts and SQL as the last execution time next run.
                    trg.CalcNextExecutionTime(triggerRun);
                    trg.LastExecution = triggerRun;
                }
                else if (Cancel)
                    trg.NextExecution = DateTime.Now.AddMinutes(10);
                else
                {
                    // Reached after a hard error or when the last execution time must not advance,
                    // without a cancel. NextExecution is left alone here and is set by the error
                    // delays below.
                    string info = string.Format("Letzte Ausführungszeit wird nicht aktualisiert. Workflow: {3}, HardError = {0}, SoftError = {1} / Cancel = {2}", hardError, softError, Cancel, System.IO.Path.GetFileName(Filename));
                    SendMessage(info, -1, MessageTypeEnum.Important, Utility.EventIdEnum.Event20004BreakWithWarning);
                }

                // ActRecordnummer löschen
                if (!Cancel && !hardError)
                    trg.ActRecord = 0;

                // FaultCount hochzählen bei Fehler
                if (softError || hardError)
                    trg.FaultCount++;
                else
                    trg.FaultCount = 0;

                // Verzögerung nach einem Fehler festlegen
                if (trg.FaultCount > 6)
                    hardError = true;

                // FaultCount counts consecutive failed runs and is reset by a clean run. Once it
                // exceeds 6, even a soft error is handled as hard: the seventh failure in a row
                // gets the hard delay.
                if (hardError)
                {
                    // The delay is the trigger's own HardErrorDelay, else the global setting, else
                    // 60 minutes.
                    int delay = (trg.HardErrorDelay > 0) ? trg.HardErrorDelay : Settings.HardErrorDelay;
                    if (delay == 0)
                        delay = 60;

                    trg.NextExecution = DateTime.Now.AddMinutes(delay);
                    // Datenbankfehlermeldungen vermeiden
                    int Remainder;
                    // A mail is sent only when FaultCount is a multiple of 6, so with repeated
                    // hard errors it goes out on the 6th, 12th and 18th failure in a row, not on
                    // every run.
                    Math.DivRem(trg.FaultCount, 6, out Remainder);
                    if (Remainder == 0)
                        SendErrorMail(trg);
                }
                else if (softError)
                {
                    // The soft delay is the trigger's SoftErrorDelay, else the global setting,
                    // else 10 minutes.
                    int delay = (trg.SoftErrorDelay > 0) ? trg.SoftErrorDelay : Settings.SoftErrorDelay;
                    if (delay == 0)
                        delay = 10;

                    trg.NextExecution = DateTime.Now.AddMinutes(delay);
                }
                else if (_executeTerminationScript)
                {
                    // Abschlussskript ausführen
                    if (trg.IdTerminationElement != Guid.Empty)
                    {
                        // The termination script runs only after an error-free run that reached
                        // the initial script. Its own soft error is not considered, because
                        // scheduling is already done.
                        Worker skript = GetWorker(trg.IdTerminationElement);
                        CurrentStep = skript.Title;
                        SendMessage(string.Format("Abschluss Trigger '{0}'", trg.Title), -1, MessageTypeEnum.Info, Utility.EventIdEnum.Event0000Reserved10000);
                        ExecuteScript(skript, null, null, null, trg.LastExecution, out softError, true, trg);
                    }
                }

                // LastStartTime is recorded even for failed runs, unlike LastExecution.
                trg.LastStartTime = triggerRun;
                TimeSpan duration = DateTime.Now - triggerRun;
                if (!hardError)
                {
                    // The duration text is written only without a hard error, so after one
                    // LastRunningInfo keeps the error text set earlier. Table triggers add the
                    // record count, for example " / 42 Records".
                    trg.LastRunningInfo = duration.GetDurationString();
                    if (trg.TriggerType == DataTypeEnum.NextTable)
                    {
                        trg.LastRunningInfo += string.Format(" / {0} Records", totalCount);
                    }
                }
                // NextExecution, LastExecution and the related run data are persisted, and
                // FileDate is refreshed to match this write.
                trg.WriteExecutionTimes(Filename);
                FileDate = System.IO.File.GetLastWriteTime(Filename);

                // Nachricht ausgeben
                string dataLiteral = "Datensätze";
                // Chooses the singular or plural word for the message, for example "1 Datensatz"
                // or "3 Datensätze".
                if (updateCount == 1)
                    dataLiteral = "Datensatz";
                SendMessage(string.Format("Trigger beendet: '{0}': {1} {3} aktualisiert\r\n - {5}\r\n - Workflow: {4}\r\n - Nächste Ausführung: {2:G}", trg.Title, updateCount, trg.NextExecution, dataLiteral, base.Filename, trg.LastRunningInfo), -1, MessageTypeEnum.Info, Utility.EventIdEnum.Event0000Reserved10002);

                // Marker für Protokolldatei
                SendMessage("**************************************************************", -1, MessageTypeEnum.View, Utility.EventIdEnum.Event0000Reserved10002);
                // Writes each worker's error counters after the run without resetting them, so the
                // file holds the counts gathered during this run.
                WriteErrorInfo(trg, false);
            }
            catch (Exception ex)
            {
                // Catches everything that escapes the run, including exceptions rethrown by
                // ExecuteScript and the exception thrown for a missing SQL connection or query.
                trg.LastRunningInfo = "Fehler bei der Ausführung: " + ex.Message;
                string FunctionName = string.Format("Fehler beim Ausführen des Workflows {0} / Trigger: {1}", Filename.GetFilename(), trg.Title);
                Utility.LogError(ex, FunctionName, Utility.EventIdEnum.Event30002TriggerAborted);
                SendMessage(FunctionName, 0, MessageTypeEnum.Error, Utility.EventIdEnum.Event30002TriggerAborted);

                int delay;
                // A thread abort only gets the soft delay and no mail. The runtime re-raises
                // ThreadAbortException at the end of this catch, but the finally block below still
                // runs.
                if (ex.GetType() == typeof(ThreadAbortException))
                {
                    delay = (trg.SoftErrorDelay > 0) ? trg.SoftErrorDelay : Settings.SoftErrorDelay;
                    if (delay == 0)
                        delay = 10;
                }
                else
                {
                    // Fehler schreiben
                    SendErrorMail(trg);

                    delay = (trg.HardErrorDelay > 0) ? trg.HardErrorDelay : Settings.HardErrorDelay;
                    if (delay == 0)
                        delay = 60;
                }

                // Either way the trigger is postponed from now and the new time is written, so a
                // failing trigger is not retried at once.
                trg.NextExecution = DateTime.Now.AddMinutes(delay);
                trg.WriteExecutionTimes(Filename);
                FileDate = System.IO.File.GetLastWriteTime(Filename);
            }
            finally
            {
                // Always clears the active trigger and releases the script machine, even after a
                // cancel return. The global variables survive for the next run.
                SetActTrigger(null);

                if (_scriptMachine != null)
                {
                    _scriptMachine.MessageEvent -= scriptMachine_MessageEvent;
                    _scriptMachine.DebugEvent -= scriptMachine_DebugEvent;
                    _scriptMachine.ProgressEventScript -= scriptMachine_ProgressEvent;
                    _scriptMachine.GlobalVariableEvent -= scriptMachine_GlobalVariableEvent;
                    _scriptMachine.Dispose();
                    _scriptMachine = null;
                }
            }
        }


        /// <summary>
        /// The InitialScript will be executed only one time in one trigger process
        /// </summary>
        /// <param name="trg"></param>
        /// <param name="softError"></param>
        private void ExecuteInitialScript(Trigger trg, ref bool softError)
        {
            // The flag is set even without an initial script, because reaching this point is what
            // allows the termination script later.
            _executeTerminationScript = true;
            if (trg.IdInitialElement != Guid.Empty)
            {
                Worker initScript = GetWorker(trg.IdInitialElement);
                SendMessage(string.Format("Initialisierung Trigger '{0}'", trg.Title), -1, MessageTypeEnum.Info, Utility.EventIdEnum.Event0000Reserved10001);
                // The soft-error flag is overwritten with the initial script's result. The
                // caller's value from before is lost.
                ExecuteScript(initScript, null, null, null, trg.LastExecution, out softError, true, trg);
            }
        }

        /// <summary>
        /// Ausführung abbrechen
        /// </summary>
        public void CancelWorkflow()
        {
            // May be called from another thread. Cancel is set first, then the running script is
            // asked to stop. The file and record loops check Cancel between items.
            Cancel = true;
            if (_scriptMachine != null)
                _scriptMachine.CancelScript();
        }


        /// <summary>
        /// Shares the error state with a user error script through global variables:
        /// ExceptionRetryCount, ExceptionLevel "hard", "soft" or empty, ExceptionIgnore and
        /// ExceptionSetLastExecutionTime. After the script chain runs, reading back ExceptionIgnore
        /// can clear both error flags, and ExceptionSetLastExecutionTime can force the last
        /// execution time to advance. Nothing happens when the trigger has no error script.
        /// </summary>
        private void HandleErrorSkript(Trigger trg, ref bool softError, ref bool hardError, ref bool updateLastExecutionTime, BPDataClass currentRecord)
        {
            if (trg.IdErrorElement != Guid.Empty)
            {
                Worker errorScript = GetWorker(trg.IdErrorElement);
                SendMessage(string.Format("Fehler Skript für Trigger '{0}' gestartet", trg.Title), -1, MessageTypeEnum.Info, Utility.EventIdEnum.Event0000Reserved10000);
                bool childExecuted;

                // ExceptionRetryCounter, wenn nicht vorhanden
                GlobalVariableEventArgs e;
                // A CheckIfExists request writes a bool into Value. ExceptionRetryCount is set to
                // 0 only when missing, so a count set by the table loop is kept.
                e = new GlobalVariableEventArgs(new Variable("ExceptionRetryCount", 0), GlobalVariableEventArgs.VariableActionEnum.CheckIfExists);
                scriptMachine_GlobalVariableEvent(null, e);
                if (!(bool)e.Variable.Value)
                {
                    e.Variable.Value = 0;
                    e.Action = GlobalVariableEventArgs.VariableActionEnum.Set;
                    scriptMachine_GlobalVariableEvent(null, e);
                }

                // ExceptionLevel
                scriptMachine_GlobalVariableEvent(null, new GlobalVariableEventArgs(new Variable("ExceptionLevel", (hardError) ? "hard" : (softError) ? "soft" : string.Empty),
                                                                                    GlobalVariableEventArgs.VariableActionEnum.Set));

                // ExceptionIgnore is reset to false before each error script, so an ignore decided
                // for an earlier error is not reused.
                scriptMachine_GlobalVariableEvent(null, new GlobalVariableEventArgs(new Variable("ExceptionIgnore", false),
                                                                                    GlobalVariableEventArgs.VariableActionEnum.Set));

                // Pre-set with the caller's current flag, so a script that leaves it untouched
                // changes nothing.
                scriptMachine_GlobalVariableEvent(null, new GlobalVariableEventArgs(new Variable("ExceptionSetLastExecutionTime", updateLastExecutionTime),
                                                                                    GlobalVariableEventArgs.VariableActionEnum.Set));

                // Skript ausführen
                ExecuteScript(errorScript, currentRecord, null, null, trg.LastExecution, out childExecuted, true, trg);

                // Variables are stored under lower-cased keys. ExceptionIgnore, set by the script
                // to true, clears both the soft and the hard error.
                if ((bool)_globalVariables["exceptionignore"].Value)
                {
                    softError = false;
                    hardError = false;
                }

                // This can only turn the update on. With the caller's flag false and the script
                // setting true, the last execution time advances. A false value leaves the flag as
                // it was.
                if ((bool)_globalVariables["exceptionsetlastexecutiontime"].Value)
                    updateLastExecutionTime = true;

                string text = string.Format("Error Handling:\r\n - ExceptionIgnore = {0}\r\n - ExceptionSetLastExecutionTime = {1}",
                                            _globalVariables["exceptionignore"].Value,
                                            _globalVariables["exceptionsetlastexecutiontime"].Value);
                SendMessage(text, 0, MessageTypeEnum.Info, default(Utility.EventIdEnum));
            }
        }

        /// <summary>
        /// Verzögert Ausführungszeit im Fehlerfall um den Wert <c>HardErrorDelay</c>. Mindestens aber um 60 Minuten
        /// </summary>
        internal void DelayExecutionHardError()
        {
            // Postpones every active, due trigger by its hard error delay, or by the global one,
            // or by 60 minutes when both are zero, and writes the times to the file.
            foreach (Trigger trg in Triggers)
            {
                if ((trg.Active == true) && (trg.NextExecution <= DateTime.Now))
                {
                    int delay = (trg.HardErrorDelay > 0) ? trg.HardErrorDelay : ((Settings.HardErrorDelay > 0) ? Settings.HardErrorDelay : 60);
                    trg.NextExecution = DateTime.Now.AddMinutes(delay);
                    trg.WriteExecutionTimes(Filename);
                }
            }
        }

        /// <summary>
        /// Resets and saves the error info of the whole main worker chain; it is called at the
        /// start of each trigger run.
        /// </summary>
        private void ResetErrorInfo(Trigger MyTrigger)
        {
            WriteErrorInfo(MyTrigger, true);
        }

        /// <summary>
        /// Follows IdNextElement from the trigger's first worker to the end of the chain,
        /// optionally resetting each worker, and writes each one's error info. Initial, error and
        /// termination workers are not part of this chain.
        /// </summary>
        private void WriteErrorInfo(Trigger MyTrigger, bool ResetValues)
        {
            if (MyTrigger.IdNextElement != Guid.Empty)
            {
                Worker wkr = GetWorker(MyTrigger.IdNextElement);
                while (wkr != null)
                {
                    if (ResetValues)
                    {
                        wkr.ErrorCount = 0;
                        wkr.LastErrorMessage = string.Empty;
                        wkr.LastErrorTime = null;
                        wkr.UpdateCount = 0;
                    }
                    wkr.WriteErrorInfo(Filename);

                    if (wkr.IdNextElement != Guid.Empty)
                        wkr = GetWorker(wkr.IdNextElement);
                    else
                        wkr = null;
                }
            }
        }


        /// <summary>
        /// Sends a summary mail for a failed trigger, or returns silently when no SMTP server or
        /// recipient is configured. The data, worker and trigger described are those of the most
        /// recent ExecuteScript call, not necessarily the failing step.
        /// </summary>
        private void SendErrorMail(Trigger MyTrigger)
        {
            // Konfiguration Client Regsitry Vorhanden?
            if ((Settings.SmtpServer == string.Empty) || (Settings.MailAddress == string.Empty))
                return;

            // Datensatz beschreiben
            string Backup = string.Empty;
            if (_actRecord != null)
                Backup = _actRecord.GetInfoString();
            else if (_actDbData != null)
                Backup = _actDbData.GetRecordInfo();
            else if (_actFile != null)
                Backup = _actFile.Filename;

            string Subject = string.Format("Fehler in Workflow {0}", Filename);
            string Text = string.Format("Bei der Ausführung eines Workflows sind ein oder mehrere Fehler aufgetreten.\r\nWorkflow: {0}\r\nTrigger:  {1}\r\nSkript:   {2}\r\nDaten:    {3}\r\n\r\nUrsache:",
                                         Filename,
                                         ((MyTrigger != null) ? MyTrigger.Title : "-"),
                                         ((_actWorker != null) ? _actWorker.Title : "-"),
                                         Backup);

            // After more than five failures in a row, the text reports the failure count and the
            // time of the last successful run instead of the generic message.
            if (MyTrigger.FaultCount > 5)
            {
                Text += string.Format("Bei der Ausführung des Triggers ist {0} mal nacheinander ein Fehler aufgetreten, so dass dieser seit dem {1:g} nicht mehr komplett ausgeführt wurde.",
                                      MyTrigger.FaultCount, MyTrigger.LastExecution);
            }
            else
                Text += "Es ist ein schwerwiegender Fehler aufgetreten, so dass die Ausführung des Triggers abgebrochen wurde.";

            Text += "\r\n\r\nBitte untersuchen und beseitigen Sie die Fehlerursache.\r\n\r\nEreignisprotokoll:\r\n";

            // Nachricht im Ereignisprotokoll anhängen
            int cnt = 0;
            // At most seven entries returned by Utility.GetEventLogEntries are appended to the
            // mail body.
            foreach (BpInterfaceEventLog log in Utility.GetEventLogEntries(DateTime.Now, string.Empty, DateTime.Now.AddMinutes(-1)))
            {
                Text += string.Format("{0:G} / {1}\r\n{2}\r\n", log.TimeGenerated, log.EntryType, log.Message);
                Text += "----------------------------------------------------------------------------\r\n\r\n";
                cnt++;
                if (cnt >= 7)
                    break;
            }

            // Mail versenden
            try
            {
                // A mail failure is only logged, so it never affects the trigger's scheduling.
                BraroTro.Utility.SendMail(Settings.MailAddress, Subject, Text, Settings.MailSender, Settings.SmtpUserName, Settings.SmtpPassword, BraroTro.Extensions.GetInteger(Settings.SmtpPort), Settings.SmtpServer, Settings.SmtpSSL, string.Empty, string.Empty, string.Empty, string.Empty);
            }
            catch (Exception ex)
            {
                BraroTro.Utility.LogError(ex, "Fehler beim Senden der Fehlerbenachrichtigung", Utility.EventIdEnum.Event30013SendingMailFailed);
            }
        }

        /// <summary>
        /// TriggerProcess sets the filter and returns the record count. Each record's bookmark is
        /// captured, the filter is released, and each record is run through the main chain. Records
        /// that still fail after their error script are retried in further passes, up to ten in
        /// total. The method returns false only on cancel; errors come back through the out flags.
        /// </summary>
        private bool ExecuteTableTrigger(Trigger MyTrigger, out bool SoftError, out bool HardError, ref int TotalCount, ref int UpdateCount, ref bool UpdateLastExecutionTime)
        {
            UpdateCount = 0;
            UpdateLastExecutionTime = true;
            SoftError = false;
            HardError = false;

            string dataLiteral;
            // Trigger prüfen
            TriggerProcess TriggerProc = new TriggerProcess(MyTrigger);
            // TotalCount comes from the filter, so records that later cannot be fetched still
            // count here.
            TotalCount = TriggerProc.SetFilter();
            dataLiteral = "Datensätze";
            if (TotalCount == 1)
                dataLiteral = "Datensatz";
            SendMessage(string.Format("Trigger gestartet '{0}': {1} {2}", MyTrigger.Title, TotalCount, dataLiteral), -1, MessageTypeEnum.Info, Utility.EventIdEnum.Event0000Reserved10001);

            // Without matching records neither the initial script nor, later, the termination
            // script runs.
            if (TotalCount > 0)
            {
                // nur einmal pro Trggerausführung aufrufen
                ExecuteInitialScript(MyTrigger, ref SoftError);

                if (SendDebugInfo("Datensätze laden", -1) == false)
                    return false;

                // Worker holen
                Worker wkrA = GetWorker(MyTrigger.IdNextElement);

                // Both lists are sized for the full record count. The error list collects records
                // queued for another pass.
                List<BookmarkInfo> recBookmarks = new List<BookmarkInfo>(TotalCount);
                List<BookmarkInfo> recBookmarksError = new List<BookmarkInfo>(TotalCount);

                // All bookmarks are collected before any script runs, which lets the filter be
                // released before the records are processed.
                while (!TriggerProc.EOF)
                {
                    recBookmarks.Add(new BookmarkInfo(TriggerProc));
                    TriggerProc.FetchNext();
                }
                TriggerProc.ReleaseFilter(); // Erst nachdem die Bookmarks abgelegt wurden kann der Filter NACH url FillFieldNames des Bookmarks zurückgesetzt werden.

                // Optimierung für eSynk synchronisation
                if (TriggerProc.Trigger.eSynKOptimization && TriggerProc.Trigger.TriggerElement.ToLower() =="artikel")
                    ESynKOptimization(recBookmarks, TriggerProc);

                // True after a pass that left records worth retrying. It decides both whether
                // another pass runs and whether the final failure report is sent.
                bool exceptionRepeat = false;
                // The first pass always runs. Further passes need exceptionRepeat and a counter
                // below 10, so there are at most ten passes, numbered 0 to 9.
                for (int exceptionRetryCounter = 0; exceptionRetryCounter == 0 || (exceptionRepeat && exceptionRetryCounter < 10); exceptionRetryCounter++)
                {
                    // Reset per pass, so a pass that succeeds fully allows the last execution time
                    // to advance after earlier failures.
                    UpdateLastExecutionTime = true;
                    int cnt = 0;
                    foreach (BookmarkInfo recInfo in recBookmarks)
                    {
                        // Progress is reported before counting, so it shows how many records were
                        // already handled.
                        SendProgress(cnt, recBookmarks.Count, "Tabelle " + TriggerProc.Trigger.TriggerElement, TriggerProc.Trigger.Title);
                        cnt++;
                        // Resuming after an interruption applies only in the first pass. With a
                        // saved ActRecord of 5, records 1 to 4 are skipped and record 5 runs
                        // again. ExecuteTrigger resets ActRecord to 0 only after a run without
                        // cancel or hard error.
                        if (exceptionRetryCounter == 0 && _actTrigger.ContinueAfterInterruption && _actTrigger.ActRecord > cnt)
                            continue;
                        // The position is kept on the trigger so an interrupted run can resume
                        // from it.
                        _actTrigger.ActRecord = cnt;

                        BPDataClass actRecord = null;
                        string info = string.Empty;
                        try
                        {
                            // Datensatz holen und verarbeiten
                            if (recInfo.ID <= -1)
                                actRecord = TriggerProc.GetRecord(recInfo.Bookmark);
                            else
                                actRecord = TriggerProc.GetRecord(recInfo.ID);

                            // Kein Zugriff möglich
                            if (actRecord == null)
                                continue;

                            // Worker ausführen
                            actRecord.ConnectionName = _placeholders.GetPlaceholderValue(MyTrigger.Connection).ToLower();

                            // info is kept for the debug message and is refreshed per record.
                            info = string.Empty;
                            if (wkrA != null)
                            {
                                // Tells the scripts which pass this is: 0 first, 1 for the first
                                // retry, and so on.
                                scriptMachine_GlobalVariableEvent(null, new GlobalVariableEventArgs(new Variable("ExceptionRetryCount", exceptionRetryCounter),
                                                                                                    GlobalVariableEventArgs.VariableActionEnum.Set));
                                info = actRecord.GetInfoString();
                                // LogInfo
                                if (SendDebugInfo(string.Format("Datensatz: {0} -------------------------------------------", info), -1) == false)
                                    return false;

                                string errorMessage;
                                // On success the record is saved through SetEditedDateWithUpdate
                                // only if a script changed it. Otherwise, and on failure, its edit
                                // mode is cancelled.
                                if (ExecuteScript(wkrA, actRecord, null, null, MyTrigger.LastExecution, out SoftError, true, out errorMessage, MyTrigger) == true)
                                {
                                    if (actRecord.IsUpdated)
                                        actRecord.SetEditedDateWithUpdate();
                                    else
                                        actRecord.CancelEditMode();
                                    UpdateCount += 1;
                                }
                                else
                                    actRecord.CancelEditMode();

                                // A cancel stops all passes at once and leaves ActRecord at the
                                // current record for resuming.
                                if (Cancel)
                                {
                                    UpdateLastExecutionTime = false;
                                    return false;
                                }

                                // A scripting error runs the error script for this record. Only
                                // when the error survives it is the record queued for another
                                // pass, along with its error message.
                                if (SoftError)
                                {
                                    UpdateLastExecutionTime = false;
                                    HandleErrorSkript(MyTrigger, ref SoftError, ref HardError, ref UpdateLastExecutionTime, actRecord);
                                    if (SoftError)
                                    {
                                        recInfo.ErrorMessage = errorMessage;
                                        recBookmarksError.Add(recInfo);
                                    }
                                }
                            }

                        }
                        catch (ThreadAbortException)
                        {
                            // The record's edits are dropped and the run becomes a hard error. The
                            // runtime re-raises the abort after this block, so it ends in
                            // ExecuteTrigger's outer catch.
                            HardError = true;
                            if (actRecord != null)
                                actRecord.CancelEditMode();
                            string errmsg = "Thread wurde angehalten";
                            SendMessage(errmsg, -1, MessageTypeEnum.Error, Utility.EventIdEnum.Event30007ThreadAborted);
                            UpdateLastExecutionTime = false;
                        }
                        catch (COMException ex)
                        {
                            // COM failures are hard errors, but the error script can clear them
                            // through ExceptionIgnore. Only a record that is still a hard error is
                            // queued for another pass, and the pass then stops at the check below.
                            HardError = true;
                            string mess = string.Format("COMException auf Trigger: {0}\r\n - Datensatz: {1}\r\n - Fehlermeldung: {2}", TriggerProc.Trigger.Title, recInfo.Info, ex.Message);
                            SendError(mess, -1, ex, Utility.EventIdEnum.Event30004COMError);
                            UpdateLastExecutionTime = false;
                            _lastException = ex;
                            AddExceptionData(_lastException, wkrA.Title);

                            // Errorscript ausführen
                            HandleErrorSkript(MyTrigger, ref SoftError, ref HardError, ref UpdateLastExecutionTime, actRecord);

                            if (HardError)
                            {
                                recInfo.ErrorMessage = ex.Message;
                                recBookmarksError.Add(recInfo);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any other exception is logged, the record's edits are dropped, and
                            // the error script gets a chance to clear it. Unlike the COM case, the
                            // record is not queued for another pass.
                            HardError = true;
                            string errmsg = string.Format("Fehler auf Trigger {0}\r\n - Datensatz: {1}\r\n - Fehlermeldung: {2}", TriggerProc.Trigger.Title, recInfo.Info, ex.Message);
                            Utility.LogError(ex, errmsg, Utility.EventIdEnum.Event30001EngineError);

                            if (actRecord != null)
                                actRecord.CancelEditMode();

                            SendError(errmsg, -1, ex, Utility.EventIdEnum.Event30001EngineError);
                            UpdateLastExecutionTime = false;

                            // The innermost-but-one message is preferred for the trigger's status
                            // text when an inner exception exists.
                            if (ex.InnerException != null)
                                MyTrigger.LastRunningInfo = "Fehler: " + ex.InnerException.Message;
                            else
                                MyTrigger.LastRunningInfo = string.Format("Fehler: {0}", ex.Message);
                            _lastException = ex;
                            AddExceptionData(_lastException, wkrA.Title);

                            // Errorscript ausführen
                            HandleErrorSkript(MyTrigger, ref SoftError, ref HardError, ref UpdateLastExecutionTime, actRecord);
                        }

                        // A hard error that survives the error script stops the current pass at
                        // once.
                        if (HardError)
                            break;
                    }
                    SendProgress(cnt, recBookmarks.Count, "Tabelle " + TriggerProc.Trigger.TriggerElement, TriggerProc.Trigger.Title);

                    // Sollen im Exceptionfall alle fehlgeschlagenen Datensätze wiederholt werden?
                    exceptionRepeat = false;
                    // When a pass ends without a hard error, the records queued in it become the
                    // input of the next pass and a fresh error list is started. Another pass is
                    // allowed only when the first queued bookmark has an ID above -1, so it can be
                    // fetched by ID rather than through a bookmark of the released filter.
                    if ((!HardError) && (recBookmarksError.Count > 0))
                    {
                        recBookmarks = recBookmarksError;
                        recBookmarksError = new List<BookmarkInfo>();
                        if (recBookmarks[0].ID > -1)    // Der Filter konnte nicht zurückgesetzt werden => kein Repeat möglich
                            exceptionRepeat = true;
                    }

                    // A hard error also ends any further passes.
                    if (HardError)
                        break;
                }



                // ExceptionRepeat: Not successful records will be reported
                if (exceptionRepeat && recBookmarks.Count > 0)
                {
                    // Notify Error List
                    dataLiteral = recBookmarks.Count == 1 ? "Datensatz" : "Datensätze";
                    // Reached only when the last pass still queued records, and its count of 10
                    // ended the loop. The message lists up to ten records, then adds "...".
                    // Setting SoftError keeps the last execution time from advancing.
                    string error = string.Format("{0} {1} konnten nicht verarbeitet werden.", recBookmarks.Count, dataLiteral);
                    int counter = 0;
                    foreach (var e in recBookmarks)
                    {
                        error += "\r\n - " + e.Info;
                        counter++;
                        if (counter >= 10)
                        {
                            error += "\r\n - ...";
                            break;
                        }
                    }

                    SendMessage(error, -1, MessageTypeEnum.Important, Utility.EventIdEnum.Event30008DataProcessingError);
                    SoftError = true;

                    // Save records to file
                    WorkflowRecordInfoList recInfo = new WorkflowRecordInfoList(recBookmarks);
                    // The unresolved records are saved with the workflow file name and the trigger
                    // id.
                    recInfo.SaveToFile(Filename, MyTrigger.IdTrigger);
                }
            }
            // True even after errors; the out flags carry them to ExecuteTrigger.
            return true;
        }

        /// <summary>
        /// Stores the worker title under "Script", overwriting any earlier value.
        /// GetExceptionDetail reads it back for the ExceptionScript variable.
        /// </summary>
        private void AddExceptionData(Exception ex, string text)
        {
            if (ex.Data["Script"] == null)
                ex.Data.Add("Script", text);
            else
                ex.Data["Script"] = text;
        }


        /// <summary>
        /// For optimization for eSynk - place the article at the end of all variants
        /// </summary>
        /// <param name="bookmarks">List of bookmarks</param>
        private void ESynKOptimization(List<BookmarkInfo> bookmarks, TriggerProcess trgProc)
        {
            // Reorders the bookmarks so each main article follows its group. The list is first
            // sorted with BookmarkInfoSorterType.ArtNrArtNrMain, so records with the same
            // ArtNrMain sit together. Each time the ArtNrMain changes, the bookmark whose ArtNr
            // equals the previous group's ArtNrMain is moved in behind that group, or loaded
            // through a filter when missing. A dummy entry with an empty ArtNrMain is appended so
            // the last group is also closed, and it is removed at the end.
            SendDebugInfo("eSynK Optimierung", 0);

            // Sortierung NACH dem Ablage der BK's für die UpdateZeit
            bookmarks.Sort(new BookmarkInfoSorter(BookmarkInfoSorterType.ArtNrArtNrMain));

            // Add a Dummy at the end
            bookmarks.Add(new BookmarkInfo { ArtNr = string.Empty, ArtNrMain = string.Empty, Info = "Dummy" });

            // Empty means no open group. The first non-empty ArtNrMain seen opens one.
            string lastMainArticle = string.Empty;
            for (int i = 0; i < bookmarks.Count; i++)
            {
                BookmarkInfo _bookmark = bookmarks[i];
                string _articleMain = _bookmark.ArtNrMain ?? string.Empty;
                // Erste Sammelartikel suchen
                if (lastMainArticle == string.Empty)
                {
                    lastMainArticle = _articleMain;
                    continue;
                }

                // Der aktuelle gehört noch zum letztem Sammelartikel
                if (_articleMain == lastMainArticle)
                    continue;

                // Bis hier gehören alle Aritkel dem bis dato letztem Sammelartikel an => der Sammelartikel folgt
                if ((_articleMain != lastMainArticle) && (lastMainArticle != _bookmark.ArtNr))
                {
                    // Worked trace: [A (main ""), A1 (main A), A2 (main A), Dummy]. At the dummy
                    // the group A ends, A is found at index 0 and removed, i drops from 3 to 2,
                    // and A is reinserted at 2, giving [A1, A2, A, Dummy].
                    int pos = bookmarks.FindIndex(x => x.ArtNr == lastMainArticle);
                    if (pos >= 0)   // Sammelartikel ist im Bereich
                    {
                        BookmarkInfo bkInfo = bookmarks[pos];
                        bookmarks.Remove(bkInfo);
                        // Removing an entry before i shifts the current entry left, so i is
                        // decremented to keep inserting right before the current entry.
                        if (pos < i)
                            i--;
                        // After the insert, position i holds the main article and the current
                        // entry moves to i+1. The next iteration sees it again as the first of the
                        // new group.
                        bookmarks.Insert(i, bkInfo);
                    }
                    else
                    {
                        // SammelArtikel muss erst gesucht werden
                        if (trgProc.Dataset.SetFilter("Nr", "ArtNr", lastMainArticle, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty))
                        {
                            // The main article was not among the bookmarks. It is read through a
                            // filter on ArtNr and inserted behind its group, and i is advanced
                            // past the inserted entry.
                            BookmarkInfo bkInfo = new BookmarkInfo(trgProc);
                            bookmarks.Insert(i, bkInfo);
                            i++;
                        }
                        // The filter is released whether or not the main article was found.
                        trgProc.ReleaseFilter();
                    }
                    // The current entry's ArtNrMain opens the next group.
                    lastMainArticle = _articleMain;
                }
                else if (_bookmark.ArtNr == lastMainArticle)
                    lastMainArticle = string.Empty;
            }

            // Every insert happens at or before the dummy's index, so the dummy is still last and
            // is removed here.
            bookmarks.RemoveAt(bookmarks.Count - 1);
        }

        /// <summary>
        /// Writes one debug line per bookmark showing its ArtNr and ArtNrMain.
        /// </summary>
        private void ShowBookmarks(List<BookmarkInfo> bookmarks)
        {
            SendDebugInfo("Bookmarks", 0);
            foreach (BookmarkInfo item in bookmarks)
            {
                SendDebugInfo(string.Format("{0} - {1}", item.ArtNr, item.ArtNrMain), 0);
            }
        }

        /// <summary>
        /// Runs the trigger's SQL against its connection and passes each row to the main chain as
        /// DbData. Rows run in order, saved rows are written with Update, and soft errors only stop
        /// the last execution time from advancing. There is no error script per row and no retry
        /// pass.
        /// </summary>
        private bool ExecuteDatabaseTrigger(Trigger MyTrigger, out bool SoftError, out bool HardError, ref int TotalCount, ref int UpdateCount, ref bool UpdateLastExecutionTime)
        {
            UpdateCount = 0;
            UpdateLastExecutionTime = true;
            SoftError = false;
            HardError = false;
            string dataLiteral;
            // The connection string comes from the trigger's Connection setting and the SQL from
            // FilterMinValue, both after placeholder resolution.
            string ConnectionString = _placeholders.GetPlaceholderValue(MyTrigger.Connection);
            string sql = _placeholders.GetPlaceholderValue(MyTrigger.FilterMinValue);

            // The SQL must contain "select" somewhere, ignoring case. Otherwise the exception ends
            // the run in ExecuteTrigger's outer catch with the hard delay and an error mail.
            if (ConnectionString == string.Empty || sql == string.Empty || !sql.ContainsIgnoreCase("select"))
                throw new Exception("Es wurde keine Verbindung oder keine SQL Abfrage angegeben");

            // Aktiven Datensatz aus DB holen
            OleDbDataClass ActRecords = new OleDbDataClass(Settings.GetConnection(ConnectionString), MyTrigger.TriggerElement);

            // LastExecutionDate parameter, wenn im sql statement angegeben
            if (sql.ContainsIgnoreCase(OleDbDataClass.LastExecutionDateParameter))
                ActRecords.SqlParameterAdd(OleDbDataClass.LastExecutionDateParameter, MyTrigger.LastExecution);

            ActRecords.LoadDataset(sql, 600);
            // The loaded row count is used for progress and the start message.
            TotalCount = ActRecords.Count;
            dataLiteral = "Datensätze";
            if (TotalCount == 1)
                dataLiteral = "Datensatz";
            SendMessage(string.Format("Trigger gestartet '{0}': {1} {2}", MyTrigger.Title, TotalCount, dataLiteral), -1, MessageTypeEnum.Info, Utility.EventIdEnum.Event0000Reserved10001);
            UpdateLastExecutionTime = true;
            int cnt = 0;
            while (!ActRecords.EOF)
            {
                // The initial script runs before the first row only, so an empty result set runs
                // neither the initial nor the termination script.
                if (cnt == 0)
                {
                    // nur einmal pro Trggerausführung aufrufen
                    ExecuteInitialScript(MyTrigger, ref SoftError);
                }

                SendProgress(cnt, TotalCount, "Tabelle " + MyTrigger.TriggerElement, MyTrigger.Title);
                cnt++;
                // Resuming skips rows up to the saved position. FetchNext must be called before
                // continue, or the cursor would stay on the same row forever.
                if (_actTrigger.ContinueAfterInterruption && _actTrigger.ActRecord > cnt)
                {
                    ActRecords.FetchNext();
                    continue;
                }
                _actTrigger.ActRecord = cnt;

                // Worker holen
                Worker wkrA = GetWorker(MyTrigger.IdNextElement);
                // When the trigger's first worker is missing, rows are only counted and skipped.
                if (wkrA != null)
                {
                    // LogInfo
                    string info = ActRecords.GetRecordInfo();
                    if (SendDebugInfo(string.Format("Datensatz: {0} -------------------------------------------", info), -1) == false)
                        return false;

                    // Worker ausführen
                    if (ExecuteScript(wkrA, null, null, ActRecords, MyTrigger.LastExecution, out SoftError, true, MyTrigger) == true)
                    {
                        // A row is written back only when the chain reported an update. Otherwise
                        // its pending edits are discarded.
                        ActRecords.Update();
                        UpdateCount += 1;
                    }
                    else
                        ActRecords.CancelEditMode();
                }
                // A soft error does not stop the loop, so later rows are still processed.
                if (SoftError) UpdateLastExecutionTime = false;
                ActRecords.FetchNext();
            }
            SendProgress(cnt, TotalCount, "Tabelle " + MyTrigger.TriggerElement, MyTrigger.Title);
            // Returns false only when a debug handler cancels; scripting cancels are seen through
            // Cancel.
            return true;
        }

        // API Functions -----------------------------------------------
        /// <summary>
        /// Initialisiert die Externen BP Schnittstellen
        /// </summary>
        public void InitBpApplication()
        {
            // Delegates to the static WorkflowEngine initialiser before each workflow run.
            WorkflowEngine.InitBpApplication();
        }

        /// <summary>
        /// Context of the latest ExecuteScript call. These fields are read by SendErrorMail,
        /// TriggerLog and the virtual global variables, and are not cleared after a run.
        /// </summary>
        private BPDataClass _actRecord;
        private IDataFile _actFile;
        private OleDbDataClass _actDbData;
        private Worker _actWorker;
        /// <summary>
        /// The trigger passed on to the script machine, and then down the worker chain so each
        /// following worker gets the same trigger.
        /// </summary>
        private Trigger _responsibleTrigger;

        /// <summary>
        /// Führt ein Worker-Script aus
        /// </summary>
        /// <param name="ActWorker">Der Worker, dessen Skript ausgeführt weden soll</param>
        /// <param name="CurrentRecord">Der Datensatz bei einer Datentabelle als Datenquelle, sonst null</param>
        /// <param name="File">Das File bei FileTrigger und AutoTrigger, sonst null</param>
        /// <param name="LastExecutionTime">die letzte Ausführungszeit des Workflows</param>
        /// <param name="SoftError">Gibt zurück, ob innerhalb der Skripting ein Fehler aufgetreten ist</param>
        /// <param name="ExecuteNextWorker">Wenn gesetzt wird, der nachfolgende Worker ebenfalls ausgeführt</param>
        /// <returns>true, wenn Datensatz bzw. File aktualisiert wurde</returns>
        public bool ExecuteScript(Worker ActWorker, BPDataClass CurrentRecord, IDataFile File, OleDbDataClass DbData, DateTime LastExecutionTime, out bool SoftError, bool ExecuteNextWorker, Trigger ResponsibleTrigger = null)
        {
            // Convenience overload that discards the error message text.
            string ErrorMessage;
            return ExecuteScript(ActWorker, CurrentRecord, File, DbData, LastExecutionTime, out SoftError, ExecuteNextWorker, out ErrorMessage, ResponsibleTrigger);
        }

        /// <summary>
        /// Führt ein Worker-Script aus
        /// </summary>
        /// <param name="ActWorker">Der Worker, dessen Skript ausgeführt weden soll</param>
        /// <param name="CurrentRecord">Der Datensatz bei einer Datentabelle als Datenquelle, sonst null</param>
        /// <param name="File">Das File bei FileTrigger und AutoTrigger, sonst null</param>
        /// <param name="LastExecutionTime">die letzte Ausführungszeit des Workflows</param>
        /// <param name="SoftError">Gibt zurück, ob innerhalb der Skripting ein Fehler aufgetreten ist</param>
        /// <param name="ExecuteNextWorker">Wenn gesetzt wird, der nachfolgende Worker ebenfalls ausgeführt</param>
        /// <param name="ErrorMessage">Gibt die Fehlermeldung zurück, die bei HardError hochgezählt wurde</param>
        /// <returns>true, wenn Datensatz bzw. File aktualisiert wurde</returns>
        public bool ExecuteScript(Worker ActWorker, BPDataClass CurrentRecord, IDataFile File, OleDbDataClass DbData, DateTime LastExecutionTime, out bool SoftError, bool ExecuteNextWorker, out string ErrorMessage, Trigger ResponsibleTrigger = null)
        {
            // The context is stored before anything else, so handlers raised while the script runs
            // report the current worker and data.
            _actWorker = ActWorker;
            _responsibleTrigger = ResponsibleTrigger;
            _actRecord = CurrentRecord;
            _actFile = File;
            _actDbData = DbData;

            // Akutellen Schritt verlegen
            if (_actTrigger != null)
                SendWorkerInfo(ActWorker.Title, _actTrigger.Title);
            else
                SendWorkerInfo(ActWorker.Title, string.Empty);

            // Both outputs start clean so a successful run reports no error.
            SoftError = false;
            ErrorMessage = string.Empty;
            // Describes the data for messages. A record is preferred, then a data row, then a
            // file, else "unbekannt".
            string dataInfo = "unbekannt";
            if (CurrentRecord != null)
                dataInfo = CurrentRecord.GetInfoString();
            else if (DbData != null)
                dataInfo = DbData.GetRecordInfo();
            else if (File != null)
            {
                // Moves the file to its first entry before describing it, so scripts always start
                // at the beginning of the file.
                File.FetchFirst();
                dataInfo = File.GetInfo("root");
            }

            // A cancelled debug message stops here, before the script and the rest of the chain.
            if (SendDebugInfo(string.Format("Skript: '{0}' / Daten: '{1}' *****", ActWorker.Title, dataInfo), -1) == false)
                return false;

            bool _updated = false;
            try
            {
                // The machine is created once per trigger run and reused by every worker in the
                // chain, so handlers are attached only once.
                if (_scriptMachine == null)
                {
                    _scriptMachine = new ScriptMachine();
                    _scriptMachine.MessageEvent += scriptMachine_MessageEvent;
                    _scriptMachine.DebugEvent += scriptMachine_DebugEvent;
                    _scriptMachine.ProgressEventScript += scriptMachine_ProgressEvent;
                    _scriptMachine.GlobalVariableEvent += scriptMachine_GlobalVariableEvent;
                }

                IsScriptExecuting = true;
                _updated = _scriptMachine.ExecuteScript(ActWorker.Script, CurrentRecord, File, DbData, LastExecutionTime, ActWorker, ResponsibleTrigger);
                IsScriptExecuting = false;

                // A cancel inside the script propagates to this object. The rest of the chain is
                // skipped and false is returned even if data was changed.
                if (_scriptMachine.Cancel)
                {
                    Cancel = true;
                    return false;
                }
                if (_updated == true)
                    SendMessage(string.Format("{1} > Aktualisierung in Schritt '{0}'", ActWorker.Title, dataInfo), -1, MessageTypeEnum.Info, Utility.EventIdEnum.Event0000Reserved10003);

                SendDebugInfo(string.Format("Skript abgeschlossen: '{0}' / Daten: '{1}' *****", ActWorker.Title, dataInfo), -1);

                // Wurde im Script eine neue Lizenz ermittelt, wird dies gemeldet
                if (_scriptMachine.PluginLicenseUpdated)
                {
                    // The license event is raised once, and the machine's flag is reset so the
                    // same update is not reported again.
                    if (LicenseKeyChanged != null)
                        LicenseKeyChanged(this, new EventArgs());
                    _scriptMachine.PluginLicenseUpdated = false;
                }
            }
            catch (COMException ex)
            {
                // COM failures are counted on the worker, saved and rethrown, so the caller treats
                // them as hard errors instead of soft ones.
                IsScriptExecuting = false;
                _lastException = ex;
                AddExceptionData(_lastException, ActWorker.Title);
                SendMessage(ex.Message, -1, MessageTypeEnum.Error, Utility.EventIdEnum.Event30004COMError);
                ActWorker.LastErrorTime = DateTime.Now;
                ActWorker.ErrorCount += 1;
                ActWorker.LastErrorMessage = ex.Message;
                ActWorker.WriteErrorInfo(Filename);
                throw;
            }
            catch (Exception ex)
            {
                IsScriptExecuting = false;
                _lastException = ex;
                AddExceptionData(_lastException, ActWorker.Title);
                // An exception wrapping a NoConnectionException is rethrown, so a lost connection
                // ends the trigger run instead of becoming a soft error.
                if ((ex.InnerException != null) && (ex.InnerException.GetType() == typeof(NoConnectionException)))
                    throw ex;

                // The message chain is joined twice. With outer "A" and inner "B", the error event
                // gets "A\r\nB", while the worker and the trigger status get "A.\r\nB".
                string exMsg = ex.Message;
                for (Exception exLevel = ex.InnerException; exLevel != null; exLevel = exLevel.InnerException)
                    exMsg = exMsg + "\r\n" + exLevel.Message;
                
                string info = string.Format("Fehler in Workflow: {0}\r\n - Trigger: {1}\r\n - Skript: {2}\r\n - Datensatz: {3}\r\nFehlermeldung: {4}", Filename, (_actTrigger != null) ? _actTrigger.Title : string.Empty,
                                            ActWorker.Title, dataInfo, exMsg);

                SendError(info, -1, ex, Utility.EventIdEnum.Event30001EngineError);

                // Other exceptions become a soft error. Whether the next worker still runs depends
                // on ContinueInCaseOfError.
                SoftError = true;
                exMsg = ex.Message;
                for (Exception exLevel = ex.InnerException; exLevel != null; exLevel = exLevel.InnerException)
                    exMsg = exMsg + ".\r\n" + exLevel.Message;
                ActWorker.LastErrorTime = DateTime.Now;
                ActWorker.ErrorCount += 1;
                ActWorker.LastErrorMessage = exMsg;
                ActWorker.WriteErrorInfo(Filename);

                _actTrigger.LastRunningInfo = exMsg;
                // The same text with its line breaks passed through RemoveCrLf with "|" is what
                // the table loop stores for records queued for retry.
                ErrorMessage = exMsg.RemoveCrLf("|");
            }

            // Nächster Worker
            if (ExecuteNextWorker && !Cancel && (!SoftError || ActWorker.ContinueInCaseOfError) && ActWorker.IdNextElement != Guid.Empty)
            {
                // The chain continues recursively after success, or after a soft error when the
                // worker allows it. The result is true if any worker in the rest of the chain
                // updated. SoftError then holds the result of the following worker's run.
                Worker nxtWorker = GetWorker(ActWorker.IdNextElement);
                string currErrorMessage = string.Empty;
                // A dangling link is only logged. The chain ends and this worker's own result is
                // returned.
                if (nxtWorker == null)
                {
                    Utility.LogMessage(string.Format("Das Element '{0}' verweist auf einen Worker, der nicht existiert!", ActWorker.Title), default(Utility.LogTypeEnum), Utility.EventIdEnum.Event30000DeveloperInfo);
                }
                else if (ExecuteScript(nxtWorker, CurrentRecord, File, DbData, LastExecutionTime, out SoftError, true, out currErrorMessage, _responsibleTrigger))
                {
                    _updated = true;
                }
                // The deepest non-empty error message in the chain is the one reported.
                if (currErrorMessage != string.Empty)
                    ErrorMessage = currErrorMessage;
                return _updated;
            }

            // Im SoftError-Fall wird CurrentNextElement nicht mehr ausgeführt.
            if (SoftError)
                SendMessage("Ausführung wegen Fehler abgebrochen", -1, MessageTypeEnum.Important, Utility.EventIdEnum.Event30001EngineError);

            // Reached when the chain ends here. A soft error at the end of the chain is announced
            // as an aborted run.
            return _updated;
        }

        /// <summary>
        /// Serves the script machine's and the error handler's variable requests. Names are
        /// lower-cased, so scripts address variables case-insensitively. Get computes the exception
        /// and "###" names on demand and sets Value to null for unknown names. Set stores the
        /// passed Variable instance, replacing any entry. CheckIfExists writes a bool into Value.
        /// Declare adds only when absent and keeps an existing value.
        /// </summary>
        private void scriptMachine_GlobalVariableEvent(object sender, GlobalVariableEventArgs e)
        {
            // Every branch below compares against this lower-cased key.
            string key = e.Variable.Name.ToLower();
            switch (e.Action)
            {
                case GlobalVariableEventArgs.VariableActionEnum.Get:
                    if (key == "exceptiontype")
                    {
                        e.Variable = new Variable("ExceptionType", GetExceptionDetail(_lastException, ExceptionDetailEnum.Type));
                    }
                    else if (key == "exceptionmessage")
                    {
                        e.Variable = new Variable("ExceptionMessage", GetExceptionDetail(_lastException, ExceptionDetailEnum.Message));
                    }
                    else if (key == "exceptionscript")
                    {
                        e.Variable = new Variable("ExceptionScript", GetExceptionDetail(_lastException, ExceptionDetailEnum.Script));
                    }
                    else if (key == "###triggername")
                    {
                        e.Variable = new Variable("##TriggerName", (_actTrigger != null) ? _actTrigger.Title : string.Empty);
                    }
                    else if (key == "###scriptname")
                    {
                        e.Variable = new Variable("##ScriptName", (_actWorker != null) ? _actWorker.Title : string.Empty);
                    }
                    else if (key == "###workflow")
                    {
                        e.Variable = new Variable("##Workflow", this.Filename);
                    }

                    else if (_globalVariables.ContainsKey(key))
                        e.Variable = _globalVariables[key];
                    else
                        e.Variable.Value = null;
                    break;

                case GlobalVariableEventArgs.VariableActionEnum.Set:
                    if (_globalVariables.ContainsKey(key))
                        _globalVariables[key] = e.Variable;
                    else
                        _globalVariables.Add(key, e.Variable);
                    break;

                case GlobalVariableEventArgs.VariableActionEnum.CheckIfExists:
                    // The computed names always report as existing, even when no exception has
                    // occurred yet.
                    if (key == "exceptiontype" || key == "exceptionmessage" || key == "exceptionscript")
                        e.Variable.Value = true;
                    else if (key == "###triggername" || key == "###scriptname" || key == "###workflow")
                        e.Variable.Value = true;
                    else
                        e.Variable.Value = _globalVariables.ContainsKey(key);
                    break;

                case GlobalVariableEventArgs.VariableActionEnum.Declare:
                    // Declaring a name that already exists leaves its current value untouched.
                    if (!_globalVariables.ContainsKey(key))
                        _globalVariables.Add(key, e.Variable);
                    break;
            }
        }

        /// <summary>
        /// Script debug lines go to the trigger log file and through SendDebugInfo. A false result
        /// there asks the script machine to cancel.
        /// </summary>
        private void scriptMachine_DebugEvent(object sender, MessageEventArgs e)
        {
            TriggerLog(_actTrigger, _actWorker, e.Message);
            e.Cancel = !SendDebugInfo(e.Message, e.LineNumber);
        }

        /// <summary>
        /// Script messages go to the trigger log file and on to DebugEvent with the script's line
        /// number, type and event id.
        /// </summary>
        private void scriptMachine_MessageEvent(object sender, MessageEventArgs e)
        {
            TriggerLog(_actTrigger, _actWorker, e.Message);
            SendMessage(e.Message, e.LineNumber, e.MessageType, e.EventId);
        }

        /// <summary>
        /// Appends a message to a daily log file derived from the trigger's LogFile setting: for
        /// C:\logs\run.txt the file is run_ plus the yyyyMMdd date plus .txt in C:\logs. The folder
        /// must already exist and is never created. All exceptions are swallowed, so logging can
        /// never break script execution.
        /// </summary>
        private void TriggerLog (Trigger trigger, Worker worker, string message)
        {
            try
            {
                if (trigger == null)
                    return;

                // Nothing is logged when the trigger is null, has no LogFile setting, or that
                // setting resolves to blank.
                if (!trigger.LogFile.HasText())
                    return;

                string file = _placeholders.GetPlaceholderValue(trigger.LogFile);
                if (file.Trim() == string.Empty)
                    return;

                if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(file)))
                    return;

                // File ermitteln
                string logName = Path.Combine(Path.GetDirectoryName(file), string.Format("{0}_{1:yyyyMMdd}{2}", Path.GetFileNameWithoutExtension(file), DateTime.Now, Path.GetExtension(file)));
                string logText = string.Format("{0:yyyy-MM-dd HH:mm:ss} > {1}/{2}: {3}\r\n", DateTime.Now, trigger.Title, worker.Title, message);
                System.IO.File.AppendAllText(logName, logText);

                // Alte Eintträge löschen
                if ((DateTime.Now - _logCheckTimestamp).TotalHours >= 1)
                {
                    // Old log files are removed at most once an hour, keeping LogDeleteDays days,
                    // or 3 by default. The days are converted to minutes for the call, so 3 days
                    // becomes 4320.
                    int cnt = (_actTrigger.LogDeleteDays > 0) ? _actTrigger.LogDeleteDays : 3;     // Default
                    Utility.DeleteOldFiles(Path.Combine(Path.GetDirectoryName(file), string.Format("{0}_*{1}", Path.GetFileNameWithoutExtension(file), Path.GetExtension(file))), cnt * 24 * 60);
                    _logCheckTimestamp = DateTime.Now;
                }
            }
            catch { }
        }
        /// <summary>
        /// Forwards script progress with the workflow file name, the trigger title and the
        /// trigger's start time.
        /// </summary>
        private void scriptMachine_ProgressEvent(object sender, ProgressEventArgs e)
        {
            if (ProgressEvent != null)
                ProgressEvent(sender, new ProgressEventArgs(e.Progress, e.MaxValue, e.Text, Path.GetFileName(Filename), _actTrigger.Title, _triggerStartTime));
        }

        // Private Functions -------------------------------------------
        /// <summary>
        /// Holt ein Exeptionflag aus dem InnerException Stack
        /// </summary>
        /// <param name="ex">Exception</param>
        /// <param name="ExceptionDetail">Details die ermittelt werden sollen</param>
        /// <returns></returns>
        private string GetExceptionDetail(Exception ex, ExceptionDetailEnum ExceptionDetail)
        {
            // Script returns only the outermost exception's "Script" data, or an empty string.
            // Type and Message walk the whole inner-exception chain and add one entry per level
            // with ";" as separator. A null exception yields an empty string.
            string result = string.Empty;
            if (ExceptionDetail == ExceptionDetailEnum.Script)
            {
                if (ex != null && ex.Data["Script"] != null)
                    result = ex.Data["Script"].ToString();

                return result;
            }

            while (ex != null)
            {
                result = result.Append((ExceptionDetail == ExceptionDetailEnum.Type) ? ex.GetType().Name : ex.Message, ";");
                ex = ex.InnerException;
            }

            return result;
        }

        private Worker GetWorker(Guid IdWorker)
        {
            // List.Find returns null when no worker has the id, and the callers check for that.
            return Workers.Find(x => x.IdWorker == IdWorker);
        }

        private void SendWorkerInfo(string WorkerName, string TriggerName)
        {
            // Worker changes are reported as a progress event with 0 of 0 and the worker title as
            // text.
            if (WorkerInfoEvent != null)
                WorkerInfoEvent(this, new ProgressEventArgs(0, 0, WorkerName, Path.GetFileName(Filename), TriggerName));
        }

        private void SendProgress(int Progress, int Max, string Text, string TriggerName)
        {
            // Progress events carry the workflow file name and the trigger's start time.
            if (ProgressEvent != null)
                ProgressEvent(this, new ProgressEventArgs(Progress, Max, Text, Path.GetFileName(Filename), TriggerName, _triggerStartTime));
        }

        private void SendMessage(string Message, int LineNumber, MessageTypeEnum MessageType, Utility.EventIdEnum EventId)
        {
            // Every message is also buffered, which refreshes DebugInfoLogTime and so resets the
            // command timeout in IsExecutionTimeout.
            AddDebugInfoBuffer(Message);
            if (DebugEvent != null)
                DebugEvent(this, new MessageEventArgs(Message, LineNumber, MessageType, EventId, Path.GetFileName(Filename), _triggerStartTime));
        }

        private void SendError(string Message, int LineNumber, Exception ex, Utility.EventIdEnum EventId)
        {
            // Error events pass the exception to the handlers and pass null instead of the trigger
            // start time.
            AddDebugInfoBuffer(Message);
            if (DebugEvent != null)
                DebugEvent(this, new MessageEventArgs(Message, LineNumber, MessageTypeEnum.Error, EventId, Path.GetFileName(Filename), null, ex));
        }

        /// <summary>
        /// Buffers the message and gives DebugEvent handlers a chance to cancel. It returns false
        /// once Cancel is set, whether by this handler or earlier by anything else. Without any
        /// handler it returns true even if Cancel is set.
        /// </summary>
        private bool SendDebugInfo(string Message, int LineNumber)
        {
            AddDebugInfoBuffer(Message);
            if (DebugEvent == null) return true;
            MessageEventArgs ea = new MessageEventArgs(Message, LineNumber, MessageTypeEnum.Debug, Utility.EventIdEnum.Event0000Reserved10000, Path.GetFileName(Filename), _triggerStartTime);
            DebugEvent(this, ea);
            if (ea.Cancel)
            {
                Cancel = true;
                SendMessage("Ausführung wird abgebrochen", LineNumber, MessageTypeEnum.Important, Utility.EventIdEnum.Event20000Reserved20000);
            }
            return (!Cancel);
        }

        /// <summary>
        /// Zeigt an, ob die Ausführungszeit überschritten ist.
        /// </summary>
        public bool IsExecutionTimeout(out string message)
        {
            // Param: object o, int millisecondsTimeout
            if (!Monitor.TryEnter(_actTriggerSemaphor, 2000))
                throw new Exception("IsExecutionTimeout: Zugriff blockiert.");

            // Reads the active trigger under the lock. The TryEnter above waits at most two
            // seconds and throws when the lock stays held.
            try
            {
                message = string.Empty;
                // Without an active trigger, or with both timeouts set to 0, there is never a
                // timeout.
                if ((_actTrigger == null) || ((_actTrigger.TimeoutMinutes == 0) && (_actTrigger.TimeoutCommandMinuts == 0)))
                    return false;

                // Vergangene Zeit ermitteln
                TimeSpan tsRunning = DateTime.Now - _triggerStartTime;

                // Gesamte Ausführungsdauer überprüfen
                if ((_actTrigger.TimeoutMinutes > 0) && (tsRunning.TotalMinutes > _actTrigger.TimeoutMinutes))
                {
                    // Trigger timeout: the time since SetActTrigger. With TimeoutMinutes 30 and
                    // 31.5 minutes elapsed the message reads "31.50 Min" and true is returned.
                    message = string.Format("Abbruch aufgrund Trigger Timeout ({0} Min): Trigger läuft seit {1:#0.00} Min.",
                                            _actTrigger.TimeoutMinutes, tsRunning.TotalMinutes);
                    return true;
                }

                // Überschreitung der maximalen Ausführungsdauer pro Skript
                tsRunning = DateTime.Now - DebugInfoLogTime;
                // Command timeout: the time since the last buffered message, not since the script
                // started. With TimeoutCommandMinuts 5 and the last message 6 minutes ago, true is
                // returned.
                if ((_actTrigger.TimeoutCommandMinuts > 0) && (tsRunning.TotalMinutes > _actTrigger.TimeoutCommandMinuts))
                {
                    message = string.Format("Abbruch aufgrund Command Timeout ({0} Min): Ausführung seit {1:#0.00} Min.",
                                            _actTrigger.TimeoutCommandMinuts, tsRunning.TotalMinutes);
                    return true;
                }

                return false;
            }
            catch (Exception)
            {
                // Rethrows unchanged; the finally block below releases the lock in every case.
                throw;
            }
            finally
            {
                // Released on every path so the other thread's TryEnter does not time out.
                Monitor.Exit(_actTriggerSemaphor);
            }
        }



        /// <summary>
        /// Setzt den aktuellen Trigger der Ausgeführt wird.
        /// </summary>
        private void SetActTrigger(Trigger trg)
        {
            // Param: object o, int millisecondsTimeout
            if (!Monitor.TryEnter(_actTriggerSemaphor, 2000))
                throw new Exception("SetActTrigger: Zugriff blockiert.");

            try
            {
                // Both values change under the lock so IsExecutionTimeout never pairs a trigger
                // with another run's start time. Clearing with null also resets the start time.
                _actTrigger = trg;
                _triggerStartTime = DateTime.Now;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                Monitor.Exit(_actTriggerSemaphor);
            }
        }


        /// <summary>
        /// Prefixes a day.month.year hour:minute:second timestamp, adds the line to the bounded
        /// buffer, and marks now as the latest activity.
        /// </summary>
        private void AddDebugInfoBuffer(string message)
        {
            message = string.Format("{0:dd.MM.yyyy HH:mm:ss} {1}", DateTime.Now, message);
            DebugInfoList.Add(message);
            DebugInfoLogTime = DateTime.Now;
        }

        /// <summary>
        /// Returns the time of the last activity as a header line, followed by the buffered lines,
        /// each ending with a newline.
        /// </summary>
        public string GetDebugInfo()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Format("Last DebugInfo Time: {0:dd.MM.yyyy HH:mm:ss}", DebugInfoLogTime));
            foreach (string line in DebugInfoList)
                sb.AppendLine(line);
            return sb.ToString();
        }
    }
}
