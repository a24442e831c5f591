/*
 * Plain data holders for a workflow's runtime status and its triggers, with WorkflowInfoList as a
 * named list of them.
 */
using System;
using System.Collections.Generic;

namespace WorkflowData
{
    public class WorkflowInfo
    {
        #region Properties

        public string WorkflowName { get; set; }
        public bool IsInThreadList { get; set; }
        public bool Active { get; set; }
        public bool IsRunning { get; set; }
        public DateTime? DateAbord { get; set; }
        public List<TriggerInfo> TriggerList { get; set; }
        #endregion Properties

        /// <summary>
        /// Defaults to inactive and not running, with no abort date and an empty trigger list, so
        /// TriggerList is not null after construction.
        /// </summary>
        public WorkflowInfo()
        {
            WorkflowName = string.Empty;
            IsInThreadList = false;
            Active = false;
            IsRunning = false;
            DateAbord = null;
            TriggerList = new List<WorkflowData.TriggerInfo>();

        }

        public WorkflowInfo(string workflowName) : this()
        {
            WorkflowName = workflowName;
        }
    }

    public class WorkflowInfoList : List<WorkflowInfo>
    {
        public WorkflowInfoList() : base()
        {
        }
    }

    public class TriggerInfo
    {
        #region Properties

        public string TriggerName { get; set; }
        public bool Active { get; set; }
        public DateTime NextExecution { get; set; }
        public string LastRunningInfo { get; set; }
        public DateTime LastExecution { get; set; }
        public DateTime LastStartTime { get; set; }
        #endregion Properties

        /// <summary>
        /// Leaves TriggerName and LastRunningInfo null and the three DateTime values at
        /// DateTime.MinValue.
        /// </summary>
        public TriggerInfo()
        {
        }

        public TriggerInfo(string triggerName) : this()
        {
            TriggerName = triggerName;
        }
    }

}
