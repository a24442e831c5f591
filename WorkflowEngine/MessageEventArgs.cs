using System;
using BraroTro;

namespace WorkflowEngineNS
{
    /// <summary>
    /// Stellt Informationen bereit, die eine Nachrichten-Ereignis näher erläutern.
    /// </summary>
    public class MessageEventArgs : System.EventArgs
    {

        /// <summary>Gets or sets the message.</summary>
        /// <value>The message.</value>
        public string Message { get; set; }

        /// <summary>Gets or sets a value indicating whether to [cancel].</summary>
        /// <value><c>true</c> if [cancel]; otherwise, <c>false</c>.</value>
        public bool Cancel { get; set; }

        /// <summary>Gets or sets the ex.</summary>
        /// <value>The ex.</value>
        public Exception Ex { get; set; }

        /// <summary>Gets or sets the type of the message.</summary>
        /// <value>The type of the message.</value>
        public MessageTypeEnum MessageType { get; set; }

        /// <summary>Gets or sets the line number.</summary>
        /// <value>The line number.</value>
        public int LineNumber { get; set; }

        /// <summary>Gets or sets the event id.</summary>
        /// <value>The event id.</value>
        public Utility.EventIdEnum EventId { get; set; }

        /// <summary>Gets or sets the name of the workflow.</summary>
        /// <value>The name of the workflow.</value>
        public string WorkflowName { get; set; }

        /// <summary>Gets or sets the start time.</summary>
        /// <value>The start time.</value>
        public DateTime? StartTime { get; set; }
        /// <value>Property ClientName</value>
        public string ClientName { get; set; }
        /// <summary>Initializes a new instance of the <see cref="MessageEventArgs"/> class.</summary>
        public MessageEventArgs()
        {
            Message = string.Empty;
            Cancel = false;
            MessageType = MessageTypeEnum.Info;
            Ex = null;
            LineNumber = -1;
            EventId = Utility.EventIdEnum.None;
            WorkflowName = string.Empty;
            StartTime = null;
            ClientName = string.Empty;

        }

        /// <summary>Initializes a new instance of the <see cref="MessageEventArgs"/> class.</summary>
        /// <param name="Message">The message.</param>
        /// <param name="LineNumber">The line number.</param>
        /// <param name="EventId">The event id.</param>
        public MessageEventArgs(string Message, int LineNumber, Utility.EventIdEnum EventId)
            : this()
        {
            this.Message = Message;
            this.LineNumber = LineNumber;
            this.EventId = EventId;
        }

        /// <summary>Initializes a new instance of the <see cref="MessageEventArgs"/> class.</summary>
        /// <param name="Message">The message.</param>
        /// <param name="LineNumber">The line number.</param>
        /// <param name="MessageType">Type of the message.</param>
        /// <param name="EventId">The event id.</param>
        public MessageEventArgs(string Message, int LineNumber, MessageTypeEnum MessageType, Utility.EventIdEnum EventId)
            : this()
        {
            this.Message = Message;
            this.MessageType = MessageType;
            this.LineNumber = LineNumber;
            this.EventId = EventId;
        }

        /// <summary>Initializes a new instance of the <see cref="MessageEventArgs" /> class.</summary>
        /// <param name="Message">The message.</param>
        /// <param name="LineNumber">The line number.</param>
        /// <param name="MessageType">Type of the message.</param>
        /// <param name="EventId">The event id.</param>
        /// <param name="WorkflowName">Name of the workflow.</param>
        /// <param name="StartTime">The start time.</param>
        public MessageEventArgs(string Message, int LineNumber, MessageTypeEnum MessageType, Utility.EventIdEnum EventId, string WorkflowName, DateTime? StartTime = null)
            : this(Message, LineNumber, MessageType, EventId)
        {
            this.WorkflowName = WorkflowName;
            this.StartTime = StartTime;
        }
                                       
        /// <summary>Initializes a new instance of the <see cref="MessageEventArgs" /> class.</summary>
        /// <param name="Message">The message.</param>
        /// <param name="LineNumber">The line number.</param>
        /// <param name="MessageType">Type of the message.</param>
        /// <param name="EventId">The event id.</param>
        /// <param name="WorkflowName">Name of the workflow.</param>
        /// <param name="StartTime">The start time.</param>
        /// <param name="Ex">The ex.</param>
        public MessageEventArgs(string Message, int LineNumber, MessageTypeEnum MessageType, Utility.EventIdEnum EventId, string WorkflowName, DateTime? StartTime, Exception Ex)
            : this(Message, LineNumber, MessageType, EventId)
        {
            this.WorkflowName = WorkflowName;
            this.StartTime = StartTime;
            this.Ex = Ex;
        }

    }
    /// <summary>
    /// EventArgs für Progress
    /// </summary>
    public class ProgressEventArgs : System.EventArgs
    {
        /// <summary>Gets or sets the progress.</summary>
        /// <value>The progress.</value>
        public int Progress { get; set; }
        /// <summary>Gets or sets the maximum value.</summary>
        /// <value>The maximum value.</value>
        public int MaxValue { get; set; }
        /// <summary>Gets or sets the text.</summary>
        /// <value>The text.</value>
        public string Text { get; set; }
        /// <summary>Gets or sets the name of the workflow.</summary>
        /// <value>The name of the workflow.</value>
        public string WorkflowName { get; set; }
        /// <summary>Gets or sets the name of the trigger.</summary>
        /// <value>The name of the trigger.</value>
        public string TriggerName { get; set; }
        /// <summary>Gets or sets the start time.</summary>
        /// <value>The start time.</value>
        public DateTime? StartTime { get; set; }

