/*
 * Runs a timer-driven loop that loads workflow files from the working directory, starts each due
 * workflow on its own thread, watches those threads for timeouts and hangs, and reports state to
 * listeners through events. Start builds the workflow list, enables the file watcher and starts
 * the timer; each tick runs DoJob on a helper thread. DoJob applies the file changes the watcher
 * has flagged, checks the license, launches due workflows, reaps finished threads and can release
 * and re-create the shared BpApplication instance after a set number of hours. The license members
 * are static and shared by every engine instance, as are the BpApplication instance and several
 * timestamps.
 */
using BraroTro;
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Timers;
using WorkflowData;
using WorkflowEngineNS.Functions;
using static BraroTro.Utility;
using System.Linq;
using System.Reflection;
using WorkflowEngineNS.LicenseRestService;
using WorkflowEngineNS.LicenseRestService.Model;
using IONET = System.IO;
using LicenseTypeEnum = BraroTro.Decryption.LicenseTypeEnum;

namespace WorkflowEngineNS
{
    /// <summary>
    /// Owns one workflow list and one thread list. Static members such as _isRuntime, _bpStartTime
    /// and BpApplicationInstance are shared, so a second instance overwrites them.
    /// </summary>
    public class WorkflowEngine
    {
        /// <summary>
        /// Set by each constructor call; when true, CheckRuntime requires a valid runtime key
        /// before a workflow file is loaded.
        /// </summary>
        private static bool _isRuntime = false;
        /// <summary>
        /// Set each time InitBpApplication succeeds; DoJob measures the ResetComMax and ResetComMin
        /// hours from this moment.
        /// </summary>
        private static DateTime _bpStartTime;

        #region Objekte
        /// <summary>
        /// Ticks DoJob through Timer_Elapsed; the handler turns it off while working and back on
        /// afterwards unless _stopped is set.
        /// </summary>
        private System.Timers.Timer _timer;
        /// <summary>
        /// Set by Stop and cleared by Start and Continue; Timer_Elapsed reads it to decide whether
        /// to re-enable the timer.
        /// </summary>
        private bool _stopped;
        private IONET.FileSystemWatcher _fileWatcher;
        private string _workingDirectory;
        /// <summary>
        /// Set by the watcher when a file is created; CheckChanges then calls LoadWorkflows to add
        /// files not yet in the list.
        /// </summary>
        private bool _hasNewFile;
        /// <summary>
        /// Gates CheckChanges. Set by the watcher, by Continue and by StartWorkflowThread when a
        /// file has vanished.
        /// </summary>
        private bool _fileChangesDetected;
        /// <summary>
        /// Set to false when a workflow or mobile form throws; nothing here sets it to true.
        /// </summary>
        public static bool UnitTestOnlyResult = false;
        /// <summary>
        /// One entry per started workflow or mobile form thread; DoJob removes entries once their
        /// thread has stopped, been aborted or been given up on.
        /// </summary>
        private ThreadInfoList _threadList;

        /// <summary>
        /// Created in Start; the watcher handler, CheckChanges and the launch loop all go through
        /// it, guarded by Semaphor.
        /// </summary>
        private WorkflowProcessList _workflowList;
        #endregion


        #region Eventhandler
        public event MessageEventhandler DebugEvent;
        public event WorkflowInfoEventHandler WorkflowInfoEvent;
        public event ServiceStopEventHandler ServiceStop;
        public event LicenseKeyChangedEventHandler LicenseKeyChanged;
        public event ProgressEventHandler ProgressEvent;
        public event ProgressEventHandler WorkerInfoEvent;
        public event WorkFormUICommandEventHandler UICommand;
        public delegate void WorkflowInfoEventHandler(WorkflowInfoList data);
        public delegate void MessageEventhandler(object sender, MessageEventArgs e);
        public delegate void ServiceStopEventHandler(object sender, EventArgs e);
        public delegate void LicenseKeyChangedEventHandler(object sender, EventArgs e);
        #endregion
        /// <summary>
        /// CheckLicenseEngine lets workflows run on Enterprise, Test, Engine and WebApi, reports
        /// Runtime separately, and stops the engine on every other value.
        /// </summary>
        public enum LicenseCheckResultEnum
        { Enterprise = 0, Test = 1, Expired = 2, Invalid = 3, Engine = 4, Designer = 5, Workform = 6, WebApi = 7,
            Runtime = 8
        }

        #region Konstructor
        /// <summary>
        /// Only prepares the watcher and the timer; neither runs until Start is called.
        /// </summary>
        public WorkflowEngine(bool IsRuntime=false)
        {
            _isRuntime = IsRuntime;
            // Read once here; both the watcher and LoadWorkflows use this directory for the rest
            // of the instance's life.
            _workingDirectory = WorkflowData.Settings.WorkingDirectory;
            _hasNewFile = false;
            _fileChangesDetected = false;
            _threadList = new ThreadInfoList();
            // The pattern matches both .nwf and .nwfe, and also any longer extension starting with
            // .nwf, which LoadWorkflows then ignores.
            _fileWatcher = new IONET.FileSystemWatcher(_workingDirectory, "*.nwf*");
            // FileName reports created and deleted files and LastWrite reports saved edits.
            // Renamed is not subscribed, so a rename shows up only as the events these filters
            // raise.
            _fileWatcher.NotifyFilter =  IONET.NotifyFilters.FileName | IONET.NotifyFilters.LastWrite;
                    
            _fileWatcher.Changed += new IONET.FileSystemEventHandler(FileWatcher_Changed);
            _fileWatcher.Created += new IONET.FileSystemEventHandler(FileWatcher_Changed);
            _fileWatcher.Deleted += new IONET.FileSystemEventHandler(FileWatcher_Changed);
            // Stays off until Start, because the handler walks _workflowList, which is still null
            // at this point.
            _fileWatcher.EnableRaisingEvents = false;
            // MinValue makes the first CheckLicenseEngine call re-check the key at once instead of
            // waiting four hours.
            _lastTempKeyCheck = DateTime.MinValue;
            _waitSleepJoinMessage = new Dictionary<string, DateTime>();
            
            // The one-second interval may be changed for the first tick by Start and is reset to
            // 1000 by every successful tick.
            _timer = new System.Timers.Timer();
            _timer.Interval = 1000;
            _timer.Elapsed += new System.Timers.ElapsedEventHandler(Timer_Elapsed);
        }
        #endregion

        /// <summary>
        /// Counts mobile form threads as well as workflow threads still held in the thread list.
        /// </summary>
        public int ThreadCount
        {
            get { return _threadList.Count; }
        }

        #region Methoden
        /// <summary>
        /// The delay only affects the first tick: Start(30) sets the interval to 30000 ms, and
        /// after that tick Timer_Elapsed puts it back to 1000. Values of 1 or less keep the
        /// one-second default.
        /// </summary>
        public void Start(int DelayStartSeconds)
        {
            // Throws if the BpApplication cannot be created, in which case the list is never built
            // and the timer is never started.
            InitBpApplication();
            SendMessage("Com Activ Initialisiert", 0, MessageTypeEnum.Info, EventIdEnum.InitCompany10022);

            _workflowList = new WorkflowProcessList();
            LoadWorkflows();
            SendWorkflowInfoToMonitor();            
            // Turned on only after LoadWorkflows, so the handler always finds a populated list.
            _fileWatcher.EnableRaisingEvents = true;
            if(DelayStartSeconds>1)
            {
                _timer.Interval = DelayStartSeconds * 1000;
            }

            SendMessage("Start Timer", 0, MessageTypeEnum.Info, EventIdEnum.InitCompany10022);
            // Cleared before the timer starts so that the first tick's finally block re-enables
            // it.
            _stopped = false;
            _timer.Start();
        }
        /// <summary>
        /// Passes 1, which is not above the threshold, so the first tick comes after the default
        /// 1000 ms.
        /// </summary>
        public void Start()
        {
            Start(1);
        }

