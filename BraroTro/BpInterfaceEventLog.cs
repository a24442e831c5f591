/*
 * Copies one Windows event log entry into plain read-only properties at construction, so the
 * object can be displayed without keeping the entry. Picture turns the stored entry type into an
 * icon resource.
 */
using System;
using System.Diagnostics;

namespace BraroTro
{
    public class BpInterfaceEventLog
    {
        public String EntryType { get; private set; }
        public Int32 Index { get; private set; }    
        public String Message { get; private set; }
        public String Source { get; private set; }
        public DateTime TimeGenerated { get; private set; }

        public String Data { get; private set; }
        
        /// <summary>
        /// Unlike the other properties this one is settable, so Picture follows any later change
        /// while the EntryType string keeps the constructor's value.
        /// </summary>
        public EventLogEntryType EntryTypeOriginial { get; set; }
        public System.Drawing.Image Picture
        {
            get
            {
                // Error and Warning have their own icons; every other type, including the audit
                // types, shows the Information icon.
                switch (EntryTypeOriginial)
                {
                    case EventLogEntryType.Error: return Properties.Resources.Error;
                    case EventLogEntryType.Warning: return Properties.Resources.WarningHS;
                    default: return Properties.Resources.Information;
                }
            }
        }

        public BpInterfaceEventLog(EventLogEntry EventLog) 
        {
            EntryTypeOriginial = EventLog.EntryType;
            EntryType = EventLog.EntryType.ToString();
            Index = EventLog.Index;
            Message = EventLog.Message;
            Source = EventLog.Source;
            TimeGenerated = EventLog.TimeGenerated;
            Data = EventLog.Data.ToString();
        }
    }
}
