/*
 * Holds a workflow's triggers, workers and placeholders, tracks unsaved edits, and reads and
 * writes the workflow file. Change detection combines the _hasChanges flag with each child's
 * HasChanges against the snapshot SetOriginalData takes after every load and successful save.
 * Saving writes a temp copy, checks that it deserializes, then swaps it in, keeping the old file
 * aside until the copy succeeds. Loading and saving both go through Semaphor on the static
 * _saveSemaphor, and files ending in .nwfe are handled encrypted with a plugin key.
 */
using BraroTro;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace WorkflowData
{
    [Serializable()]
    public class Workflow : IPlaceholderContainer
    {
        #region Properties

        private bool _active;
        public string RuntimeKey
        {
            get { return _runtimeKey; }
            set { _runtimeKey = value; _hasChanges = true; }
        }
        public string RelatedPlugin
        {
            get { return _relatedPlugin; }
            set { _relatedPlugin = value; _hasChanges = true; }
        }
        public bool SaveCryptic
        {
            get { return _saveCryptic; }
            set { _saveCryptic = value; _hasChanges = true; }
        }

        [XmlIgnore()]
        public bool ProtectedMode
        {
            // wird gesetzt wenn der Workflow aus einem verschlüsselten File geladen wird
            get;
            private set;
        }
        public Guid IdWorkflow { get; set; }
        [XmlIgnore()]
        public string Filename { get; set; }
        [XmlIgnore()]
        public bool IsNew { get; set; }
        string _runtimeKey;
        string _relatedPlugin;
        bool _saveCryptic;

        public List<Trigger> Triggers { get; set; }

        public List<Worker> Workers { get; set; }

        public PlaceholderList Placeholders { get; set; }

        /// <summary>
        /// Flags a change only when the value really differs, unlike the three setters above, which
        /// flag any assignment.
        /// </summary>
        public bool Active
        {
            get
            {
                return _active;
            }
            set
            {
                if (value != _active) _hasChanges = true;
                _active = value;
            }
        }

        #endregion Properties

        #region Ctor

        /// <summary>
        /// RuntimeKey, RelatedPlugin and SaveCryptic are assigned through their setters after
        /// _hasChanges is cleared. A new workflow therefore reports HasChanges() as true until it
        /// is saved.
        /// </summary>
        public Workflow()
        {
            IdWorkflow = Guid.NewGuid();
            Triggers = new List<Trigger>(2);
            Workers = new List<Worker>(5);
            _active = true;
            IsNew = true;
            _hasChanges = false;
            Placeholders = new PlaceholderList();
            _originalPlaceholderCount = 0;
            RuntimeKey = string.Empty;
            RelatedPlugin = string.Empty;
            SaveCryptic = false;
            ProtectedMode = false;
        }

        #endregion Ctor

        #region Public Methods

        /// <summary>
        /// Every added trigger is placed at (0,0) and the workflow is marked changed.
        /// </summary>
        public void AddTrigger(Trigger NewTrigger)
        {
            NewTrigger.Location = new System.Drawing.Point(0, 0);
            Triggers.Add(NewTrigger);
            _hasChanges = true;
        }
        public void RemoveTrigger(Trigger Trigger)
        {
            if (Triggers.Contains(Trigger))
            {
                Triggers.Remove(Trigger);
                _hasChanges = true;
            }
        }

        /// <summary>
        /// Also sets Parent, which XmlIgnore keeps out of the file; LoadWorkflow restores it for
        /// loaded workers.
        /// </summary>
        public void AddWorker(Worker NewWorker)
        {
            NewWorker.Parent = this;
            NewWorker.Location = new System.Drawing.Point(0, 0);
            Workers.Add(NewWorker);
            _hasChanges = true;
        }
        /// <summary>
        /// Removing a worker that is not in the list does nothing and flags no change.
        /// </summary>
        public void RemoveWorker(Worker Worker)
        {
            if (Workers.Contains(Worker))
            {
                Workers.Remove(Worker);
                _hasChanges = true;
            }
        }

        /// <summary>
        /// If the save itself fails, the error is rethrown wrapped with the filename. A failure
        /// before it runs, such as from taking the Semaphor, is only logged with WorkflowSaveError,
        /// and the call returns normally.
        /// </summary>
        public void SaveWorkflow()
        {
            var useOriginalFile = false;
            try
            {
                using (new Semaphor(_saveSemaphor, 4000))
                {
                    try
                    {
                        SaveWorkflowIntern();
                    }
                    catch
                    {
                        useOriginalFile = true;
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                string ErrorMessage = string.Format("Fehler beim Speichern des Workflows: {0}", Filename);
                if (useOriginalFile)
                {
                    throw new Exception(ErrorMessage, ex);
                }
                else
                {
                    Utility.LogMessage(null, ErrorMessage, Utility.LogTypeEnum.Error, Utility.EventIdEnum.WorkflowSaveError); //20010
                }
            }
        }

        /// <summary>
        /// Static, so every Workflow instance and LoadWorkflow use this one lock object.
        /// </summary>
        private static object _saveSemaphor = new object();

        private void SaveWorkflowIntern()
        {
            // For orders.nwfe this gives orders_nwfe_lastsafe.temp and, below,
            // orders_nwfe_original.temp in the same folder. The _nwfe_ part is what
            // TestWorkflowFile uses to pick the encrypted loader.
            string lastSafeFile = $"{System.IO.Path.GetFileNameWithoutExtension(Filename)}_{System.IO.Path.GetExtension(Filename).Replace(".", string.Empty)}_lastsafe.temp";
            lastSafeFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Filename), lastSafeFile);
            string workingFile = $"{System.IO.Path.GetFileNameWithoutExtension(Filename)}_{System.IO.Path.GetExtension(Filename).Replace(".", string.Empty)}_original.temp";
            workingFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Filename), workingFile);
            var SaveOK = false;
            Exception LastException = null;
            // erst einmal in das letzte Sicherheits-File schreiben
            for (int c = 0; c < 5; c++)
            {
                try
                {
                    // Exact, case-sensitive extension test. The encrypted branch throws unless
                    // SaveCryptic is set and RelatedPlugin has a key, and then all five attempts
                    // fail.
                    if (System.IO.Path.GetExtension(Filename) == ".nwfe")
                    {
                        SaveWorkflowEncrypted(lastSafeFile);
                    }
                    else
                    {
                        DataMain.SaveXML(lastSafeFile, this);
                    }
                    // A write counts only once the file reads back. A failed check or an exception
                    // both lead to a 500 ms pause and another try, up to five in all.
                    if (TestWorkflowFile(lastSafeFile))
                    {
                        SaveOK = true;
                        break;
                    }
                }
                catch (Exception ex)
                {
                    LastException = ex;
                }
                System.Threading.Thread.Sleep(500);
            }
            if (SaveOK)
            {
                SaveOK = false;
                // Remembers across retries that the original already sits in workingFile, so a
                // retry neither deletes that backup nor moves again.
                var originalMoved = false;
                for (int c = 0; c < 5; c++)
                {
                    try
                    {
                        if (!originalMoved && System.IO.File.Exists(workingFile)) System.IO.File.Delete(workingFile);
                        if (!originalMoved && System.IO.File.Exists(Filename))
                        {
                            System.IO.File.Move(Filename, workingFile);
                            originalMoved = true;
                            if (!System.IO.File.Exists(workingFile)) throw new Exception("Workflow konnte nicht fehlerfrei gespeichert werden: Kopie der Originaldatei nicht möglich");
                        }

                        // Overwrite is passed only once the original has been moved aside, so a
                        // retry can replace a copy left by an earlier attempt.
                        System.IO.File.Copy(lastSafeFile, Filename, originalMoved);
                        if (!System.IO.File.Exists(Filename)) throw new Exception("Workflow konnte nicht fehlerfrei gespeichert werden: Temporärdatei konnten nicht kopiert werden.");
                        System.IO.File.Delete(lastSafeFile);
                        if (System.IO.File.Exists(workingFile))
                        {
                            System.IO.File.Delete(workingFile);
                        }
                        SaveOK = true;
                    }
                    catch (Exception ex)
                    {
                        // If every attempt fails after the move, the previous content can remain
                        // in the _original.temp file and the new content in the _lastsafe.temp
                        // file.
                        LastException = ex;
                        System.Threading.Thread.Sleep(100);
                        continue;
                    }
                    break;
                }
            }
            if (!SaveOK)
            {
                throw new Exception("Workflow konnte nicht fehlerfrei gespeichert werden: " + Filename, LastException);
            }
            // Reached only after a successful swap. Clearing the flag and taking new snapshots
            // makes HasChanges() false until the next edit.
            IsNew = false;
            _hasChanges = false;
            SetOriginalData();
        }

        public void SaveWorkflowEncrypted(string Filename, string pluginName, string pluginEncodingKey)
        {
            DataMain.SaveDataEncrypted(Filename, this, pluginName, pluginEncodingKey);
        }
        public void SaveWorkflowEncrypted(string Filename)
        {
            // Requires SaveCryptic and a RelatedPlugin. The key is read under Semaphor on
            // DataMain.PluginEncodingKeys, and a missing key throws with the word Lizenz in the
            // message.
            if (SaveCryptic && RelatedPlugin != string.Empty)
            {
                var PluginEncodingKey = string.Empty;
                using (new Semaphor(DataMain.PluginEncodingKeys, 2000))
                {
                    if (!DataMain.PluginEncodingKeys.ContainsKey(RelatedPlugin)) throw new Exception(string.Format("Keine Lizenz für Plugin '{0}' vorhanden", RelatedPlugin));
                    PluginEncodingKey = DataMain.PluginEncodingKeys[RelatedPlugin];
                }
                SaveWorkflowEncrypted(Filename, RelatedPlugin, PluginEncodingKey);
            }
            else
            {
                throw new Exception("Dieser Workflow ist nicht für die verschlüsselte Speicherung vorgesehen");
            }
        }

        public bool TestWorkflowFile(string Filename)
        {
            try
            {
                // Picks the loader by the _nwfe_ marker that SaveWorkflowIntern puts into temp
                // names, not by extension. The loaded object is discarded, so the check only
                // proves the file deserializes.
                if (System.IO.Path.GetFileName(Filename).Contains("_nwfe_"))
                {
                    Workflow wf = (Workflow)DataMain.LoadDataEncrypted(Filename, typeof(Workflow));
                }
                else
                {
                    Workflow wf = (Workflow)DataMain.LoadXML(Filename, typeof(Workflow));
                }
                return true;
            }
            catch (Exception ex)
            {
                Utility.LogError(ex, "Fehler in TestWorkflowFile: " + Filename, Utility.EventIdEnum.WorkflowTestError); //30034
                return false;
            }
        }

        /// <summary>
        /// Checks the workflow's own flag first, then each trigger and worker. It then compares the
        /// placeholder count with the count SetOriginalData stored, which catches added or removed
        /// placeholders, and finally asks Placeholders.HasChanges.
        /// </summary>
        public bool HasChanges()
        {
            if (_hasChanges) return true;
            foreach (var item in Triggers)
            {
                if (item.HasChanges()) return true;
            }
            foreach (var item in Workers)
            {
                if (item.HasChanges()) return true;
            }
            if (Placeholders.Count != _originalPlaceholderCount) return true;
            if (Placeholders.HasChanges()) return true;
            return false;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Calls MakeCopy on every trigger, worker and placeholder and stores the placeholder
        /// count, giving the baseline HasChanges compares against.
        /// </summary>
        private void SetOriginalData()
        {
            foreach (var item in Triggers)
            {
                item.MakeCopy();
            }
            foreach (var item in Workers)
            {
                item.MakeCopy();
            }
            foreach (var item in Placeholders)
            {
                item.MakeCopy();
            }
            _originalPlaceholderCount = Placeholders.Count;
        }

        /// <summary>
        /// Set by the property setters and the add and remove methods; cleared by a successful save
        /// and by LoadWorkflow.
        /// </summary>
        private bool _hasChanges;
        private int _originalPlaceholderCount;

        #endregion Private Methods

        #region Static Methods

        public static Workflow LoadWorkflow(string FileWithPath)
        {
            Workflow workflow = null;
            int retriesOnFailure = 0;
            // Loops until a workflow is loaded. Each failure raises the counter and the sixth one
            // rethrows, so there are at most six attempts with 500 ms pauses between them.
            while (workflow == null)
            {
                try
                {
                    using (new Semaphor(_saveSemaphor, 4000))
                    {
                        if (System.IO.Path.GetExtension(FileWithPath) == ".nwfe")
                        {
                            workflow = (Workflow)DataMain.LoadDataEncrypted(FileWithPath, typeof(Workflow));
                            // The private ProtectedMode setter is reachable here because this is a
                            // static method of Workflow.
                            workflow.ProtectedMode = true;
                        }
                        else
                        {
                            workflow = (Workflow)DataMain.LoadXML(FileWithPath, typeof(Workflow));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An error whose message contains Lizenz ends the load at once with null and
                    // no retry.
                    if (ex.Message.Contains("Lizenz")) return null;
                    retriesOnFailure++;
                    if (retriesOnFailure > 5) throw;
                    System.Threading.Thread.Sleep(500);
                }
            }

            workflow.IsNew = false;
            workflow.Filename = FileWithPath;
            // Deserialization assigns properties through their setters, which sets _hasChanges, so
            // the flag is cleared here before the snapshot is taken.
            workflow._hasChanges = false;
            foreach (var item in workflow.Workers)
            {
                // Parent is marked XmlIgnore, so it is rebuilt here for every loaded worker;
                // triggers get no such link.
                item.Parent = workflow;
            }
            workflow.SetOriginalData();
            return workflow;
        }

        #endregion Static Methods
    }
}