        /// <summary>
        /// A static count of one lets a single caller at a time create the shared BpApplication.
        /// </summary>
        private static System.Threading.Semaphore _semaphoreInit = new System.Threading.Semaphore(1, 1);
        /// <summary>
        /// Starts an hour back so the first "no new workflows" notice in DoJob is not held back by
        /// the ten-minute gap.
        /// </summary>
        private static DateTime _lastComActivResetMessageTime = DateTime.Now.AddHours(-1);
        private static bool _bpInitialized = false;
        /// <summary>
        /// Stamped by SendWorkflowInfoToMonitor; DoJob sends a fresh snapshot once it is 15 seconds
        /// old.
        /// </summary>
        private static DateTime _lastWorkflowInfo = DateTime.Now;
        /// <summary>
        /// Starts a day back so the first tick sends a life sign whenever
        /// ServiceLifeSignIntervalSec is positive.
        /// </summary>
        private static DateTime _lastLifesign = DateTime.Now.AddDays(-1);
        private DateTime _lastTempKeyCheck;
        /// <summary>
        /// Starts at load time, so the first CheckAllBpApp call happens about a minute after the
        /// class is first used.
        /// </summary>
        private static DateTime _comAktivCheck= DateTime.Now;
        public static BpApplication.BPApplication BpApplicationInstance = null;

        /// <summary>
        /// Maps a workflow file path to the last time a WaitSleepJoin log entry was written for it,
        /// so repeats are limited to one per 30 seconds.
        /// </summary>
        Dictionary<string, DateTime> _waitSleepJoinMessage;

