/*
 * Shows one workflow as a row: an active icon, the name, a status icon, the current trigger and
 * worker, progress and percent, a settings button and an expand button that opens a grid of the
 * workflow's triggers. The owner pushes a WorkflowInfo through SetWorkflowInfo, then streams
 * SetWorkerInfo and SetProgressInfo updates. Those calls share _actTrigger, _actWorker and
 * _startTime, which together make up the trigger label. Clicking the row toggles IsActiveControl,
 * and only selection raises ControlSelected. The settings button raises WorkflowCommand with
 * "settings", and the status icon raises it with "break".
 */
using System;
using System.Windows.Forms;
using WorkflowData;
using WorkflowCommon.SignalRClient;
using WorkflowCommon.Properties;
using System.Drawing;

namespace WorkflowCommon.Controls
{
    public partial class UCWorkflowInfo : UserControl
    {
        public delegate void ControlSelectedDelegate(UCWorkflowInfo control);
        public event ControlSelectedDelegate ControlSelected;

        public delegate void WorkflowCommandDelegate(UCWorkflowInfo control, string command);
        public event WorkflowCommandDelegate WorkflowCommand;

        /// <summary>
        /// True shows only the header row; the constructor sets it, so a new control starts
        /// collapsed.
        /// </summary>
        private bool _isMinimized;
        private bool _isActiveControl;
        private WorkflowInfo _workflowInfo;
        private string _actTrigger, _actWorker;
        private DateTime? _startTime;

        #region -- ctor --
        public UCWorkflowInfo()
        {
            InitializeComponent();
            lblWorkflowName.Text = string.Empty;
            lblTriggerName.Text = string.Empty;
            lblProgress.Text = string.Empty;
            lblPercent.Text = string.Empty;
            this._actTrigger = string.Empty;
            this._actWorker = string.Empty;

            // SetSize below reads this flag, so it must be set first.
            _isMinimized = true;
            _startTime = null;

            SetSize();
        }

        /// <summary>
        /// The default constructor runs first, so the labels are cleared before the name and the
        /// empty trigger text are written.
        /// </summary>
        public UCWorkflowInfo(string WorkflowName)
            : this()
        {
            lblWorkflowName.Text = WorkflowName;
            SetTriggerWorkerInfo();
        }

        /// <summary>
        /// The chain runs the default constructor, then the name constructor, then this body.
        /// </summary>
        public UCWorkflowInfo(WorkflowInfo workflowInfo)
            : this(workflowInfo.WorkflowName)
        {
            this.SetWorkflowInfo(workflowInfo);
        }
        #endregion

        #region -- set info --
        /// <summary>
        /// Only the first matching status branch applies: running, then aborted, then in the thread
        /// list, else no icon.
        /// </summary>
        internal void SetWorkflowInfo(WorkflowInfo workflowInfo)
        {
            _workflowInfo = workflowInfo;
            if (_workflowInfo.Active)
            {
                picActive.Image = Resources.tbOk;
            }
            else
            {
                picActive.Image = Resources.tbAbbruch;
            }
            if (_workflowInfo.IsRunning)
            {
                picStatus.Image = Resources.tbStart;
            }
            else if (_workflowInfo.DateAbord.HasValue)
            {
                picStatus.Image = Resources.Status_Aborded;
            }

            else if (_workflowInfo.IsInThreadList)
            {
                picStatus.Image = Resources.Status_InThreadList;
            }

            else
            {
                picStatus.Image = null;
            }

            bindingSource1.DataSource = _workflowInfo.TriggerList;
            // Refresh makes the grid redraw when the same list instance is assigned again with
            // changed contents.
            bindingSource1.CurrencyManager.Refresh();

            // The grid is sized to fit its rows at 23 pixels each, plus the header and 5. With 3
            // triggers and a 23-pixel header: 69 + 23 + 5 = 97. With no triggers the result is
            // raised to the 47-pixel floor.
            int height = (_workflowInfo.TriggerList.Count * 23) + dgvTrigger.ColumnHeadersHeight + 5;
            if (height < 47)
            {
                height = 47;
            }
            dgvTrigger.Height = height;

            // Recomputes the control height, since the grid height may have changed while
            // expanded.
            SetSize();
        }

        internal void SetWorkerInfo(string workerName)
        {
            _actWorker = workerName;
            SetTriggerWorkerInfo();
        }

