/*
 * Collects the placeholders named in workflow (*.nwf*) and work-form (*.wfo*) files below the
 * working directory into one list keyed by name, ignoring case, and records which files use each
 * one. It also stores the list as Placeholders.xml and turns bracketed names into values.
 * ScanWorkflows clears each entry's source list, walks the directory tree and merges every file's
 * placeholders through GetPlaceholders, which flags type conflicts. Load and Save both finish with
 * SetOriginalData, so each entry's copy matches what is on disk. HasChanges returns true as soon
 * as any entry's own HasChanges does.
 */
using BraroTro;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WorkflowData
{
    [Serializable()]
    public class PlaceholderList : List<Placeholder>
    {
        /// <summary>
        /// Workflows, die bereits registierten OLE-Events enthalten
        /// </summary>
        public Lookup<string, DateTime> RegisteredWorkflows { get; set; }

        /// <summary>
        /// Starts an empty list. Load returns one of these when there is no saved file.
        /// </summary>
        public PlaceholderList()
            : base()
        {
        }

        /// <summary>
        /// Alle Workflow Dateien lesen und Platzhalter daraus erzeugen
        /// </summary>
        public void ScanWorkflows()
        {
            // With no working directory nothing is scanned, and existing source lists are left as
            // they are.
            if (Settings.WorkingDirectory == string.Empty)
                return;

            // Only the source lists are cleared; the entries stay. A name no longer found in any
            // file keeps its Description and Value but ends up with zero sources. An entry with
            // zero sources takes its types from the next file that names it.
            foreach (Placeholder plhData in this)
            {
                plhData.SourceFiles.Clear();
            }

            Utility.LogMessage(null, string.Format("Start ScanWorkflows: {0}", Settings.WorkingDirectory), Utility.LogTypeEnum.Debug, Utility.EventIdEnum.LogExpertOutputLevel4);
            ScanWorkflows(Settings.WorkingDirectory);
            Utility.LogMessage(null, "ScanWorkflows abgeschlossen", Utility.LogTypeEnum.Debug, Utility.EventIdEnum.LogExpertOutputLevel4);
        }

        /// <summary>
        /// Handles this directory's workflow files, then its work-form files, then recurses into
        /// each subdirectory depth first. A failure while reading one file is logged and that file
        /// is skipped. An exception from listing a directory is not caught here and ends the scan.
        /// </summary>
        private void ScanWorkflows(string directory)
        {
            foreach (string WorkflowFile in Directory.GetFiles(directory, "*.nwf*"))
            {
                try
                {
                    Utility.LogMessage(null, string.Format("ScanWorkflows / LoadFile: {0}", WorkflowFile), Utility.LogTypeEnum.Debug, Utility.EventIdEnum.LogExpertOutputLevel4);
                    Workflow wf = Workflow.LoadWorkflow(WorkflowFile);
                    // A null workflow adds nothing. A null work form below would throw inside the
                    // try and be logged instead.
                    if (wf != null)
                        GetPlaceholders(wf.Placeholders, Path.GetFileName(WorkflowFile));

                }
                catch (Exception exc)
                {
                    Utility.LogError(exc, string.Format("Fehler beim Lesen der Placeholder aus File: {0}", WorkflowFile),  Utility.EventIdEnum.LogError);
                }
            }

            foreach (string WorkFormFile in Directory.GetFiles(directory, "*.wfo*"))
            {
                try
                {
                    Utility.LogMessage(null, string.Format("ScanWorkflows / LoadFile: {0}", WorkFormFile), Utility.LogTypeEnum.Debug, Utility.EventIdEnum.LogExpertOutputLevel4);
                    WorkForm wf = WorkForm.LoadWorkForm(WorkFormFile);
                    // Only the bare file name is recorded, so files with the same name in
                    // different subdirectories give identical source names.
                    GetPlaceholders(wf.Placeholders, Path.GetFileName(WorkFormFile));
                }
                catch (Exception exc)
                {
                    Utility.LogError(exc, string.Format("Fehler beim Lesen der Placeholder aus File: {0}", WorkFormFile),  Utility.EventIdEnum.LogError);
                }
            }

            foreach (string subDir in Directory.GetDirectories(directory))
                ScanWorkflows(subDir);
        }


        /// <summary>
        /// Alle Platzhalter aus der gelesenen Datei durchlaufen
        /// </summary>
        /// <param name="placeholders"></param>
        /// <param name="Filename"></param>
        private void GetPlaceholders(PlaceholderList placeholders, string Filename)
        {
            // Merges one file's placeholders into this list; Filename is the bare name used for
            // the source record.
            foreach (Placeholder plhFile in placeholders)
            {
                // Linear search for each placeholder, with case ignored. "Kunde" and "KUNDE" merge
                // into one entry, which keeps the spelling seen first.
                Placeholder plh = this.FirstOrDefault(x => x.Name.Equals(plhFile.Name, StringComparison.InvariantCultureIgnoreCase));
                if (plh == null)
                {
                    // A new entry copies the file's type information but gets an empty Description
                    // and Value. The file's own description is stored in the source record.
                    Placeholder newPlh = new Placeholder();
                    newPlh.Name = plhFile.Name;
                    newPlh.PlaceholderType = plhFile.PlaceholderType;
                    newPlh.FixedDataType = plhFile.FixedDataType;
                    newPlh.Description = string.Empty;
                    newPlh.Value = string.Empty;
                    newPlh.SourceFiles.Add(new PlaceholderSource(Filename, plhFile.Description));
                    this.Add(newPlh);
                }
                else
                {
                    string desc;
                    // If a file in this scan already added a source, the types are compared. If
                    // not (for example an entry loaded from Placeholders.xml whose list
                    // ScanWorkflows just cleared), this file's types overwrite the stored ones.
                    if (plh.SourceFiles.Count > 0)
                    {
                        // Example: file A declares X as FixedValue and file B uses another type.
                        // B's source gets the warning text instead of its description, and X is
                        // marked Conflict. Nothing in this class sets Conflict back to false.
                        if (plh.PlaceholderType != plhFile.PlaceholderType)
                        {
                            desc = "Achtung: Unterschiedlicher Platzhalter Typ!";
                            plh.Conflict = true;
                        }
                        else if (plh.PlaceholderType == PlaceholderTypeEnum.FixedValue && plh.FixedDataType != plhFile.FixedDataType)
                        {
                            // Data types are compared only for FixedValue placeholders; for other
                            // types a different FixedDataType is accepted silently.
                            desc = "Achtung: Unterschiedlicher Datentyp!";
                            plh.Conflict = true;
                        }
                        else
                            desc = plhFile.Description;
                    }
                    else
                    {
                        plh.PlaceholderType = plhFile.PlaceholderType;
                        plh.FixedDataType = plhFile.FixedDataType;
                        desc = plhFile.Description;
                    }
                    // Every occurrence adds a source, conflicting ones included. A name used twice
                    // in one file gives two sources from that file.
                    plh.SourceFiles.Add(new PlaceholderSource(Filename, desc));
                }
            }
        }

        /// <summary>
        /// Platzhalter laden
        /// </summary>
        /// <returns></returns>
        public static PlaceholderList Load()
        {
            // An empty working directory or a missing file gives a fresh empty list. Errors thrown
            // by LoadXML are not caught here.
            if (Settings.WorkingDirectory == string.Empty || !File.Exists(GetFilename()))
            {
                return new PlaceholderList();
            }
            else
            {
                PlaceholderList list = (WorkflowData.PlaceholderList)DataMain.LoadXML(GetFilename(), typeof(PlaceholderList));
                // Takes each entry's copy right after reading, so the copies reflect the loaded
                // state.
                list.SetOriginalData();
                return list;
            }

        }

        private static string GetFilename()
        {
            // Always the top level of the working directory, never one of the scanned
            // subdirectories.
            return Path.Combine(Settings.WorkingDirectory, "Placeholders.xml");
        }

        /// <summary>
        /// Platzhalter speichern
        /// </summary>
        public void Save()
        {
            // With no working directory, Save does nothing and the copies are not refreshed
            // either.
            if (Settings.WorkingDirectory == string.Empty)
                return;

            DataMain.SaveXML(GetFilename(), this);
            // Runs only after SaveXML returns; if writing throws, the copies keep their earlier
            // state.
            SetOriginalData();
        }

        private void SetOriginalData()
        {
            foreach (Placeholder plh in this)
            {
                plh.MakeCopy();
            }
        }

        /// <summary>
        /// Prüfen, ob sich Platzhalter geändert haben
        /// </summary>
        /// <returns></returns>
        public bool HasChanges()
        {
            // Stops at the first changed entry. An empty list reports no changes.
            foreach (Placeholder item in this)
            {
                if (item.HasChanges())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Platzhalterwert anhand des Platzhalterbezeichners zurückgeben
        /// </summary>
        /// <param name="placeholderName"></param>
        /// <returns></returns>
        public string GetPlaceholderValue(string placeholderName)
        {
            // Text that does not start with "[" is returned unchanged. An unknown bracketed name
            // comes back with its brackets. Examples: "[Kunde]" looks up Kunde, ignoring case, and
            // returns its Value; "Kunde" is returned as is; "[Unbekannt]" is returned as
            // "[Unbekannt]".
            string val = placeholderName;
            if (!placeholderName.StartsWith("["))
                return val;

            //Klammern entfernen
            if (placeholderName.StartsWith("["))
                placeholderName = placeholderName.Substring(1);
            // The closing bracket is optional, so "[Kunde" also resolves to Kunde.
            if (placeholderName.EndsWith("]"))
                placeholderName = placeholderName.Substring(0, placeholderName.Length - 1);

            Placeholder plh = this.FirstOrDefault(x => x.Name.Equals(placeholderName, StringComparison.InvariantCultureIgnoreCase));
            if (plh == null)
                return val;
            else
                return plh.Value;
        }

    }
}
