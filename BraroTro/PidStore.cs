using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;


namespace BraroTro
{
    [Serializable]
    public class PidStore
    {
        public static string ServiceUniqueId = string.Empty;

        public int PID { get; set; }

        public DateTime CreationTime { get; set; }

        public PidStore()
        {
            CreationTime = DateTime.Now;
        }

        public PidStore(int PID)
        {
            this.PID = PID;
            CreationTime = DateTime.Now;
        }

        public static string GetFilename()
        {
            string combinedId;
            if (Assembly.GetEntryAssembly() != null)
            {
                combinedId = $"{Assembly.GetEntryAssembly().GetName().Name}PidList{ServiceUniqueId}.xml";
            }
            else
            {
                combinedId = $"{Assembly.GetExecutingAssembly().GetName().Name}PidList{ServiceUniqueId}.xml";
            }

            return Path.Combine(Path.GetTempPath(), combinedId);
        }

        public static void SavePID(int pid)
        {
            try
            {
                string filename = GetFilename();
                PidStoreList pidList = new PidStoreList();

                if (File.Exists(filename))
                {
                    object obj = Utility.LoadXML(filename, pidList.GetType());
                    if (obj != null)
                    {
                        pidList = (PidStoreList)obj;
                    }
                }

                pidList.Add(new PidStore(pid));
                pidList.Save();
            }
            catch (Exception ex)
            {
                Utility.LogError(ex, "Fehler beim Speichern der PID Liste", Utility.EventIdEnum.Error_Standard);
            }
        }

        public static void RemovePID(int pid)
        {
            string filename = GetFilename();
            PidStoreList pidList = new PidStoreList();
            object obj = null;
            if (File.Exists(filename))
            {
                obj = Utility.LoadXML(filename, pidList.GetType());
            }
            if (obj == null)
            {
                return;
            }
            pidList = (PidStoreList)obj;

            PidStore pidStore = pidList.FirstOrDefault(x => x.PID == pid);
            if (pidStore != null)
            {
                pidList.Remove(pidStore);
                pidList.Save();
            }
        }

        public static PidStoreList GetPidList()
        {
            try
            {
                string filename = GetFilename();
                PidStoreList pidList = new PidStoreList();

                if (File.Exists(filename))
                {
                    object obj = Utility.LoadXML(filename, pidList.GetType());
                    if (obj != null)
                    {
                        pidList = (PidStoreList)obj;
                    }
                }

                return pidList;
            }
            catch (Exception ex)
            {
                Utility.LogError(ex, "Fehler beim Laden der PID Liste", Utility.EventIdEnum.Error_Standard);
                return new PidStoreList();
            }
        }

        private static void FindAndKillProcess(PidStore pid)
        {
            foreach (Process proc in Process.GetProcessesByName("BpNexT"))
            {
                try
                {
                    if (proc.Id == pid.PID)
                    { // PID found

                        // If the system shutdown is later than the creation time of this PID, the PID can be removed, otherwise kill it
                        DateTime lastShutdown = Utility.GetLastSystemShutdown();
                        if (pid.CreationTime > lastShutdown)
                        {
                            proc.Kill();
                            Utility.LogMessage(null, $"Büro+ Prozess mit ID = {pid.PID} wird abgeschossen.", Utility.LogTypeEnum.Warning);
                        }
                        break;
                    }
                }
                catch (Exception ex)
                {
                    Utility.LogError(ex, $"Fehler beim Abschiessen von Prozess mit ID = {pid.PID}", Utility.EventIdEnum.Error_Standard);
                }
            }
        }

        public static void FindAndKillAllProcesses()
        {
            PidStoreList pidList = PidStore.GetPidList();
            foreach (PidStore pid in pidList)
            {
                FindAndKillProcess(pid);
            }

            // Alle PIDs werden als "beendet" angesehen
            string filename = GetFilename();
            try
            {
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }
            }
            catch (Exception ex)
            {
                Utility.LogError(ex, $"Fehler beim Löschen der PID Liste: {filename}", Utility.EventIdEnum.Error_Standard);
            }
        }
    }
}
