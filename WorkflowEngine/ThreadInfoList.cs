/*
 * Tracks a script thread together with the process object it runs, which is either a
 * WorkflowProcess or a MobileFormProcess. Each constructor sets exactly one of the two and leaves
 * the other null. Every property and method then forwards to whichever one is set, checking the
 * workflow first. When neither is set, getters return neutral values and setters do nothing.
 * ThreadInfoList is a plain list of these entries.
 */
using System;
using System.Collections.Generic;
using System.Threading;

//---------------------------------------------------------
//
// This class save the thread and his current state
//
//---------------------------------------------------------

namespace WorkflowEngineNS
{
	internal class ThreadInfo
	{
		public Thread WorkflowThread { get; set; }

		public DateTime StartTime { get; set; }

		public WorkflowProcess RunningWorkflow { get; set; }

		public MobileFormProcess RunningMobileForm { get; set; }

		/// <summary>
		/// Reads and writes the running flag on the wrapped process. With no process attached it
		/// reads false, and a write is ignored.
		/// </summary>
		public bool IsRunning
		{
			get
			{
				if (this.RunningWorkflow != null)
				{ return this.RunningWorkflow.IsRunning; }

				if (this.RunningMobileForm != null)
				{ return this.RunningMobileForm.IsRunning; }

				return false;
			}
			set
			{
				if (this.RunningWorkflow != null)
				{
					this.RunningWorkflow.IsRunning = value;
				}
				else if (this.RunningMobileForm != null)
				{
					this.RunningMobileForm.IsRunning = value;
				}
			}
		}

		public bool IsExecuting
		{
			get
			{
				if (this.RunningWorkflow != null)
				{ return this.RunningWorkflow.IsScriptExecuting; }

				if (this.RunningMobileForm != null)
				{ return this.RunningMobileForm.IsScriptExecuting; }

				return false;
			}
		}

		public string Filename
		{
			get
			{
				if (this.RunningWorkflow != null)
				{ return this.RunningWorkflow.Filename; }

				if (this.RunningMobileForm != null)
				{ return this.RunningMobileForm.Filename; }

				return string.Empty;
			}
		}

		public DateTime? DateAbord
		{
			get
			{
				if (this.RunningWorkflow != null)
				{ return this.RunningWorkflow.DateAbord; }

				if (this.RunningMobileForm != null)
				{ return this.RunningMobileForm.DateAbord; }

				return null;
			}
			set
			{
				if (this.RunningWorkflow != null)
				{
					this.RunningWorkflow.DateAbord = value;
				}
				else if (this.RunningMobileForm != null)
				{
					this.RunningMobileForm.DateAbord = value;
				}
			}
		}

		public DateTime DebugInfoLogTime
		{
			get
			{
				if (this.RunningWorkflow != null)
				{ return this.RunningWorkflow.DebugInfoLogTime; }

				if (this.RunningMobileForm != null)
				{ return this.RunningMobileForm.DebugInfoLogTime; }

				// Without a process the value is one day before the current time, not a default
				// DateTime.
				return DateTime.Now.AddDays(-1);
			}
		}

		public ThreadInfo(Thread WorkflowThread, WorkflowProcess RunningWorkflow)
		{
			this.WorkflowThread = WorkflowThread;
			// StartTime records when this entry is created, not when the thread begins running.
			this.StartTime = DateTime.Now;
			this.RunningWorkflow = RunningWorkflow;
			this.RunningMobileForm = null;
		}

		public ThreadInfo(Thread MobileFormThread, MobileFormProcess RunningMobileForm)
		{
			this.WorkflowThread = MobileFormThread;
			this.StartTime = DateTime.Now;
			this.RunningWorkflow = null;
			this.RunningMobileForm = RunningMobileForm;
		}

		/// <summary>
		/// Passes cancellation to the workflow's CancelWorkflow or to the mobile form's
		/// CancelScript. Nothing happens when neither is set.
		/// </summary>
		public void CancelScript()
		{
			if (this.RunningWorkflow != null)
			{
				this.RunningWorkflow.CancelWorkflow();
			}
			else if (this.RunningMobileForm != null)
			{
				this.RunningMobileForm.CancelScript();
			}
		}

		/// <summary>
		/// The message comes from the wrapped process. With neither process set, the message is
		/// empty and no timeout is reported.
		/// </summary>
		public bool IsExecutionTimeout(out string message)
		{
			if (this.RunningWorkflow != null)
			{ return this.RunningWorkflow.IsExecutionTimeout(out message); }

			if (this.RunningMobileForm != null)
			{ return this.RunningMobileForm.IsExecutionTimeout(out message); }

			message = string.Empty;
			return false;
		}

		public string GetDebugInfo()
		{
			if (this.RunningWorkflow != null)
			{ return this.RunningWorkflow.GetDebugInfo(); }
			if (this.RunningMobileForm != null)
			{ return this.RunningMobileForm.GetDebugInfo(); }

			return string.Empty;
		}
	}

	internal class ThreadInfoList : List<ThreadInfo>
	{

	}
}
