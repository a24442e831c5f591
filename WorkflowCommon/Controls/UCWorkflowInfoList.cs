/*
 * Holds one UCWorkflowInfo per workflow in a top-down scrolling panel, keyed by the workflow name
 * stored in each control's Tag. SetWorkflowInfo with a full list adds or updates a row for each
 * entry, then drops rows missing from the list. Worker and progress messages are routed to the
 * matching row by name, and rows that are not found are ignored. Selecting a row deselects every
 * other row and raises SetDebugInfo with its name. Row commands are passed on through
 * WorkflowCommand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WorkflowCommon.SignalRClient;
using WorkflowData;

namespace WorkflowCommon.Controls
{
    public partial class UCWorkflowInfoList : UserControl
    {
        public delegate void SetDebugInfoDelegate(string WorkflowName);
        public event SetDebugInfoDelegate SetDebugInfo;

        /// <summary>
        /// Re-raises each row's command with the row that sent it.
        /// </summary>
        public event UCWorkflowInfo.WorkflowCommandDelegate WorkflowCommand;

        public UCWorkflowInfoList()
        {
            InitializeComponent();
            flowLayoutPanel1.FlowDirection = FlowDirection.TopDown;
            flowLayoutPanel1.WrapContents = false;
        }

        public void Clear()
        {
            flowLayoutPanel1.Controls.Clear();
        }

        public void SetWorkflowInfo(WorkflowInfoList data)
        {
            foreach (var workflow in data)
            {
                SetWorkflowInfo(workflow);
            }
            // The loop walks backwards because removing a control shifts the indexes of the
            // controls after it. Controls with a null or empty Tag are kept.
            for(int i=flowLayoutPanel1.Controls.Count-1; i >= 0; i--)
            {
                var ctrl = flowLayoutPanel1.Controls[i];
                if (ctrl.Tag !=null && ctrl.Tag.ToString() != string.Empty)
                { 
                    if (data.FirstOrDefault(x=>x.WorkflowName == ctrl.Tag.ToString()) == null)
                    {
                        flowLayoutPanel1.Controls.Remove(ctrl);
                    }
                }
            }
        }

        public void SetWorkflowInfo(WorkflowInfo workflowInfo)
        {
            var ctrl = SearchPanel(workflowInfo.WorkflowName);
            if (ctrl == null)
            {
                ctrl = new UCWorkflowInfo(workflowInfo);
                ctrl.Tag = workflowInfo.WorkflowName;
                // New rows take the panel width minus 25 pixels, the same margin the resize
                // handler keeps.
                ctrl.Width = flowLayoutPanel1.Width - 25;
                ctrl.ControlSelected += WorkflowInfoCtrl_ControlSelected;
                ctrl.WorkflowCommand += WorkflowInfoCtrl_WorkflowCommand;
                flowLayoutPanel1.Controls.Add(ctrl);
            }
            else
            {
                ctrl.SetWorkflowInfo(workflowInfo);
            }
        }

        private void WorkflowInfoCtrl_WorkflowCommand(UCWorkflowInfo control, string command)
        {
            WorkflowCommand?.Invoke(control, command);
        }

        /// <summary>
        /// Rows other than the sender are set inactive. That setter does not raise ControlSelected
        /// again.
        /// </summary>
        private void WorkflowInfoCtrl_ControlSelected(UCWorkflowInfo control)
        {
            foreach (var item in flowLayoutPanel1.Controls)
            {
                var ctrl = item as UCWorkflowInfo;
                if (ctrl != null && ctrl!=control)
                {
                    ctrl.IsActiveControl = false;
                }
            }

            SetDebugInfo?.Invoke(control.WorkflowName);
        }

        /// <summary>
        /// Returns the first control whose Tag equals the name, or null when there is none.
        /// </summary>
        private UCWorkflowInfo SearchPanel(string workflowName)
        {
            foreach (var item in flowLayoutPanel1.Controls)
            {
                var ctrl = item as Control;
                if (ctrl.Tag != null && ctrl.Tag.ToString() == workflowName)
                {
                    return ctrl as UCWorkflowInfo;
                }
            }
            return null;
        }

        internal void SetWorkerInfo(WorkerMessageData data)
        {
            var ctrl = SearchPanel(data.WorkflowName);
            if (ctrl != null)
            {
                // The message Text becomes the worker name shown on the row.
                ctrl.SetWorkerInfo(data.Text);
            }
        }

        internal void SetProgressInfo(ProgressMessageData data)
        {
            if (data == null)
            {
                return;
            }
            // Errors while updating a row are written to debug output and not rethrown.
            try
            {
                var ctrl = SearchPanel(data.WorkflowName);
                ctrl?.SetProgressInfo(data);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message+"\r\n"+ex.StackTrace);
            }
        }

        private void flowLayoutPanel1_Resize(object sender, EventArgs e)
        {
            foreach (var item in flowLayoutPanel1.Controls)
            {
                var ctrl = item as Control;
                // Widths are changed only while the panel is wider than 25 pixels, so rows never
                // get a zero or negative width.
                if (flowLayoutPanel1.Width > 25)
                {
                    ctrl.Width = flowLayoutPanel1.Width - 25;
                }

            }
        }
    }
}
