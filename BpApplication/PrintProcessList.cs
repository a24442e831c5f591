using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using BraroTro;

namespace BpApplication
{

    /// <summary>
    /// <para>Liste der Threads, die Print-Prozesse starten,</para>
    /// <para>Key = ManagedThreadId des Threads,</para>
    /// <para>Item = der Print-Prozess</para>
    /// </summary>

    public static class PrintProcessList
    {

        /// <summary>
        /// Die ProcessList
        /// </summary>

        private static Dictionary<int, Process> _processList;


        /// <summary>
        /// Die ProcessList muss in der Routine OnConnect der Server-Klasse initialisiert werden!
        /// </summary>

        internal static void InitPrintProcessList()
        {
            // Repeated calls keep the existing list and its entries.
            if (_processList == null)
            {
                // The capacity is only a starting size; the dictionary grows past three entries.
                _processList = new Dictionary<int, Process>(3);        // 2 Reserve

                return;
            }
        }


        /// <summary>
        /// Den Print-Process zur Liste hinzufügen
        /// </summary>
        /// <param name="PrintProcess">Der Process</param>

        internal static void AddProcess(Process PrintProcess)
        {
            // Removing any existing entry for this thread first lets Add below succeed, because
            // Dictionary.Add throws on a duplicate key.
            RemovePrintProcess(Thread.CurrentThread.ManagedThreadId);   // sicherheitshalber

            // The lock is taken before try, so a failed TryEnter never reaches the finally and
            // Monitor.Exit is never called without owning the lock.
            LockProcessList();                                          // die Liste sperren
            try
            {
                // Keyed by the calling thread, so each thread holds at most one print process.
                _processList.Add(Thread.CurrentThread.ManagedThreadId, PrintProcess);
            }

            catch (Exception e)
            {
                Utility.LogError(e, "Fehler beim Einfügen des Print-Prozesses in ProcessList.", Utility.EventIdEnum.AdvertProcessList);
                throw;
            }
            finally
            {
                ReleaseProcessList();                                   // Freigeben der Liste
            }
        }


        /// <summary>
        /// Entfernt den Eintrag für einen Thread aus der ProcessList
        /// </summary>
        /// <param name="ThreadId">Thread</param>

        internal static void RemovePrintProcess(int ThreadId)
        {
            LockProcessList();
            try
            {
                if (_processList.ContainsKey(ThreadId))
                {
                    _processList.Remove(ThreadId);
                }            
            }

            catch (Exception e)
            {
                Utility.LogError(e, "Fehler in RemovePrintProcess.", Utility.EventIdEnum.AdvertProcessList);
                throw;
            }
            finally
            {
                ReleaseProcessList();
            }
        }


        /// <summary>
        /// Gibt den Print-Prozess als Objekt zurück.
        /// </summary>
        /// <param name="ThreadId">ManagedId des Threads</param>
        /// <returns><para>NULL: Process ist nicht in der Liste</para>
        /// <para>Sonst den Process als Obekt</para></returns>

        internal static Process GetPrintProcess(int ThreadId)
        {
            // Before InitPrintProcessList has run this returns null instead of locking; the other
            // members lock on the list and need it initialized.
            if (_processList == null) return null;          // für BP-Aufrufe

            LockProcessList();
            try
            {
                if (!_processList.ContainsKey(ThreadId)) return null;
                return (_processList[ThreadId]);
            }

            catch (Exception e)
            {
                Utility.LogError(e, "Fehler in GetPrintProcess.", Utility.EventIdEnum.AdvertProcessList);
                throw;
            }
            finally
            {
                ReleaseProcessList();
            }
        }


        /// <summary>
        /// Beendet einen Print-Prozess
        /// </summary>
        /// <param name="ThreadId">ManagedThreadId des Threads</param>
        /// <returns><para>true:   Der Prozess wurde beendet</para>
        /// <para>false:  Der Prozess wurde nicht beendet, da nicht in der Liste</para></returns>

        public static bool KillPrintProcess(int ThreadId)
        {
            Process t = GetPrintProcess(ThreadId);       // Process holen
            if (t == null) return false;

            // The kill runs outside the lock, so the list stays usable while the process is being
            // ended.
            BPApplication.KillBpProcess(t, 10, "KillPrintProcess");

            LockProcessList();                                          // die Liste sperren
            try
            {
                // Another thread may have removed the entry since GetPrintProcess; the result is
                // still true because the process was killed.
                if (_processList.ContainsKey(ThreadId))
                {
                    _processList.Remove(ThreadId);
                }

                return true;
            }

            catch (Exception e)
            {
                Utility.LogError(e, "PrintProcessList.KillProcess: Fehler beim Entfernen des Print-Prozesses aus ProcessList.", Utility.EventIdEnum.AdvertProcessList);
                throw;
            }
            finally
            {
                ReleaseProcessList();                                   // Freigeben der Liste
            }
        }


        /// <summary>
        /// Die Process-Liste sperren.
        /// </summary>
        /// <exception cref="Exception">Falls die Liste nicht frei wird</exception>

        private static void LockProcessList()
        {
            // The dictionary itself is the lock object; waiting is capped at 5000 ms, after which
            // an exception is thrown instead of blocking indefinitely.
            if (!Monitor.TryEnter(_processList, 5000))
            {
                Utility.LogError(null, "PrintProcessList ist blockiert!", Utility.EventIdEnum.AdvertProcessList);
                throw new Exception("PrintProcessList ist blockiert!");
            }
        }


        /// <summary>
        /// Die ProcessList wieder freigeben.
        /// </summary>

        private static void ReleaseProcessList()
        {
            Monitor.Exit(_processList);
        }
    }
}