        /// <summary>
        /// Builds the shared BpApplication once, with later calls returning at once while the flag
        /// is set. DoJob clears the flag after ReleaseBpApp, so the next tick calls this again.
        /// </summary>
        public static void InitBpApplication()
        {
            // Checked before the semaphore to skip the wait on every tick after the first
            // successful call.
            if (_bpInitialized == true)
                return;
            _semaphoreInit.WaitOne(120000);
            try
            {
                // Reuses the existing instance unless none exists or BPApplication reports that it
                // is not initialized.
                if (BpApplicationInstance is null || !BpApplication.BPApplication.IsInitialized)
                    BpApplicationInstance = new BpApplication.BPApplication();
                _bpInitialized = true;
                // Restarts the clock for ResetComMax and ResetComMin, so a new instance gets a
                // full working period.
                _bpStartTime = System.DateTime.Now;
            }
            catch
            {
                // The flag is cleared so the next DoJob tries again, and the exception is rethrown
                // to the caller.
                _bpInitialized = false;
                throw;
            }
            finally
            {
                _semaphoreInit.Release();
            }
        }
        /// <summary>
        /// Halts the timer and watcher first so no tick or file event starts new work while the
        /// running threads are cancelled.
        /// </summary>
        public void Stop()
        {
            _stopped = true;
            _timer.Stop();
            _fileWatcher.EnableRaisingEvents = false;
            // The threads are handled one at a time, so with several busy workflows Stop can take
            // about ten seconds for each.
            foreach (ThreadInfo thi in _threadList)
            {
                Utility.LogMessage("Stopp Workflow " + thi.Filename, LogTypeEnum.Debug, EventIdEnum.WorkflowActive14);
                thi.CancelScript();
                DateTime t = DateTime.Now;
                // Spins without sleeping until the script reports it is no longer executing or ten
                // seconds have passed.
                while (thi.IsExecuting)
                {
                    if ((DateTime.Now - t).TotalSeconds > 10)
                        break;
                }
                // Runs even when the script finished on its own within the wait.
                thi.WorkflowThread.Abort();
            }
        }
        /// <summary>
        /// Bricht den laufenden Workflow ab (Befehl "break" des Dienst Monitors)
        /// </summary>
        public void BreakWorkflow(string WorkflowName)
        {
            // Matches on the file name without its directory, so every running thread for that
            // name is cancelled. ToList takes a snapshot before cancelling.
            foreach (ThreadInfo thi in _threadList.Where(x => Path.GetFileName(x.Filename) == WorkflowName).ToList())
                thi.CancelScript();
        }
        /// <summary>
        /// Forces one change scan before ticking resumes, so edits made while the engine was
        /// stopped are applied. The scan needs Start to have built the list.
        /// </summary>
        public void Continue()
        {
            // Set to true so that CheckChanges runs even when no watcher event arrived.
            _fileChangesDetected = true;
            CheckChanges();
            _stopped = false;
            _timer.Start();
            _fileWatcher.EnableRaisingEvents = true;
        }
        /// <summary>
        /// Elapsed fires on a pool thread. Disabling the timer first keeps ticks from overlapping
        /// while DoJob runs.
        /// </summary>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The finally block below turns it back on, so ticks only resume once this tick has
            // ended.
            _timer.Enabled = false;
            try
            {
                if (BpApplication.BPApplication.BpApplicationFault)
                {
                    Utility.LogMessage("Workflow+ Engine wird angehalten", LogTypeEnum.Error, EventIdEnum.BusinessObjecsErrors20014);
                    Thread.Sleep(2000);
                    if (ServiceStop != null)
                        ServiceStop(this, new EventArgs());                    
                }
                else
                {
                    // DoJob runs on its own thread so that a hung tick can be cut off after the
                    // join timeout without blocking this handler forever.
                    Thread thru = new Thread(DoJob);
                    thru.Start();
                    // Waits up to 60 seconds for the tick; on timeout the tick thread is aborted
                    // and any failure to abort is ignored.
                    if (!thru.Join(60000))
                    {
                        SendMessage("Timeout Workflow Engine", 0, MessageTypeEnum.Important, EventIdEnum.BusinessObjecsErrors20008);
                        try
                        {
                            thru.Abort();
                        }
                        catch { }
                    }
                    // Restores the normal one-second rhythm, which also undoes the start delay set
                    // in Start.
                    this._timer.Interval = 1000;
                }
            }
            catch (Exception ex)
            {
                Utility.LogError(ex, "Fehler in Timer_Elapsed Methode", EventIdEnum.MainSapOverAxapta30016);
                SendException("Fehler in Timer_Elapsed Methode", -1, ex, EventIdEnum.MainSapOverAxapta30016);
                // After an unexpected error the next tick is put off to one minute; a later
                // successful tick sets 1000 again.
                this._timer.Interval = 60000;
            }
            finally
            {
                // Keeps the timer off once Stop has been called, including when Stop itself ran
                // during this tick through the license check.
                this._timer.Enabled = !_stopped;
            }
        }
        /// <summary>
        /// One tick of the engine. Steps in order: apply file changes, re-create BpApplication if
        /// it was released, publish status and life sign, launch due workflows unless the
        /// working-hours limit is reached, check BpApplication each minute, reap or abort threads,
        /// and release BpApplication when idle long enough. Any exception is logged and reported,
        /// and the tick ends.
        /// </summary>
        private void DoJob()
        {
            try
            {
                // File changes are applied before launching, so a workflow edited or deleted since
                // the last tick is reloaded or removed first.
                CheckChanges();
                if (!_bpInitialized)
                {
                    InitBpApplication();
                    Thread.Sleep(10000);
                    SendMessage("Com Activ Initialisiert", 0, MessageTypeEnum.Info, EventIdEnum.InitCompany10022);
                }

                // Sends a status snapshot to the monitor at least every 15 seconds, in addition to
                // the snapshots sent after launches and thread exits.
                TimeSpan ts = DateTime.Now - _lastWorkflowInfo;                
                if (ts.TotalSeconds >= 15)
                    SendWorkflowInfoToMonitor();

                // A value of zero or less turns the life sign off.
                if (Settings.ServiceLifeSignIntervalSec > 0)
                {
                    ts = DateTime.Now - _lastLifesign;
                    if (ts.TotalSeconds >= Settings.ServiceLifeSignIntervalSec)
                    {
                        _lastLifesign = DateTime.Now;
                        SendMessage($"LifeSign ({Settings.ServiceLifeSignIntervalSec}s)", 0, MessageTypeEnum.Info, EventIdEnum.ServiceLifeSign10030);
                    }
                }


                // Measured once and used for both the launch cutoff and the idle restart below.
                TimeSpan workingSpan = DateTime.Now - _bpStartTime;

                // With ResetComMax = 24, once BpApplication has run 24 hours no new workflows
                // start (the notice repeats at most every ten minutes) while running ones may
                // finish. Zero turns the limit off.
                if ((workingSpan.TotalHours >= Settings.ResetComMax) && (Settings.ResetComMax != 0))
                {
                    if ((DateTime.Now - _lastComActivResetMessageTime).TotalMinutes >= 10)
                    {
                        SendMessage($"Com Aktiv läuft seit {workingSpan.TotalHours:#0.00} Std. Es werden keine neuen Workflows mehr gestartet.", 0, MessageTypeEnum.Info, EventIdEnum.InitCompany10022);
                        _lastComActivResetMessageTime = DateTime.Now;
                    }
                }
                else
                    while (HasWorkflowToExecute(out WorkflowProcess wp))
                    {
                        // HasWorkflowToExecute returns the first due workflow. StartWorkflow adds
                        // it to the thread list and marks it running before returning, so the next
                        // call skips it, and the loop ends once none is due. An invalid license
                        // ends the whole tick.
                        if (CheckLicenseEngine() == CheckLicenseEngineResult.invalid)
                            return;
                        CheckLicenseMobileForms();
                        // The mobile form key check result is not used here; it only refreshes the
                        // stored key once an hour at most.
                        StartWorkflow(wp);
                        // Pauses half a second between launches, so starting n due workflows holds
                        // the tick for about n × 0.5 s plus snapshot time, within the 60-second
                        // join in Timer_Elapsed.
                        Thread.Sleep(500);
                        SendWorkflowInfoToMonitor();
                    }

                // Calls CheckAllBpApp with ComAktivTimeout at most once a minute.
                TimeSpan tsComCheck = DateTime.Now - _comAktivCheck;
                if(tsComCheck.TotalMinutes >= 1)
                {
                    BpApplication.BPApplication.CheckAllBpApp(Settings.ComAktivTimeout);
                    _comAktivCheck = DateTime.Now;
                }

                bool hasStoppedThread = false;
                // Walks backwards so RemoveAt does not shift entries not yet visited.
                for (int wnr = _threadList.Count - 1; wnr >= 0; wnr--)
                {
                    // Exact equality on ThreadState, so a value that combines this state with
                    // other flags falls to the else branch.
                    if (_threadList[wnr].WorkflowThread.ThreadState == System.Threading.ThreadState.Stopped ||
                        _threadList[wnr].WorkflowThread.ThreadState == System.Threading.ThreadState.Aborted)
                    {
                        _threadList[wnr].IsRunning = false;
                        _threadList.RemoveAt(wnr);
                        hasStoppedThread = true;
                    }
                    else
                    {
                        // A set DateAbord means an abort was already tried, so the timeout check
                        // and abort are not repeated for that entry.
                        if (_threadList[wnr].DateAbord == null)
                        {
                            if (_threadList[wnr].IsExecutionTimeout(out string timeoutinfo))
                            {
                                string threadDebugInfo = _threadList[wnr].GetDebugInfo();

                                try
                                {
                                    // Ends any print process linked to the thread's managed id
                                    // before the abort; if that throws, only a note is logged and
                                    // the abort still follows.
                                    BpApplication.PrintProcessList.KillPrintProcess(_threadList[wnr].WorkflowThread.ManagedThreadId);
                                    hasStoppedThread = true;
                                }
                                catch
                                {
                                    Utility.LogMessage($"Fehler beim Beenden des Thread von {_threadList[wnr].Filename}!", LogTypeEnum.Info, EventIdEnum.OtherErrors30020);
                                }
                                try
                                {
                                    Utility.LogMessage($"Workflow {Path.GetFileName(_threadList[wnr].Filename)} wird aufgrund Timeout beendet.\r\n{timeoutinfo}\r\n\r\n{threadDebugInfo}", LogTypeEnum.Error, EventIdEnum.ErrorComActivTimeOut20007);
                                    // Stamped before Abort so the second pass below can drop the
                                    // entry if it has not stopped two minutes later.
                                    _threadList[wnr].DateAbord = DateTime.Now;
                                    _threadList[wnr].WorkflowThread.Abort();
                                    Utility.LogMessage($"Workflow {Path.GetFileName(_threadList[wnr].Filename)} beendet.", LogTypeEnum.Error, EventIdEnum.ErrorComActivTimeOut20007);
                                }
                                catch { }
                            }
                        }
                    }
                }
                // A second pass over threads not in the exact Running state handles failed aborts,
                // long waits and other states. ToList allows removal during the loop.
                foreach (ThreadInfo thi in _threadList.Where(t => t.WorkflowThread.ThreadState != System.Threading.ThreadState.Running).ToList())
                {
                    if (thi.DateAbord != null)
                    {
                        // Example: an abort stamped at 10:00 that is still listed at 10:02:01 is
                        // logged as failed, and the entry is dropped so the workflow can be
                        // launched again.
                        if (thi.DateAbord < DateTime.Now.AddMinutes(-2))
                        {
                            Utility.LogMessage(null, $"Abbruch Workflow nicht erfolgreich:\r\nWorkfow: {thi.Filename}\r\nThreadState: {thi.WorkflowThread.ThreadState}\r\nDebug Info:\r\n{thi.GetDebugInfo()}", LogTypeEnum.Error, EventIdEnum.ErrorComActivTimeOut20012);
                            thi.IsRunning = false;
                            thi.DateAbord = null;
                            _threadList.Remove(thi);
                            continue;
                        }
                    }
                    // Threads waiting or sleeping are only logged, never aborted here; the timeout
                    // check in the first pass deals with them.
                    if (thi.WorkflowThread.ThreadState == System.Threading.ThreadState.WaitSleepJoin)
                    {
                        bool sendMessage = true;
                        // The first sighting records the time and still allows a log entry; later
                        // sightings are logged only 30 seconds or more after the last one.
                        if (_waitSleepJoinMessage.ContainsKey(thi.Filename))
                        {
                            TimeSpan tdif = (DateTime.Now - _waitSleepJoinMessage[thi.Filename]);
                            if (tdif.TotalSeconds < 30)
                                sendMessage = false;
                        }
                        else
                            _waitSleepJoinMessage.Add(thi.Filename, DateTime.Now);
                        if (sendMessage == true)
                        {
                            TimeSpan ts1 = DateTime.Now - thi.DebugInfoLogTime;
                            // Also requires DebugInfoLogTime to be at least ten seconds old, so a
                            // thread that updated its debug info recently is not logged.
                            if (ts1.TotalSeconds >= 10)
                            {
                                _waitSleepJoinMessage[thi.Filename] = DateTime.Now;
                                Utility.LogMessage(null, $"ThreadState.WaitSleepJoin:\r\nWorkflow: {thi.Filename}\r\nThreadState: {thi.WorkflowThread.ThreadState}\r\nDauer: {ts1.TotalSeconds:#0.00} Sek\r\nDebug Info:\r\n{thi.GetDebugInfo()}", LogTypeEnum.Error, EventIdEnum.ErrorComActivTimeOut20012);
                            }
                        }
                    }
                    else if (thi.DateAbord == null && thi.WorkflowThread.ThreadState != System.Threading.ThreadState.Stopped && thi.WorkflowThread.ThreadState != System.Threading.ThreadState.Aborted)
                    {
                        // Any other state that has lasted two minutes from StartTime without an
                        // abort attempt gets an abort stamp and an abort.
                        TimeSpan ts1 = DateTime.Now - thi.StartTime;
                        if (ts1.TotalMinutes >= 2)
                        {
                            Utility.LogMessage(null, $"Unbekannter ThreadState. Thread wird abgebrochen.\r\nWorkflow: {thi.Filename}\r\nThreadState: {thi.WorkflowThread.ThreadState}\r\nDebug Info:\r\n{thi.GetDebugInfo()}", LogTypeEnum.Error, EventIdEnum.ErrorComActivTimeOut20012);
                            thi.DateAbord = DateTime.Now;
                            thi.WorkflowThread.Abort();
                        }
                    }
                }
                // Set when an entry was removed or a print process was killed, so the monitor
                // learns of it in this tick.
                if (hasStoppedThread)
                    SendWorkflowInfoToMonitor();
                // Releases BpApplication only when no thread is listed. With ResetComMin = 12 and
                // ResetComMax = 24, an idle engine restarts after 12 hours, while a busy one stops
                // launching at 24 hours and restarts once its threads have drained.
                if ((_threadList.Count == 0) && _bpInitialized == true && Settings.ResetComMin > 0)
                {
                    if (workingSpan.TotalHours >= Settings.ResetComMin)
                    {
                        SendMessage($"Com Activ läuft seit {workingSpan.TotalHours:#0.00} Std. Neustart wird durchgeführt.", 0, MessageTypeEnum.Info, EventIdEnum.InitCompany10022);
                        // Clearing the flag makes the next tick call InitBpApplication, which also
                        // resets _bpStartTime.
                        BpApplication.BPApplication.ReleaseBpApp(2);
                        _bpInitialized = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and reported but not rethrown, so Timer_Elapsed sees a normal
                // finish and keeps the one-second interval.
                Utility.LogError(ex, "Error in MainJob", EventIdEnum.MainError30000);
                SendException("Error in MainJob", -1, ex, EventIdEnum.MainError30000);
            }
        }

        /// <summary>
        /// A workflow qualifies only if no thread entry has its file name, it is active, it is not
        /// marked running and IsTimeToExecute agrees. The first match in list order wins. Failing
        /// to get the Semaphor is logged and reported as nothing to run.
        /// </summary>
        private bool HasWorkflowToExecute(out WorkflowProcess WorkflowToExecute)
        {
            WorkflowToExecute = null;
            try
            {
                using (Semaphor semaphor = new Semaphor(_workflowList, 2000))
                {
                    foreach (WorkflowProcess wp in _workflowList)
                    {
                        // The thread-list test keeps a workflow whose thread is still listed, for
                        // example one being aborted, from being started twice.
                        if (_threadList.FirstOrDefault(x => x.Filename == wp.Filename) == null)
                            if (wp.Active && !wp.IsRunning)
                                if (wp.IsTimeToExecute())
                                {
                                    WorkflowToExecute = wp;
                                    return true;
                                }
                    }
                }
            }
            catch
            {
                Utility.LogMessage(null, "Fehler bei Zugriff auf Semaphor in HasWorkflowToExecute()", LogTypeEnum.Error, EventIdEnum.ErrorComActivTimeOut20011);
            }
            return false;
        }

        

        /// <summary>
        /// ok lets launches continue, runtime also lets them continue since DoJob only stops on
        /// invalid, and invalid has already stopped the engine.
        /// </summary>
        enum CheckLicenseEngineResult { ok, invalid, runtime }
        /// <summary>
        /// The main key is fetched again from the server at most every four hours; other calls only
        /// read the cached key.
        /// </summary>
        private CheckLicenseEngineResult CheckLicenseEngine()
        {
            TimeSpan ts = DateTime.Now - _lastTempKeyCheck;
            // Example: a check at 08:00 refreshes, later calls skip the refresh until 12:00 or
            // after.
            bool checkTempKey = (ts.TotalHours >= 4);
            if (checkTempKey)
                _lastTempKeyCheck = DateTime.Now;

            // Kept so that a key replaced during CheckLicense can be detected and reported through
            // LicenseKeyChanged.
            string BackupLicenseKey = Settings.LicenseKeyMain;
            switch (CheckLicense(checkTempKey))
            {
                case LicenseCheckResultEnum.Enterprise:
                case LicenseCheckResultEnum.Test:
                case LicenseCheckResultEnum.Engine:
                case LicenseCheckResultEnum.WebApi:
                    // Only the allowed types raise LicenseKeyChanged; a change that leads to an
                    // invalid result goes to the stop path instead.
                    if (BackupLicenseKey != Settings.LicenseKeyMain)
                    {
                        if (LicenseKeyChanged != null)
                            LicenseKeyChanged(this, new EventArgs());
                    }
                    return CheckLicenseEngineResult.ok;
                // No key-change event is raised on this path.
                case LicenseCheckResultEnum.Runtime:
                    return CheckLicenseEngineResult.runtime;
                // Designer, Workform, Expired and Invalid all end here: Stop halts the timer and
                // aborts every listed thread, and ServiceStop is raised.
                default:
                    Utility.LogMessage("Lizenzkey ungültig oder abgelaufen. Es werden keine Aktionen mehr ausgeführt", LogTypeEnum.Info, EventIdEnum.StartStop20002);
                    Stop();
                    if (ServiceStop != null)
                        ServiceStop(this, new EventArgs());
                    return CheckLicenseEngineResult.invalid;
            }
        }
        /// <summary>
        /// Methode aus dem FileWatchereventhandler
        /// Wird aufgerufen, wenn etwas am File geändert wird.
        /// Erstmal nur ein Flag setzen, dass eine Änderung am Objekt vorgenommen wurde.
        /// Zum Reload des Files kommt es direkt nach der Abarbeitung des Files
        /// </summary>
        private void FileWatcher_Changed(object sender, IONET.FileSystemEventArgs e)
        {
            // Runs on a watcher thread. It only flags changes; the reload or removal happens in
            // CheckChanges on the next tick.
            _fileChangesDetected = true;

            // New files are not matched against the list; the flag makes CheckChanges call
            // LoadWorkflows, which adds files not yet known.
            if (e.ChangeType == IONET.WatcherChangeTypes.Created)
                _hasNewFile = true;
            else
                try
                {
                    using (Semaphor semaphor = new Semaphor(_workflowList, 2000))
                    {
                        foreach (WorkflowProcess wp in _workflowList)
                        {
                            // Paths are compared ignoring case, and only the first matching
                            // workflow is flagged.
                            if (wp.Filename.ToLower() == e.FullPath.ToLower())
                            {
                                if (e.ChangeType == IONET.WatcherChangeTypes.Deleted)
                                    wp.FileIsDeleted = true;
                                else if (e.ChangeType == IONET.WatcherChangeTypes.Changed)
                                    wp.FileHasChanges = true;
                                // Change types other than Deleted and Changed set neither flag on
                                // the entry.
                                break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Utility.LogMessage(ex, "Fehler in FileWatcher_Changed", LogTypeEnum.Error, EventIdEnum.ErrorComActivTimeOut20011);
                }
        }

        /// <summary>
        /// The relays from here down pass the workflow's own sender on to the engine's listeners
        /// unchanged.
        /// </summary>
        private void Workflow_DebugEvent(object sender, MessageEventArgs e)
        {
            if (DebugEvent != null)
                DebugEvent(sender, e);
        }

        private void Workflow_ProgressEvent(object sender, ProgressEventArgs e)
        {
            if (ProgressEvent != null)
                ProgressEvent(sender, e);
        }
        private void Workflow_WorkerInfoEvent(object sender, ProgressEventArgs e)
        {
            if (WorkerInfoEvent != null)
                WorkerInfoEvent(sender, e);
        }
        /// <summary>
        /// Passes a key change reported by a workflow on to the engine's listeners.
        /// </summary>
        private void Wp_LicenseKeyChanged(object sender, EventArgs e)
        {
            if (LicenseKeyChanged != null)
                LicenseKeyChanged(sender, e);
        }
        

        /// <summary>
        /// Adds each file not yet in the list that loads and, in runtime mode, has a valid runtime
        /// key. Calling it again only adds new files.
        /// </summary>
        private void LoadWorkflows()
        {
            // The result order decides which of a pair wins below.
            string[] localList = IONET.Directory.GetFiles(_workingDirectory, "*.nwf*");
            List<string> newWorkflows = new List<string>();
            foreach (string file in localList)
            {
                string fn = Path.GetFileName(file);
                string ext = Path.GetExtension(file);
                // The extension test is case sensitive, so other spellings and longer extensions
                // matched by the pattern are skipped.
                if (ext == ".nwf")
                {
                    // Keeps one file per base name: with x.nwf listed before x.nwfe only x.nwf is
                    // added, and in the other order only x.nwfe.
                    if (newWorkflows.FirstOrDefault(x => x == file + "e") == null)
                        newWorkflows.Add(file);
                }
                else if (ext == ".nwfe")
                    if (newWorkflows.FirstOrDefault(x => x == file.Substring(0, file.Length - 1)) == null)
                        newWorkflows.Add(file);
            }
            foreach (string file in newWorkflows)
            {
                // A file that is already listed is neither reloaded nor re-checked here;
                // CheckChanges handles edits.
                if (_workflowList.WorkflowExists(file) == false)
                {
                    WorkflowProcess wp = new WorkflowProcess(file);
                    if (wp.LoadFailed == false)
                    {
                        // Files that fail the runtime check are reported but not kept, so later
                        // calls try them again.
                        if (CheckRuntime(wp) == false)
                        {
                            SendMessage($"Workflow {file} nicht geladen wegen fehlendem oder ungültigem Runtime Key", -1, MessageTypeEnum.Important, EventIdEnum.OtherMesg10004);
                        }
                        else
                        {
                            try
                            {
                                // Handlers are attached only when the workflow is added, so a
                                // workflow dropped because the Semaphor failed has none attached.
                                using (Semaphor semaphor = new Semaphor(_workflowList, 5000))
                                {
                                    wp.DebugEvent += new MessageEventHandler(Workflow_DebugEvent);
                                    wp.WorkerInfoEvent += new ProgressEventHandler(Workflow_WorkerInfoEvent);
                                    wp.LicenseKeyChanged += new LicenseKeyChangedEventHandler(Wp_LicenseKeyChanged);

                                    _workflowList.Add(wp);
                                }
                            }
                            catch (Exception ex)
                            {
                                Utility.LogMessage(ex, "Fehler bei Zugriff auf Semaphor in LoadWorkflows()", LogTypeEnum.Error, EventIdEnum.ErrorComActivTimeOut20011);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Outside runtime mode every workflow passes. In runtime mode a missing key or plugin name
        /// fails at once, and otherwise LicenseStuff decides.
        /// </summary>
        bool CheckRuntime(WorkflowProcess wp)
        {
            if (_isRuntime == false)
                return true;

            // Tests against string.Empty only; null values go on to LicenseStuff.
            if (wp.RuntimeKey == string.Empty || wp.RelatedPlugin == string.Empty)
                return false;
            return LicenseStuff.CheckRuntimeKey(wp.RelatedPlugin, wp.RuntimeKey, wp.Filename);
                
        }
        /// <summary>
        /// Copies each workflow's flags and its triggers' timing into a new WorkflowInfoList and
        /// raises WorkflowInfoEvent with it outside the lock. Any exception, including a failed
        /// Semaphor, is dropped and no snapshot is sent.
        /// </summary>
        public void SendWorkflowInfoToMonitor()
        {
            try
            {
                WorkflowData.WorkflowInfoList list = new WorkflowData.WorkflowInfoList();
                // Uses a shorter Semaphor argument than the other callers.
                using (Semaphor semaphor = new Semaphor(_workflowList,500))
                {
                    foreach (WorkflowProcess workflow in _workflowList)
                    {
                        WorkflowData.WorkflowInfo wi = new WorkflowInfo(Path.GetFileName(workflow.Filename));
                        list.Add(wi);
                        // Shows whether a thread entry still exists, which can differ from
                        // IsRunning while an abort is pending.
                        if (_threadList.FirstOrDefault(x => x.Filename == workflow.Filename) != null)
                            wi.IsInThreadList = true;
                        wi.Active = workflow.Active;
                        wi.IsRunning = workflow.IsRunning;
                        wi.DateAbord = workflow.DateAbord;
                        foreach (Trigger trg in workflow.Triggers)
                        {
                            TriggerInfo ti = new TriggerInfo(trg.Title);
                            wi.TriggerList.Add(ti);
                            ti.Active = trg.Active;
                            ti.NextExecution = trg.NextExecution;
                            ti.LastExecution = trg.LastExecution;
                            ti.LastStartTime = trg.LastStartTime;
                            ti.LastRunningInfo = trg.LastRunningInfo;
                        }
                    }
                    // Stamped inside the lock, so a failed attempt leaves the old time and DoJob
                    // retries on the next tick.
                    _lastWorkflowInfo = DateTime.Now;
                }
                if (WorkflowInfoEvent != null)
                    WorkflowInfoEvent(list);
            }
            catch
            { }
        }
        /// <summary>
        /// Messages are built only when someone subscribes to DebugEvent; otherwise they are
        /// dropped.
        /// </summary>
        private void SendMessage(string Message, int LineNumber, MessageTypeEnum MessageType, BraroTro.Utility.EventIdEnum EventId)
        {
            if (DebugEvent != null)
                DebugEvent(this, new MessageEventArgs(Message,LineNumber,MessageType, EventId, "Engine"));
        }
        private void SendException(string Title, int LineNumber, Exception ex, BraroTro.Utility.EventIdEnum EventId)
        {
            if (DebugEvent != null)
                DebugEvent(this, new MessageEventArgs(Title, LineNumber, MessageTypeEnum.Error, EventId, "Engine",null, ex));
        }
        /// <summary>
        /// Does nothing unless a change was flagged. CheckChanges does not clear
        /// _fileChangesDetected or _hasNewFile, so once set, the scan and LoadWorkflows repeat on
        /// later calls.
        /// </summary>
        private void CheckChanges()
        {
            if (_fileChangesDetected)
            {
                // Removals are collected first and applied after the scan rather than during the
                // enumeration.
                List<WorkflowProcess> wpToDel = new List<WorkflowProcess>(5);
                try
                {
                    using (Semaphor semaphor = new Semaphor(_workflowList, 2000))
                        foreach (WorkflowProcess wp in _workflowList)
                        {
                            // A running workflow with no abort stamp is skipped. One whose abort
                            // is over two minutes old is marked not running and handled below. One
                            // aborted more recently stays running, so it is neither removed nor
                            // reloaded.
                            if (wp.IsRunning)
                                if (wp.DateAbord != null)
                                {
                                    if ((DateTime.Now - wp.DateAbord.Value).TotalMinutes > 2)
                                        wp.IsRunning = false;
                                }
                                else
                                    continue;

                            // A deleted file that exists again is treated as changed, which covers
                            // editors that delete and re-create a file when saving.
                            if (wp.FileIsDeleted)
                            {
                                if (IONET.File.Exists(wp.Filename) == false)
                                {
                                    if (wp.IsRunning == false)
                                        wpToDel.Add(wp);
                                }
                                else
                                    wp.FileHasChanges = true;
                            }
                            // Reloads only when the file's last write time differs from FileDate,
                            // so a change event with no new content leaves the workflow as it is.
                            if (wp.FileHasChanges)
                            {
                                if (wp.IsRunning == false)
                                {
                                    if (wp.FileDate != IONET.File.GetLastWriteTime(wp.Filename))
                                    {
                                        wp.ReloadWorkflow();
                                        SendMessage("Workflow neu geladen: " + wp.Filename, -1, MessageTypeEnum.Info, EventIdEnum.RestartH10006);
                                    }
                                }
                            }
                        }
                }
                catch (Exception ex)
                {
                    Utility.LogMessage(ex, "Fehler bei Zugriff auf Semaphor in CheckChanges()", LogTypeEnum.Error, EventIdEnum.ErrorComActivTimeOut20011);
                }
                // Each removal takes the Semaphor separately and re-checks IsRunning, since the
                // workflow could have been started in between.
                foreach (WorkflowProcess wp in wpToDel)
                {
                    if (wp.IsRunning == false)
                    {
                        try
                        {
                            using (Semaphor semaphor = new Semaphor(_workflowList, 2000))
                            {
                                _workflowList.Remove(wp);
                                SendMessage("Worklflow gelöscht: " + wp.Filename, -1, MessageTypeEnum.Info, EventIdEnum.WorkflowCanceled10005);
                            }
                        }
                        catch (Exception ex)
                        {
                            Utility.LogMessage(ex, "Fehler bei Zugriff auf Semaphor in CheckChanges (_workflowList.Remove(wp))", LogTypeEnum.Error, EventIdEnum.ErrorComActivTimeOut20011);
                        }
                    }
                }
                // New files are loaded last so that a deleted and re-added file is not matched
                // against its old entry.
                if (_hasNewFile)
                {
                    LoadWorkflows();
                    SendWorkflowInfoToMonitor();
                }
            }
        }
        /// <summary>
        /// Flags the workflow running and lists its thread before the thread starts, so
        /// HasWorkflowToExecute and the reaper see it from the start. A failure is reported and not
        /// rethrown.
        /// </summary>
        private void StartWorkflow(WorkflowProcess WorkflowToExecute)
        {
            try
            {
                SendMessage("**************************************************************", -1, MessageTypeEnum.View, EventIdEnum.WorkflowStart10007);
                SendMessage("Start Workflow: " + WorkflowToExecute.Filename, -1, MessageTypeEnum.Info, EventIdEnum.WorkflowStart10007);

                Thread thread = new Thread(new ParameterizedThreadStart(StartWorkflowThread));
                // If thread.Start throws, the workflow stays marked running and the listed thread
                // never runs; the reaper's unknown-state rule aborts and removes it after two
                // minutes.
                WorkflowToExecute.IsRunning = true;
                _threadList.Add(new ThreadInfo(thread, WorkflowToExecute));
                thread.Start(WorkflowToExecute);

            }
            catch (Exception ex)
            {
                SendException("Fehler beim Ausführen des Workflows", -1, ex, EventIdEnum.ErrorStartWorkflow30002);
            }
        }
        /// <summary>
        /// The workflow thread's body. It re-checks that the file exists and that the workflow is
        /// still due, runs it, and always clears IsRunning and removes the progress handler when
        /// the file was found.
        /// </summary>
        private void StartWorkflowThread(object Workflow)
        {
            WorkflowProcess wp = Workflow as WorkflowProcess;
            wp.DateAbord = null;
            // A file deleted after launch flags a change so the next CheckChanges removes the
            // workflow.
            if (IONET.File.Exists(wp.Filename) == false)
            {
                wp.FileIsDeleted = true;
                wp.IsRunning = false;
                _fileChangesDetected = true;
                SendMessage("Workflow wird nicht ausgeführt: File existiert nicht mehr", -1, MessageTypeEnum.Important, EventIdEnum.WorkflowNoExecute20000);
            }
            else
            {
                try
                {
                    wp.ProgressEvent += new ProgressEventHandler(Workflow_ProgressEvent);

                    // Asked again on this thread; if it now answers no, the thread ends without
                    // running anything.
                    if (wp.IsTimeToExecute())
                    {                        
                        try
                        {
                            wp.ExecuteWorkflow();
                        }
                        catch (System.Threading.ThreadAbortException)
                        {
                        }
                        catch (Exception ex)
                        {
                            // A hard error delays the next run through the workflow's own rule;
                            // abort exceptions skip this and are left unreported.
                            wp.DelayExecutionHardError();
                            string Msg = "Fehler beim Ausführen des Workflows (1): " + ex.GetType().Name + " / " + wp.Filename;
                            SendException(Msg, -1, ex, EventIdEnum.ErrorStartWorkflow30002);
                            UnitTestOnlyResult = false;
                        }
                    }
                }
                catch (System.Threading.ThreadAbortException)
                {
                }
                catch (Exception ex)
                {
                    string Msg = "Fehler beim Ausführen des Workflows (2): " + ex.GetType().Name + " / " + wp.Filename;
                    SendException(Msg, -1, ex, EventIdEnum.ErrorStartWorkflow30002);
                    UnitTestOnlyResult = false;
                }
                finally
                {
                    // This also runs after an abort that is caught here, so an aborted workflow
                    // can be picked up again once its thread entry is removed.
                    wp.IsRunning = false;
                    // Removing with a new delegate instance works because delegates with the same
                    // target and method compare equal.
                    wp.ProgressEvent -= new ProgressEventHandler(Workflow_ProgressEvent);
                }
            }

        }

        /// <summary>
        /// Runs a mobile form on its own thread outside the timer loop. Barcode, image and
        /// parameter data are stored on the form process before the file check, and the thread is
        /// listed so DoJob's timeout and reaping rules apply to it.
        /// </summary>
        public void ExecuteMobileFormScript(string filename,string controlName, string clientName, string BarcodeData, string BarcodeType, string ImageData, string Parameter)
        {
            MobileFormProcess fp = new MobileFormProcess(filename,controlName,clientName);
            fp.DebugEvent += new MessageEventHandler(Workflow_DebugEvent);
            fp.UICommand += new WorkFormUICommandEventHandler(FormProcess_UICommand);

            // All three values are added as string global variables, whatever their content.
            fp.GlobalVariableAdd( new Variable("BarcodeData", BarcodeData, VarType.String));
            fp.GlobalVariableAdd(new Variable("BarcodeType", BarcodeType, VarType.String));
            fp.GlobalVariableAdd(new Variable("ImageData", ImageData, VarType.String));
            fp.Parameter = Parameter;


            // The file is checked only after the process object is built; a missing file ends the
            // call with a message and no thread.
            if (IONET.File.Exists(filename)==false)
            {                
                SendMessage($"MobileForm wird nicht ausgeführt. File existiert nicht mehr.\r\n{filename}", -1, MessageTypeEnum.Important, EventIdEnum.WorkflowNoExecute20000);
                return;
            }
            SendMessage("**************************************************************", -1, MessageTypeEnum.View, EventIdEnum.FormStart10031);
            SendMessage("Start MobileForm: " + filename, -1, MessageTypeEnum.Info, EventIdEnum.FormStart10031);
            try
            {
                Thread thread = new Thread(new ParameterizedThreadStart(ExecuteMobileFormScriptThread));
                fp.IsRunning = true;
                // Listed before starting, as with workflows, so the reaper and ThreadCount include
                // it.
                _threadList.Add(new ThreadInfo(thread, fp));
                thread.Start(fp);

            }
            catch (Exception ex)
            {
                SendException($"Fehler beim Ausführen von MobileForm\r\n{filename}\r\nFehler: {ex.Message}", -1, ex, EventIdEnum.ErrorStartWorkflow30002);
            }
        }

        /// <summary>
        /// Passes UI commands from a form process on to the engine's UICommand subscribers, if any.
        /// </summary>
        private void FormProcess_UICommand(object sender, WorkFormUICommandEventArgs e)
        {
            UICommand?.Invoke(sender, e);
        }

        /// <summary>
        /// Body of a mobile form thread. Anything other than a MobileFormProcess ends it at once;
        /// otherwise errors other than aborts are reported, and IsRunning is always cleared at the
        /// end.
        /// </summary>
        public void ExecuteMobileFormScriptThread(object formProcessObj)
        {
            MobileFormProcess fp = formProcessObj as MobileFormProcess;
            if (fp == null)
                return;
            // Clears any abort stamp from earlier use before running.
            fp.DateAbord = null;

            try
            {                
                fp.ExecuteScript();
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                string Msg = "Fehler beim Ausführen von MobileForm: " + ex.GetType().Name + " / " + fp.Filename;
                SendException(Msg, -1, ex, EventIdEnum.ErrorStartWorkflow30002);
                UnitTestOnlyResult = false;
            }
            finally
            {
                // Runs after errors and caught aborts alike.
                fp.IsRunning = false;
            }

        }
        #endregion

        #region Licensing
        /// <summary>
        /// Cached decoded main key, rebuilt by License whenever Settings.LicenseKeyMain no longer
        /// matches it.
        /// </summary>
        private static BraroTro.Decryption _licenseKey = null;
        private static BraroTro.Decryption _licenseKeyMF = null;

        public static LicenseCheckResultEnum CheckLicense()
        {
            return CheckLicense(true);
        }
        /// <summary>
        /// Resolution order: a valid reseller login gives Enterprise with today's date; an empty
        /// main key gives Invalid; otherwise the decoded key type decides. Any exception gives
        /// Invalid.
        /// </summary>
        public static LicenseCheckResultEnum CheckLicense(bool CheckTempKey)
        {
            try
            {               
                // A successful temporary login skips the main key entirely, including the refresh
                // below.
                if (!string.IsNullOrEmpty(WorkflowData.Settings.ResellerCode))
                {
                    if (LicenseService.CheckTempLoginKey(WorkflowData.Settings.ResellerCode).Result)
                    {                        
                        Functions.FunctionInfo.LicenseDate = DateTime.Now.Date;
                        return LicenseCheckResultEnum.Enterprise;
                    }
                }
                // Only string.Empty is caught here; a null key goes on, and any exception from it
                // ends in the catch as Invalid.
                if (Settings.LicenseKeyMain == string.Empty)
                    return LicenseCheckResultEnum.Invalid;

                // When CheckNewKey stored a new key, the cached License is checked again against
                // LicenseKeyMain and the company name.
                if (CheckTempKey)
                {
                    if (CheckNewKey(License))
                        License.CheckLizenseKey(Settings.LicenseKeyMain, Settings.BPCompanyName);
                }                                    

                // If License is null, this access throws and the catch returns Invalid.
                Functions.FunctionInfo.LicenseDate = License.ValidTo;

                switch (License.LicenseTypeE)
                {
                    case LicenseTypeEnum.WorkflowEnterpriseEngine:
                        return LicenseCheckResultEnum.Enterprise;
                    case LicenseTypeEnum.WorkflowEngine:
                        return LicenseCheckResultEnum.Engine;
                    case LicenseTypeEnum.WorkflowDesigner:
                        return LicenseCheckResultEnum.Designer;
                    case LicenseTypeEnum.WorkformDesigner:
                        return LicenseCheckResultEnum.Workform;
                    case LicenseTypeEnum.WebApi:
                        return LicenseCheckResultEnum.WebApi;
                    case LicenseTypeEnum.WorkflowMonitor:
                    case LicenseTypeEnum.AxaptaConnector:
                    case LicenseTypeEnum.SageXrmConnector:
                    case LicenseTypeEnum.SowaConnector:
                    case LicenseTypeEnum.WhmEngine:
                        // Example: a key valid through today gives Enterprise, and the same key
                        // checked tomorrow gives Expired. The five types above return their result
                        // without checking the date.
                        if (License.ValidTo.Date >= DateTime.Now.Date)
                            return LicenseCheckResultEnum.Enterprise;
                        else
                            return LicenseCheckResultEnum.Expired;
                    case LicenseTypeEnum.Tempkey:
                        if (License.ValidTo.Date >= DateTime.Now.Date)
                            return LicenseCheckResultEnum.Test;
                        else
                            return LicenseCheckResultEnum.Expired;
                    case LicenseTypeEnum.Runtime:
                        return LicenseCheckResultEnum.Runtime;
                    default:
                        return LicenseCheckResultEnum.Invalid;
                }
            }
            catch
            {
                return LicenseCheckResultEnum.Invalid;
            }
        }

        /// <summary>
        /// Starts in the past so the first CheckLicenseMobileForms call passes the one-hour gate.
        /// </summary>
        private static DateTime _lastMobileLicenseCheckTime = new DateTime(2021,12,1);
        /// <summary>
        /// Workflow-Programm kann 2 Keys haben. Einen für die Engine, einen für MobileForms.
        /// Höchstens einmal pro Stunde wird geprüft, ob für MobileForms ein neuer Key angefordert werden muss.
        /// Das geschieht bei einem Tempkey, einem MobileForm-Key oder wenn der Key in weniger als 10 Tagen abläuft.
        /// </summary>
        public static bool CheckLicenseMobileForms()
        {
            
            // Returns false for every call within an hour of the last one that got past this gate.
            TimeSpan ts = DateTime.Now - _lastMobileLicenseCheckTime;
            if (ts.TotalHours < 1)
                return false;
            // Stamped before the checks, so a call that finds no key or gets no license still uses
            // up the hour.
            _lastMobileLicenseCheckTime = DateTime.Now; 
            
            // A null key is stored back as empty, so later reads of Settings.LicenseKeyMF see
            // empty instead of null.
            if (Settings.LicenseKeyMF == null)
                Settings.LicenseKeyMF = string.Empty;
            if (Settings.LicenseKeyMF == string.Empty)                
                return false;

            // Example: a key with ValidTo ten days ahead qualifies only once less than ten days
            // remain; a temporary or mobile form key qualifies on every hourly check.
            if (LicenseMF.LicenseTypeE == LicenseTypeEnum.Tempkey || LicenseMF.LicenseTypeE == LicenseTypeEnum.WorkflowMobileForm || LicenseMF.ValidTo.AddDays(-10) < DateTime.Now)
            {
                License license = LicenseService.WorkflowLicenseGet(Settings.BPCompanyName, string.Empty, Settings.WorkflowModuleEnum.MobileForms);
                if(license!=null)
                {
                    Settings.LicenseKeyMF = license.LicenseKeyString;
                    return true;
                }
            }
            return false;
            
        }
        /// <summary>
        /// Decides whether to ask the server for a replacement key. The four types tested first
        /// always ask. The five in the second test ask only within ten days of ValidTo, and every
        /// other type never asks.
        /// </summary>
        private static bool CheckNewKey(Decryption dec)
        {
            if (dec.LicenseTypeE == LicenseTypeEnum.Tempkey ||
                dec.LicenseTypeE == LicenseTypeEnum.WorkflowMonitor ||
                dec.LicenseTypeE == LicenseTypeEnum.AxaptaConnector ||
                dec.LicenseTypeE == LicenseTypeEnum.SowaConnector)
                return CheckNewKey2(dec);

            // Example: with ValidTo on the 20th, the request starts from midnight on the 10th,
            // since ValidTo minus ten days is then at or before now.
            if ((dec.LicenseTypeE == LicenseTypeEnum.WorkflowDesigner ||
                dec.LicenseTypeE == LicenseTypeEnum.WorkflowEngine ||
                dec.LicenseTypeE == LicenseTypeEnum.WorkflowEnterpriseEngine ||
                dec.LicenseTypeE == LicenseTypeEnum.WorkflowEnterpriseDistribution ||
                dec.LicenseTypeE == LicenseTypeEnum.WorkformDesigner)
                && dec.ValidTo.AddDays(-10) <= DateTime.Now)
                return CheckNewKey2(dec);
            return false;
        }
        /// <summary>
        /// Asks the server for the key of the configured module, using the company name from the
        /// current key. It stores the answer only when it differs from the current key and returns
        /// true only then. Designer and Engine keys go to Settings.LicenseKey and Workform keys to
        /// Settings.LicenseKeyF.
        /// </summary>
        private static bool CheckNewKey2(Decryption dec)
        {
            License license = null;

            // At most one branch matches, since each tests a different module value; other modules
            // fall through to false without a request.
            if (Settings.WorkflowModule == Settings.WorkflowModuleEnum.Designer)
            {
                license = LicenseService.WorkflowLicenseGet(dec.CompanyName, string.Empty, Settings.WorkflowModuleEnum.Designer);
                if (license != null)
                    if (license.LicenseKeyString != dec.LicenseKey)
                    {
                        Settings.LicenseKey = license.LicenseKeyString;
                        return true;
                    }
            }
            if (Settings.WorkflowModule == Settings.WorkflowModuleEnum.Engine)
            {
                license = LicenseService.WorkflowLicenseGet(dec.CompanyName, string.Empty, Settings.WorkflowModuleEnum.Engine);
                if (license != null)
                    if (license.LicenseKeyString != dec.LicenseKey)
                    {
                        Settings.LicenseKey = license.LicenseKeyString;
                        return true;
                    }
            }
            if (Settings.WorkflowModule == Settings.WorkflowModuleEnum.Workform)
            {
                license = LicenseService.WorkflowLicenseGet(dec.CompanyName, string.Empty, Settings.WorkflowModuleEnum.Workform);
                if (license != null)
                    if (license.LicenseKeyString != dec.LicenseKey)
                    {
                        Settings.LicenseKeyF = license.LicenseKeyString;
                        return true;
                    }
            }            
            return false;
        }
        /// <summary>
        /// Builds a new Decryption only when the cached one is missing or holds a different key
        /// than Settings.LicenseKeyMain, so repeated reads do not decode again.
        /// </summary>
        public static BraroTro.Decryption License
        {
            get
            {
                try
                {
                    // Comparing with the setting lets a key written by CheckLicenseMobileForms or
                    // by settings code take effect on the next read.
                    if ((_licenseKey is null) || _licenseKey.LicenseKey != Settings.LicenseKeyMain)
                    {
                        _licenseKey = new BraroTro.Decryption();
                        _licenseKey.CheckLizenseKey(Settings.LicenseKeyMain, Settings.BPCompanyName);
                    }
                    return _licenseKey;
                }
                catch
                {
                    // Returns null on any failure; CheckLicense turns that into Invalid through
                    // its own catch.
                    return null;
                }
            }
        }
        /// <summary>
        /// Same caching as License, keyed on Settings.LicenseKeyMF; returns null on any failure.
        /// </summary>
        public static BraroTro.Decryption LicenseMF
        {
            get
            {
                try
                {
                    if ((_licenseKeyMF is null) || _licenseKeyMF.LicenseKey != Settings.LicenseKeyMF)
                    {
                        _licenseKeyMF = new BraroTro.Decryption();
                        _licenseKeyMF.CheckLizenseKey(Settings.LicenseKeyMF, Settings.BPCompanyName);
                    }
                    return _licenseKeyMF;
                }
                catch
                {
                    return null;
                }
            }
        }


        #endregion

        #region BuildDatum
        /// <summary>
        /// Reads the linker timestamp from the running assembly's PE header and returns it as local
        /// time, adjusted by whole hours only.
        /// </summary>
        public static DateTime GetBuildDate()
        {
            string filePath = Assembly.GetExecutingAssembly().Location;
            const int c_PeHeaderOffset = 60;
            const int c_LinkerTimestampOffset = 8;

            // Only the first 2048 bytes are read, which must contain both the pointer at offset 60
            // and the timestamp it leads to.
            byte[] b = new byte[2048];
            FileStream s = null;

            try
            {
                s = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                s.Read(b, 0, 2048);
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }

            // Per the PE format, offset 60 (0x3C) holds the file offset of the PE signature.
            int i = System.BitConverter.ToInt32(b, c_PeHeaderOffset);
            // The timestamp follows the 4-byte signature and the 2-byte Machine and 2-byte section
            // count fields, hence 8 bytes past the signature, as seconds since 1970-01-01 UTC.
            int secondsSince1970 = System.BitConverter.ToInt32(b, i + c_LinkerTimestampOffset);
            DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0);
            dt = dt.AddSeconds(secondsSince1970);
            // Only the Hours part of the offset is added, so a +05:30 zone shifts the result by
            // five hours.
            dt = dt.AddHours(TimeZone.CurrentTimeZone.GetUtcOffset(dt).Hours);
            return dt;
        }
        #endregion
    }
    
}
