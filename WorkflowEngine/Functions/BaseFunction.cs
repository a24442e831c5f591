/*
 * Supplies the shared base for workflow functions. A derived class states its accepted argument
 * counts when it is built and calls CheckParameterCount before it reads its arguments. Everything
 * else comes from the host through public events and properties: variables, table data and special
 * WorkForm actions are reached through events the host subscribes to, and the internal helpers
 * simply raise those events. The Need* properties default to false, and a derived class overrides
 * them to say which dictionaries, data files or timestamps it uses. Value conversion is handed to
 * BraroTro.Utility, and messages go back to the host through MessageEvent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WorkflowData;
using System.Xml;
using System.Linq;
using BpApplication;
using BraroTro;

namespace WorkflowEngineNS.Functions
{
    public abstract class BaseFunction
    {
        #region MessageEvent
        /// <summary>
        /// Raised only by SendMessage; when no handler is attached, messages are silently dropped.
        /// </summary>
        public event MessageEventHandler MessageEvent;
        #endregion

        #region DatabaseObjects
        /// <summary>
        /// Set from outside; nothing in this class reads these three dictionaries, so their keys
        /// mean whatever derived functions expect.
        /// </summary>
        public Dictionary<string, OleDbDataClass> DatabaseObjects { get; set; }
        #endregion

        #region BueroPlusDataObjects
        public Dictionary<string, BPDataClass> BueroPlusDataObjects { get; set; }
        #endregion

        #region Detailtable Bürgerbüro+ Variablen
        public Dictionary<string, BpTable> BueroPlusDetailTables { get; set; }
        #endregion

        #region Benutzername
        public string UserName { get; set; }
        #endregion

        #region Zeitstempel neues Dateiformat
        /// <summary>
        /// Fixed points in time, declared in ascending order, which derived functions can compare
        /// against; as instance fields, each function object holds its own set.
        /// </summary>
        internal DateTime dateDefault = new DateTime(2000, 1, 1);
        internal DateTime dateV0129 = new DateTime(2014, 04, 01);
        internal DateTime dateV0132 = new DateTime(2014, 10, 01);
        internal DateTime dateV0133 = new DateTime(2015, 02, 01);
        internal DateTime dateV0134 = new DateTime(2015, 04, 01);
        internal DateTime dateV0135 = new DateTime(2015, 06, 01);
        internal DateTime dateV0136 = new DateTime(2015, 07, 01);
        internal DateTime dateV0137 = new DateTime(2015, 08, 01);
        internal DateTime dateV0138 = new DateTime(2015, 12, 01);
        internal DateTime dateV0139 = new DateTime(2016, 02, 01);
        internal DateTime dateV0140 = new DateTime(2016, 05, 01);
        internal DateTime dateV0141 = new DateTime(2016, 08, 01);
        internal DateTime dateV0142 = new DateTime(2016, 10, 01);
        internal DateTime dateV0143 = new DateTime(2016, 11, 01);
        internal DateTime dateV0143b = new DateTime(2017, 03, 01);
        internal DateTime dateV0144 = new DateTime(2017, 05, 01);
        internal DateTime dateV0144b = new DateTime(2017, 07, 01);
        internal DateTime dateV0145 = new DateTime(2017, 08, 01);
        internal DateTime dateV0146 = new DateTime(2017, 11, 01);
        internal DateTime dateV0147 = new DateTime(2018, 01, 01);
        internal DateTime dateV0148 = new DateTime(2018, 02, 01);
        internal DateTime dateV0149 = new DateTime(2018, 03, 01);
        internal DateTime dateV0150 = new DateTime(2018, 04, 01);
        internal DateTime dateV0151 = new DateTime(2018, 07, 01);
        internal DateTime dateV0152 = new DateTime(2018, 08, 01);
        internal DateTime dateV0153 = new DateTime(2018, 10, 01);
        internal DateTime dateV0154 = new DateTime(2018, 11, 01);
        internal DateTime dateV0155 = new DateTime(2019, 01, 01);
        internal DateTime dateV0155b = new DateTime(2019, 02, 01);
        internal DateTime dateV0156 = new DateTime(2019, 04, 01);
        internal DateTime dateV0157 = new DateTime(2019, 07, 01);
        internal DateTime dateV0158 = new DateTime(2019, 08, 01);
        internal DateTime dateV0159 = new DateTime(2019, 09, 01);
        internal DateTime dateV0160 = new DateTime(2019, 10, 01);
        internal DateTime dateV0161 = new DateTime(2019, 11, 01);
        internal DateTime dateV0162 = new DateTime(2020, 01, 01);
        internal DateTime dateV0163 = new DateTime(2020, 02, 01);
        internal DateTime dateV0164 = new DateTime(2020, 03, 01);
        internal DateTime dateV0165 = new DateTime(2020, 04, 01);
        internal DateTime dateV0166 = new DateTime(2020, 08, 01);
        internal DateTime dateV0167 = new DateTime(2020, 09, 01);
        internal DateTime dateV0168 = new DateTime(2020, 10, 01);
        internal DateTime dateV0169 = new DateTime(2020, 11, 01);
        internal DateTime dateV0170 = new DateTime(2020, 12, 01);
        internal DateTime dateV0171 = new DateTime(2021, 01, 01);
        internal DateTime dateV0172 = new DateTime(2021, 02, 01);
        internal DateTime dateV0173 = new DateTime(2021, 03, 01);
        internal DateTime dateV0174 = new DateTime(2021, 04, 01);
        internal DateTime dateV0175 = new DateTime(2021, 05, 01);
        internal DateTime dateV0176 = new DateTime(2021, 06, 01);
        internal DateTime dateV0177 = new DateTime(2021, 07, 01); 
        internal DateTime dateV0178 = new DateTime(2021, 08, 01);
        internal DateTime dateV0179 = new DateTime(2021, 09, 01);
        internal DateTime dateV0180 = new DateTime(2021, 11, 01);
        internal DateTime dateV0181 = new DateTime(2021, 12, 01);
        #endregion

        #region private Felder 
        /// <summary>
        /// Exact argument counts accepted when no range is set; it starts empty, so a function that
        /// registers neither counts nor a range rejects every call.
        /// </summary>
        private List<int> _parameterCount;
        /// <summary>
        /// Once true, the min/max range replaces the exact-count list entirely, and nothing in this
        /// class sets it back to false.
        /// </summary>
        private Boolean _checkMinMaxParameterCount;
        private int _minParamCount;
        private int _maxParamCount;
        #endregion

        #region protected Felder 
        protected Dictionary<string, IDataFile> _files;
        #endregion

        #region Constructor
        public BaseFunction()
        {
            _parameterCount = new List<int>();
            _checkMinMaxParameterCount = false;
            _minParamCount = 0;
            _maxParamCount = 0;
        }

        #endregion

        #region Protected      
        /// <summary>
        /// May be called several times to allow separate exact counts, e.g. 1 and 3 but not 2;
        /// duplicates do no harm because only membership is tested.
        /// </summary>
        protected void AddPossibleParameterCount(int count)
        {
            _parameterCount.Add(count);
        }

        /// <summary>
        /// Both bounds are inclusive; passing a minimum greater than the maximum makes every call
        /// fail, and counts added through AddPossibleParameterCount are ignored from now on.
        /// </summary>
        protected void SetMinMaxParameterCount(int MinParamCount, int MaxParamCount)
        {
            _checkMinMaxParameterCount = true;
            _minParamCount = MinParamCount;
            _maxParamCount = MaxParamCount;
        }

        /// <summary>
        /// With SetMinMaxParameterCount(1, 3), two arguments pass and four throw; with only
        /// AddPossibleParameterCount(2), exactly two pass. A null array throws a
        /// NullReferenceException from Length instead of the message below.
        /// </summary>
        protected void CheckParameterCount(Object[] Parameter)
        {
            Boolean ok = false;
            if (_checkMinMaxParameterCount)
                ok = (Parameter.Length >= _minParamCount) && (Parameter.Length <= _maxParamCount);
            else
                ok = _parameterCount.Contains(Parameter.Length);

            if (!ok)
                throw new Exception("Ungültige Anzahl Parameter in Funktionsaufruf");
        }

        /// <summary>
        /// Builds the event args only when a listener exists; handlers run synchronously on the
        /// calling thread before this returns.
        /// </summary>
        protected void SendMessage(string Message, int LineNumber, MessageTypeEnum MessageType, BraroTro.Utility.EventIdEnum EventId)
        {
            if (MessageEvent != null)
            {
                MessageEventArgs e = new MessageEventArgs(Message, LineNumber, MessageType, EventId);
                MessageEvent(this, e);
            }
        }
        #endregion

        #region Virtual
        /// <summary>        
        /// Liefert true, wenn die Funktion eine WorkForm UI Anweisung ist (im Workflow vor dem Abschluss)
        /// </summary>
        public virtual Boolean IsUICommand
        {
            get { return false; }
        }

        /// <summary>        
        /// Liefert true, wenn die Dateinen für die Funktion benötigt werden bzw. dürfen
        /// </summary>
        public virtual Boolean NeedDataFiles
        {
            get { return false; }
        }
        /// <summary>
        /// Speichern der Referenz der Files in der Funktion
        /// </summary>
        /// <param name="DataFiles">Dictionary mit Referenz der Files</param>
        public void SetDataFiles(Dictionary<string, IDataFile> DataFiles)
        {
            // Keeps the caller's dictionary itself rather than a copy, so later changes to it are
            // visible here; GetXmlElement needs this called with a non-null dictionary before a
            // file name is passed to it.
            _files = DataFiles;
        }
        /// <summary>        
        /// Liefert true, wenn der Zeitstempel der letzten Ausführung benötigt wird.
        /// </summary>
        public virtual Boolean NeedLastExecutionTimestamp
        {
            get { return false; }
        }

        /// <summary>        
        /// letzte Ausführung
        /// </summary>
        public DateTime LastExecutionTimestamp { get; set; }

        /// <summary>        
        /// Liefert true, wenn die Datenbankobjekte für die Funktion benötigt werden bzw. dürfen
        /// </summary>
        public virtual Boolean NeedDatabaseObjects
        {
            get { return false; }
        }

        /// <summary>        
        /// Liefert true, wenn die Büro+ Datenobjekte für die Funktion benötigt werden bzw. dürfen
        /// </summary>
        public virtual Boolean NeedBueroPlusDataObjects
        {
            get { return false; }
        }

        /// <summary>        
        /// Funktionengruppe
        /// </summary>
        public virtual FunctionGroupEnum FunctionGroup
        {
            get
            {
                // A derived class that only overrides IsUICommand falls into the Form group
                // automatically; overriding this property breaks that link.
                return IsUICommand ? FunctionGroupEnum.Form : FunctionGroupEnum.Common;
            }
        }

        #endregion

        #region convert        
        /// <summary>
        /// Each converter forwards unchanged to the like-named BraroTro.Utility method, so how null
        /// or unconvertible input is handled is decided there.
        /// </summary>
        internal String GetString(object value)
        {
            return BraroTro.Utility.GetString(value);
        }

        internal Boolean GetBoolean(object value)
        {
            return BraroTro.Utility.GetBoolean(value);
        }

        internal DateTime GetDateTime(Object value)
        {
            return BraroTro.Utility.GetDateTime(value);
        }

        internal int GetInteger(object value)
        {
            return BraroTro.Utility.GetInteger(value);
        }

        internal int GetInteger(object value, int defaultValue)
        {
            return BraroTro.Utility.GetInteger(value, defaultValue);
        }

        internal Decimal GetDecimal(Object value)
        {
            return BraroTro.Utility.GetDecimal(value);
        }

        internal Decimal? GetDecimalNullable(Object value)
        {
            return BraroTro.Utility.GetDecimalNullable(value);
        }


        /// <summary>
        /// A string argument is a file name: it is lower-cased before lookup, so keys in the files
        /// dictionary must be lower-case, e.g. "Data" looks up "data". That file must be an
        /// XMLFile, and its root element is returned. Any other argument must already be an
        /// XmlElement. A null argument throws a NullReferenceException from GetType.
        /// </summary>
        internal System.Xml.XmlElement GetXmlElement(Object Parameter)
        {
            if (Parameter.GetType() == typeof(String))
            {
                String s = Parameter.ToString().ToLower();
                if (!_files.ContainsKey(s))
                    throw new Exception(string.Format("File '{0}' nicht vorhanden", s));

                XMLFile f = _files[s] as XMLFile;
                if (f == null)
                    throw new Exception(string.Format("Das File '{0}' ist kein XML File", s));

                return f.GetRootElement();
            }

            System.Xml.XmlElement xel = Parameter as System.Xml.XmlElement;
            if (xel != null)
                return xel;

            throw new Exception("Ungültiger Datentyp. XmlElement erwartet.");
        }
        #endregion

        #region Work with Variables
        /// <summary>
        /// The host answers variable reads, writes and existence checks through these three events.
        /// </summary>
        public delegate Object GetVariableValueDelegate(String Name);
        public event GetVariableValueDelegate GetVariableValueEvent;

        public delegate void SetVariableValueDelegate(String Name, Object Value);
        public event SetVariableValueDelegate SetVariableValueEvent;

        public delegate bool VariableExistsDelegate(String Name);
        public event VariableExistsDelegate VariableExistsEvent;


        /// <summary>
        /// Like VariableExists and SetVariableValue, this raises the event without a null check, so
        /// it throws a NullReferenceException when no handler is attached; with several handlers,
        /// the last handler's return value is the result.
        /// </summary>
        internal Object GetVariableValue(String Name)
        {
            return GetVariableValueEvent(Name);
        }

        internal Boolean VariableExists(String Name)
        {
            return VariableExistsEvent(Name);
        }

        internal void SetVariableValue(String Name, Object Value)
        {
            SetVariableValueEvent(Name, Value);
        }
        #endregion

        #region Work with tables        
        public delegate DataTable GetTableDataDelegate(String TableName, String Fields);
        public event GetTableDataDelegate GetTableDataEvent;

        public delegate BPDataset GetBpDatasetDelegate(String TableName);
        public event GetBpDatasetDelegate GetBpDatasetEvent;

        public delegate OleDbDataClass GetOleDbDataDelegate(String TableName);
        public event GetOleDbDataDelegate GetOleDbDataEvent;

        /// <summary>
        /// The three table helpers raise their events unchecked in the same way, so a handler must
        /// be attached before a function uses them.
        /// </summary>
        internal DataTable GetTableData(string TableName, string Fields)
        {
            return GetTableDataEvent(TableName, Fields);
        }

        internal BPDataset GetBpDataset(string TableName)
        {
            return GetBpDatasetEvent(TableName);
        }

        internal OleDbDataClass GetOleDbData(string TableName)
        {
            return GetOleDbDataEvent(TableName);
        }
        #endregion

        #region WorkForm
        /// <summary>
        /// Unlike the variable and table helpers, these check for a handler: SaveRecords does
        /// nothing and the getters return null when none is attached.
        /// </summary>
        internal void SaveRecords()
        {
            if (SpecialFunctionEvent != null)
                SpecialFunctionEvent(SpecialFunctionEnum.SaveRecords, null);
        }

        /// <summary>
        /// The handler's object result is cast directly, so it must return a Trigger or null or an
        /// InvalidCastException follows; GetActWorkflow below does the same with Workflow.
        /// </summary>
        internal Trigger GetActTrigger()
        {
            if (SpecialFunctionEvent != null)
                return (Trigger)SpecialFunctionEvent(SpecialFunctionEnum.GetActTrigger, null);

            return null;
        }

        internal Workflow GetActWorkflow()
        {
            if (SpecialFunctionEvent != null)
                return (Workflow)SpecialFunctionEvent(SpecialFunctionEnum.GetActWorkflow, null);

            return null;
        }

        /// <summary>
        /// Passes the caller's sender on as given rather than this object, and does nothing without
        /// a handler.
        /// </summary>
        internal void SendUICommand(object sender, WorkFormUICommandEventArgs e)
        {
            if (UICommandEvent != null)
                UICommandEvent(sender, e);
        }


        /// <summary>
        /// Tells a SpecialFunctionEvent handler which action to perform; every call in this class
        /// passes null as the data argument.
        /// </summary>
        public enum SpecialFunctionEnum
        {
            SaveRecords,
            GetActTrigger,
            GetActWorkflow,
        }
        public delegate Object SpecialFunctionDelegate(SpecialFunctionEnum SpecialFunction, object Data);
        public event SpecialFunctionDelegate SpecialFunctionEvent;
        public event WorkFormUICommandEventHandler UICommandEvent;
        #endregion

    }
}
