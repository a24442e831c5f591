/*
 * Represents a workflow step whose public properties are stored with its workflow, plus error and
 * update counters set at run time. LastErrorMessage is cleaned on every assignment. WriteErrorInfo
 * saves only the error fields by reloading the workflow file, copying them onto the worker with
 * the same IdWorker and saving again. Parent is excluded from XML and is set by Workflow.AddWorker
 * and Workflow.LoadWorkflow.
 */
using BraroTro;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace WorkflowData
{
    [Serializable()]
    public class Worker : BaseData, IWorkflowElement
    {
        #region Properties

        [XmlIgnore()]
        public Workflow Parent { get; internal set; }

        public Guid IdWorker { get; set; }
        public Guid IdNextElement { get; set; }
        public string Title { get; set; }
        public string InputElement { get; set; }
        public string Connection { get; set; }
        public DataTypeEnum InputElementType { get; set; }

        public FileTypeEnum FileType { get; set; }

        public string Script { get; set; }

        public bool ContinueInCaseOfError { get; set; }

        public System.Drawing.Point Location { get; set; }
        public System.Drawing.Size Size { get; set; }

        public WorkflowElementTypeEnum ElementType => WorkflowElementTypeEnum.Worker;

        public List<string> AdditionalTables { get; set; }

        public DateTime? LastErrorTime { get; set; }

        public string LastErrorMessage
        {
            get => _lastErrorMessage;
            set
            {
                _lastErrorMessage = RemoveInvalidCharacter(value, '_');
            }
        }
        private string _lastErrorMessage;

        /// <summary>
        /// Replaces each control character except line feed and carriage return with the given
        /// character; null and empty are returned as is. Example: a, tab, b, NUL, c becomes a_b_c.
        /// </summary>
        private string RemoveInvalidCharacter(string value, char replace)
        {
            if (value == null || value == string.Empty) return value;
            StringBuilder result = new StringBuilder(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                if (Char.IsControl(value[i]) && value[i] != '\n' && value[i] != '\r')
                {
                    result.Append(replace);
                }
                else
                {
                    result.Append(value[i]);
                }
            }

            return result.ToString();
        }

        public int ErrorCount { get; set; }

        public int UpdateCount { get; set; }

        #endregion Properties

        #region Ctor

        public Worker()
        {
            IdWorker = Guid.NewGuid();
            IdNextElement = Guid.Empty;
            Title = string.Empty;
            InputElement = string.Empty;
            Connection = string.Empty;
            Script = string.Empty;
            AdditionalTables = new List<string>(2);
            InputElementType = DataTypeEnum.NextTable;
            FileType = FileTypeEnum.CSV;

            LastErrorTime = null;
            LastErrorMessage = string.Empty;
            ErrorCount = 0;
            UpdateCount = 0;
        }

        #endregion Ctor

        #region Public Methods

        public void WriteErrorInfo(string Filename)
        {
            try
            {
                // Reloads the file instead of saving this instance, so only the error fields
                // change and the rest of the stored workflow stays as on disk. If no stored worker
                // has this IdWorker, worker is null and the next line throws, which the catch
                // logs.
                var wf = Workflow.LoadWorkflow(Filename);
                if (wf != null)
                {
                    var worker = wf.Workers.FirstOrDefault(x => x.IdWorker == IdWorker);
                    worker.ErrorCount = ErrorCount;
                    if (LastErrorTime.HasValue)
                    {
                        // Drops the sub-second part, so 12:30:45.678 is stored as 12:30:45; the
                        // new DateTime has DateTimeKind.Unspecified.
                        DateTime info = new DateTime(LastErrorTime.Value.Year, LastErrorTime.Value.Month, LastErrorTime.Value.Day,
                            LastErrorTime.Value.Hour, LastErrorTime.Value.Minute, LastErrorTime.Value.Second);
                        worker.LastErrorTime = info;
                    }
                    worker.LastErrorMessage = LastErrorMessage;
                    worker.UpdateCount = UpdateCount;
                    wf.SaveWorkflow();
                }
            }
            catch (Exception ex)
            {
                // Load and save failures are logged here, not rethrown.
                Utility.LogError(ex, "Fehler beim Speichern von Worker Error Info", Utility.EventIdEnum.StateSaveError);
            }

        }

        #endregion Public Methods
    }


}