        /// <summary>
        /// A null _startTime formats as an empty string, so the Start line stays blank until a
        /// progress message brings a time.
        /// </summary>
        private void SetTriggerWorkerInfo()
        {
            lblTriggerName.Text = string.Format("Trigger: {0}\r\nWorker: {1}\r\nStart: {2:dd.MM.yyyy HH:mm:ss}", _actTrigger, _actWorker, _startTime);
        }

        internal void SetProgressInfo(ProgressMessageData data)
        {
            string duration = string.Empty;
            // The trigger label is rebuilt only when the start time or trigger name changes.
            // Otherwise it stays as it is.
            if (_startTime != data.StartTime || _actTrigger != data.TriggerName)
            {
                _startTime = data.StartTime;
                _actTrigger = data.TriggerName;
                SetTriggerWorkerInfo();
            }

            if (data.StartTime != null)
            {
                // Duration is the local clock minus the start time, so it grows with each progress
                // message.
                duration = (DateTime.Now - (DateTime)data.StartTime).ToString(@"hh\:mm\:ss");
            }
            lblProgress.Text = string.Format("{0}/{1}\r\n{2}", data.Progress, data.MaxValue, duration);
            lblPercent.Text = string.Format("{0}%", CalcPercent(data.Progress, data.MaxValue));
        }

        /// <summary>
        /// A maxValue of 0 gives 0, and a progress at or above the maximum is clamped to 100.
        /// Otherwise integer division truncates: 7 of 9 gives 700 / 9 = 77.
        /// </summary>
        private int CalcPercent(int progress, int maxValue)
        {
            if (maxValue == 0)
            {
                return 0;
            }
            if (progress >= maxValue)
            {
                return 100;
            }
            int value = (100 * progress) / maxValue;
            return value;
        }
        #endregion

        #region -- Events --
        private void btnShowHide_Click(object sender, EventArgs e)
        {
            _isMinimized = !_isMinimized;
            SetSize();
        }

        /// <summary>
        /// Collapsed, the height is the 42-pixel header panel. Expanded, it reaches 3 pixels below
        /// the grid: with the grid at top 45 and height 97, that is 145.
        /// </summary>
        private void SetSize()
        {
            if (_isMinimized)
            {
                this.Height = tableLayoutPanel1.Height;
                btnShowHide.Image = Resources.detail_show;
            }
            else
            {
                this.Height = dgvTrigger.Top + dgvTrigger.Height + 3;
                btnShowHide.Image = Resources.detail_hide;
            }
        }

        private void UCWorkflowInfo_Load(object sender, EventArgs e)
        {
            SetSize();
        }

        private void UCWorkflowInfo_Paint(object sender, PaintEventArgs e)
        {
            var graph = e.Graphics;
        }

        private void UCWorkflowInfo_Click(object sender, EventArgs e)
        {
            IsActiveControl = !IsActiveControl;
            SetBackgroundColor();
        }

        /// <summary>
        /// Setting true raises ControlSelected. Setting false does not, so the list can clear other
        /// rows without a chain of events.
        /// </summary>
        public bool IsActiveControl
        {
            get { return _isActiveControl; }
            set {
                _isActiveControl = value;
                if (_isActiveControl)
                {
                    ControlSelected?.Invoke(this);
                }
                SetBackgroundColor();
            }
        }

        private void SetBackgroundColor()
        {
            this.BackColor= (_isActiveControl) ? Color.YellowGreen : Color.White;
        }

        private void btnWorkflow_Click(object sender, EventArgs e)
        {
            WorkflowCommand?.Invoke(this, "settings");
        }

        /// <summary>
        /// With no status image, the click behaves like a row click. With an image, it only asks to
        /// cancel when the workflow is running.
        /// </summary>
        private void picStatus_Click(object sender, EventArgs e)
        {
            if (!(sender is PictureBox) || (sender as PictureBox).Image == null)
            {
                IsActiveControl = !IsActiveControl;
                SetBackgroundColor();
                return;
            }
            if (_workflowInfo.IsRunning)
            {
                if (MessageBox.Show("Möchten sie die aktuelle Ausführung abbrechen?", "Abbrechen", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                    WorkflowCommand?.Invoke(this, "break");
                }
            }
        }
        #endregion

        public string WorkflowName
        {
            get { return this.lblWorkflowName.Text; }
            set { this.lblWorkflowName.Text = value; }
        }
    }
}
