/*
 * Turns bookmark data from trigger processes into log records and keeps one tab-separated log file
 * for each workflow and trigger. A WorkflowRecordInfoList is built from BookmarkInfo objects, each
 * stamped with the time the list was created. SaveToFile first merges in the records already in
 * that file, then rewrites the whole file. BookmarkInfoSorter orders bookmarks so that entries
 * sharing a main article number sit together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using BraroTro;

using WorkflowData;

namespace WorkflowEngineNS {
    /// <summary>
    /// WorkflowProcessList
    /// </summary>
    public class WorkflowProcessList : List<WorkflowProcess> {

        public WorkflowProcessList() {
        }

        /// <summary>
        /// Compares both names after ToLower, so "A.xml" and "a.XML" count as the same workflow.
        /// </summary>
        public bool WorkflowExists(string Filename) {
            if(Find(x => x.Filename.ToLower() == Filename.ToLower()) != null) {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// WorkflowRecordInfo
    /// </summary>
    public class WorkflowRecordInfo {
        public int ID { get; set; }

        public string Info { get; set; }

        public string ErrorMessage { get; set; }

        public DateTime CreatedDate { get; set; }

        /// <summary>
        /// An ID of -1 marks a record without an ID, which the merge treats as "match by Info
        /// instead".
        /// </summary>
        public WorkflowRecordInfo() {
            Info = string.Empty;
            ID = -1;
            ErrorMessage = string.Empty;
            CreatedDate = DateTime.MinValue;
        }

        public WorkflowRecordInfo(int Id, string Info, string ErrorMessage, DateTime CreatedDate) {
            ID = Id;
            this.Info = Info;
            this.ErrorMessage = ErrorMessage;
            this.CreatedDate = CreatedDate;
        }
    }

    /// <summary>
    /// WorkflowRecordInfoList
    /// </summary>
    public class WorkflowRecordInfoList : List<WorkflowRecordInfo> {

        public WorkflowRecordInfoList(List<BookmarkInfo> BookmarkInfoList) {
            LoadData(BookmarkInfoList);
        }

        private void LoadData(List<BookmarkInfo> BookmarkInfoList) {
            // The time is read once before the loop, so every record in one batch gets the same
            // CreatedDate.
            DateTime now = DateTime.Now;
            foreach(BookmarkInfo info in BookmarkInfoList) {
                WorkflowRecordInfo rec = new WorkflowRecordInfo(info.ID, info.Info, info.ErrorMessage, now);
                Add(rec);
            }
        }

        /// <summary>
        /// Liest eine bestehende Fehlerliste und fügt die noch nicht vorhandenen Einträge in eine aktuelle Liste hinzu
        /// </summary>
        public void LoadAndMergeDataFromFile(String LogFilename) {
            // A missing log file leaves the list as it is.
            if(!File.Exists(LogFilename)) return;

            Encoding enc = Encoding.UTF8;

            using(StreamReader sr = new StreamReader(LogFilename, enc)) {
                while(!sr.EndOfStream) {
                    WorkflowRecordInfo recFile;
                    string[] items = sr.ReadLine().Split('\t');
                    // Lines with fewer than four tab-separated fields are skipped, and any fields
                    // after the fourth are ignored. A date that does not match the exact format
                    // makes ParseExact throw, which stops the whole read.
                    if(items.Length >= 4) {
                        recFile = new WorkflowRecordInfo();
                        recFile.CreatedDate = DateTime.ParseExact(items[0], "yyyy.MM.dd HH:mm:ss", null);
                        recFile.Info = items[1];
                        recFile.ErrorMessage = items[2];
                        recFile.ID = items[3].GetInteger(-1);
                        WorkflowRecordInfo rec = null;
                        // A record from the file is only added if no current record has the same
                        // ID, or the same Info when the file's ID is negative. Current records
                        // win, keeping their new timestamp and message. Example: the list holds ID
                        // 5 and the file holds IDs 5 and 7, so only 7 is appended, after the
                        // current entries.
                        if(recFile.ID >= 0) {
                            rec = Find(x => x.ID == recFile.ID);
                        } else {
                            rec = Find(x => x.Info == recFile.Info);
                        }
                        if(rec == null) {
                            Add(recFile);
                        }
                    }
                }
                sr.Close();
            }
        }

        /// <summary>
        /// The file is merged before it is deleted, so older entries carry over into the rewritten
        /// file. The order of the written fields and the date format match what
        /// LoadAndMergeDataFromFile parses.
        /// </summary>
        public void SaveToFile(string WorkflowFilename, Guid TriggerId) {
            try {
                string filename = GetLogFilename(WorkflowFilename, TriggerId);
                LoadAndMergeDataFromFile(filename);
                if(File.Exists(filename))
                    File.Delete(filename);
                Encoding enc = Encoding.UTF8;
                using(StreamWriter sw = new StreamWriter(filename, false, enc)) {
                    foreach(WorkflowRecordInfo x in this) {
                        sw.WriteLine(string.Format("{0:yyyy.MM.dd HH:mm:ss}\t{1}\t{2}\t{3}", x.CreatedDate, x.Info, x.ErrorMessage, x.ID));
                    }
                    sw.Flush();
                    sw.Close();
                }
            } catch(Exception ex) {
                // Any failure while merging or writing, a date parse error included, is logged as
                // a warning and not rethrown. The log file may then be missing or unchanged.
                Utility.LogError(ex, "Fehler beim Schreiben des Fehlerprotokolls", Utility.EventIdEnum.Warning_30000);
            }
        }

        /// <summary>
        /// Liefert den Namen der Protokolldatei
        /// </summary>
        private static String GetLogFilename(string WorkflowFilename, Guid TriggerId) {
            // For workflow "My Flow.xml", this gives "My_Flow_" followed by the trigger's 32 hex
            // digits (format "N", no hyphens) and ".log", placed in the working directory. Spaces
            // are replaced after the parts are joined.
            return Path.Combine(Settings.WorkingDirectory,
                (Path.GetFileNameWithoutExtension(WorkflowFilename) + "_" + TriggerId.ToString("N") + ".log").Replace(' ', '_'));
        }
    }

    /// <summary>
    /// BookmarkInfo
    /// </summary>
    public class BookmarkInfo {
        public String Info;

        public int ID;

        public string Bookmark;

        public string ErrorMessage;

        // Props are neccessary for sort
        public string ArtNr;

        // Props are neccessary for sort
        public string ArtNrMain;

        public BookmarkInfo() {
        }

        /// <summary>
        /// ArtNr and ArtNrMain come from the process through out parameters, and they are the sort
        /// keys used by BookmarkInfoSorter.
        /// </summary>
        public BookmarkInfo(TriggerProcess proc) {
            Info = proc.GetInfoString();
            ID = proc.GetId();
            Bookmark = proc.GetBookmark();
            ErrorMessage = string.Empty;
            proc.GetArticleOptimizationValues(out ArtNr, out ArtNrMain);
        }
    }

    /// <summary>
    /// BookmarkInfoSorter
    /// </summary>
    public class BookmarkInfoSorter : IComparer<BookmarkInfo> {

        private BookmarkInfoSorterType _sortType;

        public BookmarkInfoSorter(BookmarkInfoSorterType sortType) {
            _sortType = sortType;
        }

        /// <summary>
        /// Each entry is grouped by ArtNrMain, or by its own ArtNr when ArtNrMain is empty. Inside
        /// a group, an entry without ArtNrMain sorts after the ones that have it. Example: A (ArtNr
        /// "100", ArtNrMain empty) and B (ArtNr "101", ArtNrMain "100") both group under "100", so
        /// A gets 1 and sorts after B.
        /// </summary>
        public int Compare(BookmarkInfo x, BookmarkInfo y) {
            if(x.ArtNrMain == string.Empty && y.ArtNrMain == string.Empty) return x.ArtNr.CompareTo(y.ArtNr);
            string gx = x.ArtNrMain == string.Empty ? x.ArtNr : x.ArtNrMain;
            string gy = y.ArtNrMain == string.Empty ? y.ArtNr : y.ArtNrMain;
            int g = string.Compare(gx, gy);
            if(g != 0) { return g; }
            if(x.ArtNrMain == string.Empty) { return 1; }
            if(y.ArtNrMain == string.Empty) { return -1; }
            return x.ArtNr.CompareTo(y.ArtNr);
        }
    }
}