        /// <summary>Initializes a new instance of the <see cref="ProgressEventArgs" /> class.</summary>
        /// <param name="Progress">The current value.</param>
        /// <param name="MaxValue">The maximum value.</param>
        /// <param name="Text">The text.</param>
        public ProgressEventArgs(int Progress, int MaxValue, string Text)
        {
            this.Progress = Progress;
            this.MaxValue = MaxValue;
            this.Text = Text;
        }

        /// <summary>Initializes a new instance of the <see cref="ProgressEventArgs" /> class.</summary>
        /// <param name="Progress">The current value.</param>
        /// <param name="MaxValue">The maximum value.</param>
        /// <param name="Text">The text.</param>
        /// <param name="WorkflowName">Name of the workflow.</param>
        /// <param name="TriggerName">Name of the trigger.</param>
        public ProgressEventArgs(int Progress, int MaxValue, string Text,string WorkflowName, string TriggerName)
        {
            this.Progress = Progress;
            this.MaxValue = MaxValue;
            this.Text = Text;
            this.WorkflowName = WorkflowName;
            this.TriggerName = TriggerName;
        }

        /// <summary>Initializes a new instance of the <see cref="ProgressEventArgs" /> class.</summary>
        /// <param name="Progress">The current value.</param>
        /// <param name="MaxValue">The maximum value.</param>
        /// <param name="Text">The text.</param>
        /// <param name="WorkflowName">Name of the workflow.</param>
        /// <param name="TriggerName">Name of the trigger.</param>
        /// <param name="StartTime">The start time.</param>
        public ProgressEventArgs(int Progress, int MaxValue, string Text, string WorkflowName, string TriggerName, DateTime? StartTime) : this(Progress, MaxValue, Text, WorkflowName, TriggerName)
        {
            this.StartTime = StartTime;
        }
    }
    /// <summary>
    /// EventArgs für ThreadCount
    /// </summary>
    public class ThreadCountInfoEventArgs : System.EventArgs
    {
        /// <summary>
        /// Anzahl aktuelle Threads
        /// </summary>
        public int ThreadCount { get; set; }
        /// <summary>Initializes a new instance of the <see cref="ThreadCountInfoEventArgs"/> class.</summary>
        public ThreadCountInfoEventArgs()
        {
            ThreadCount = 0;
        }
        /// <summary>Initializes a new instance of the <see cref="ThreadCountInfoEventArgs"/> class.</summary>
        /// <param name="Count">The count.</param>
        public ThreadCountInfoEventArgs(int Count)
        {
            ThreadCount = Count;
        }
    }
    /// <summary>
    /// EventArgs für Background Commands
    /// </summary>
    public class WorkFormUICommandEventArgs : System.EventArgs
    {
        /// <summary>
        /// Befehl
        /// </summary>
        public string Command { get; set; }
       /// <summary>
        /// Daten
        /// </summary>
        public object Data { get; set; }
        /// <summary>
        /// Fehler Nachricht
        /// </summary>
        public string ErrorMessage { get; set; }
        /// <summary>
        /// Fehler Flag
        /// </summary>
        public bool Error { get; set; }
        /// <summary>
        /// Mobile Form Client
        /// </summary>
        public string MobileFormClient { get; set; }
        /// <summary>
        /// Tag 
        /// </summary>
        public object Tag { get; set; }
        /// <summary>Initializes a new instance of the <see cref="WorkFormUICommandEventArgs"/> class.</summary>
        /// <param name="Command">The command.</param>
        /// <param name="Data">The data.</param>
        public WorkFormUICommandEventArgs(string Command, object Data = null)
        {
            this.Command = Command;
            this.Data = Data;
            this.MobileFormClient = string.Empty;
            this.Error = false;
            this.ErrorMessage = string.Empty;
            this.Tag = string.Empty;

        }
    }
    /// <summary>
    /// EventArgs für Globale Variablen
    /// </summary>
    public class GlobalVariableEventArgs : System.EventArgs
    {
        /// <summary>
        /// zugelassene Aktionen
        /// </summary>
        public enum VariableActionEnum
        {
            Set,
            Get,
            Declare,
            CheckIfExists
        }
        /// <summary>Initializes a new instance of the <see cref="GlobalVariableEventArgs" /> class.</summary>
        /// <param name="Variable">The variable.</param>
        /// <param name="Action">The action.</param>
        public GlobalVariableEventArgs(Variable Variable, VariableActionEnum Action)
        {
            this.Variable = Variable;
            this.Action = Action;
        }
        /// <summary>
        /// Globale Variable
        /// </summary>
        public Variable Variable { get; set; }
        /// <summary>
        /// Typ der Aktion
        /// </summary>
        public VariableActionEnum Action { get; set; }
    }
}
