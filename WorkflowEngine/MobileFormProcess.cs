/*
 * Runs a work form's scripts for one mobile form client. The constructor loads the form from a
 * file and makes sure the client has a bucket in a static, lock-guarded global variable store that
 * every instance shares. ExecuteScript picks the startup script or a named control's script,
 * parses Parameter into variables and runs the script on a lazily created ScriptMachine, framed by
 * "#start#" and "#end#" UI commands, or "#error#" on failure. Machine events are relayed: messages
 * and debug output go to DebugEvent tagged with the client name, and global variable actions are
 * served from the client's bucket. UI commands go to UICommand, apart from SendClick commands that
 * run a control's script locally.
 */
using BraroTro;
using System;
using System.Collections.Generic;
using System.IO;
using WorkflowData;

namespace WorkflowEngineNS {
    public class MobileFormProcess : IDisposable
    {
        /// <summary>
        /// Null until the first ExecuteScript creates it, then reused by later runs, and set back
        /// to null by Dispose.
        /// </summary>
        private ScriptMachine _scriptMachine;
        private Exception _lastException;
        /// <summary>
        /// Set to the client name, so every instance created for the same client reads and writes
        /// one shared bucket.
        /// </summary>
        private string _globalVariableStoreName;
        /// <summary>
        /// Static, so it outlives any single instance. The outer key is the client name and the
        /// inner key is the lowercased variable name.
        /// </summary>
        private static Dictionary<string, Dictionary<string, Variable>> _globalVariableStore = new Dictionary<string, Dictionary<string, Variable>>();

        public event MessageEventHandler DebugEvent;
        public event WorkFormUICommandEventHandler UICommand;

        public MobileFormProcess(string filename, string controlName, string clientName)
        {
            _workform = WorkForm.LoadWorkForm(filename);
            _controlName = controlName;
            _clientName = clientName;
            _lastException = null;
            IsRunning = false;
            DateAbord = null;
            Filename = filename;
            DebugInfoLogTime = DateTime.Now;
            Parameter = string.Empty;

            _globalVariableStoreName = clientName;
            // The check and the Add happen under one lock, so two instances for the same client
            // cannot both add the bucket and hit a duplicate-key exception.
            lock (_globalVariableStore) {
                if (!_globalVariableStore.ContainsKey(_globalVariableStoreName)) {
                    _globalVariableStore.Add(_globalVariableStoreName, new Dictionary<string, Variable>());
                }
            }
        }

        internal void ExecuteScript()
        {
            try {
                if (_scriptMachine == null)
                {
                    _scriptMachine = new ScriptMachine();
                    _scriptMachine.MessageEvent += ScriptMachine_MessageEvent;
                    _scriptMachine.DebugEvent += ScriptMachine_DebugEvent;
                    _scriptMachine.GlobalVariableEvent += ScriptMachine_GlobalVariableEvent;
                    _scriptMachine.UICommand += ScriptMachine_UICommand;
                }

                string script = string.Empty;
                // The match is case-sensitive. A name such as "StartupScriptReset" also replaces
                // the client's global variables with an empty set before the startup script runs.
                if (_controlName.StartsWith("StartupScript"))
                {
                    script = _workform.StartupScript;
                    if (_controlName.ContainsIgnoreCase("Reset") && _globalVariableStore.ContainsKey(_globalVariableStoreName)) {
                        _globalVariableStore[_globalVariableStoreName] = new Dictionary<string, Variable>();
                    }
                }
                else
                {
                    WorkFormData control = _workform.GetControl(_controlName);
                    // An unknown control returns without sending any UI command.
                    if (control == null) return;
                    // Control types not listed here leave the script empty, which is handled below
                    // as an empty script.
                    switch (control.ControlType)
                    {
                        case WorkFormControlTypeEnum.Button:
                            script = ((WFButton)control).Command;
                            break;
                        case WorkFormControlTypeEnum.DataGridView:
                            script = ((WFDataGridView)control).SelectButtonScript;
                            break;
                        case WorkFormControlTypeEnum.Picture:
                            script = ((WFPicture)control).Command;
                            break;
                        case WorkFormControlTypeEnum.ComboBox:
                            script = ((WFComboBox)control).Command;
                            break;
                    }
                }
                // An empty script still sends "#end#" (but no "#start#"), so the client sees the
                // run finish.
                if ((script == null) || (script == string.Empty))
                {
                    ScriptMachine_UICommand(this, new WorkFormUICommandEventArgs("#end#", null));
                    return;
                }

                Dictionary<string, Variable> parameters = new Dictionary<string, Variable>();
                // Parameter holds "&"-separated name=value pairs. For example, "Id=5&mode=edit"
                // yields the variables "id" = "5" and "mode" = "edit". A pair with no "=" is
                // skipped, and text after a second "=" is dropped. Repeating a name, in any letter
                // case, makes Add throw, and the catch below reports that as a script error.
                if (Parameter != string.Empty) {
                    string[] defs = Parameter.Split("&");
                    foreach(string def in defs) {
                        var defSplit = def.Split("=");
                        if (defSplit.Length <= 1) continue;
                        var p = new Variable(defSplit[0].ToLower(), defSplit[1]);
                        parameters.Add(p.Name, p);                        
                    }
                }

                // The frame commands go through ScriptMachine_UICommand, so they carry the client
                // name like any other UI command. IsScriptExecuting stays true for the whole
                // synchronous run.
                IsScriptExecuting = true;
                ScriptMachine_UICommand(this, new WorkFormUICommandEventArgs("#start#", null));
                _scriptMachine.FilenameForm = _workform.Filename;
                _scriptMachine.ExecuteScript(script, parameters, null);
                ScriptMachine_UICommand(this, new WorkFormUICommandEventArgs("#end#", null));
                IsScriptExecuting = false;
            }
            catch (Exception ex)
            {
                // On failure the error goes to DebugEvent and the client gets "#error#" with the
                // message in place of "#end#".
                IsScriptExecuting = false;
                SendError(string.Format("Fehler beim Ausführen von Workform.\r\nFilename: {0}\r\nControl: {1}", Filename, _controlName), 0, ex, Utility.EventIdEnum.Default);
                string msg = string.Format("Fehler beim Ausführen des Skripts {0}: {1}", _controlName, ex.Message);
                ScriptMachine_UICommand(this, new WorkFormUICommandEventArgs("#error#", msg));
                return;
            }
            
        }

        /// <summary>
        /// OK means the script ran here. None means there was no control or no script. SendToDevice
        /// means the command should be passed on to the client.
        /// </summary>
        enum SendClickResult { OK, None, SendToDevice }
        /// <summary>
        /// The control name is the first comma-separated item of the command's parameter.
        /// </summary>
        private SendClickResult HandleSendClick(string command)
        {
            string controlName = command.GetParameter().SplitScriptMode(",")[0];
            WorkFormData control = _workform.GetControl(controlName);
            if (control == null) return SendClickResult.None;

            string script = string.Empty;
            switch (control.ControlType)
            {
                case WorkFormControlTypeEnum.Button:
                    // A button that has a Function is not run here; the caller forwards the
                    // command instead.
                    if (((WFButton)control).Function != ButtonFunction.None) return SendClickResult.SendToDevice;
                    script = ((WFButton)control).Command;
                    break;
                case WorkFormControlTypeEnum.DataGridView:
                    script = ((WFDataGridView)control).SelectButtonScript;
                    break;
                case WorkFormControlTypeEnum.Picture:
                    script = ((WFPicture)control).Command;
                    break;
                case WorkFormControlTypeEnum.ComboBox:
                    script = ((WFComboBox)control).Command;
                    break;
            }
            if ((script == null) || (script == string.Empty)) return SendClickResult.None;

            // A separate short-lived machine runs the click script. It uses the same handlers, so
            // UI commands it raises, including further SendClicks, come back through
            // ScriptMachine_UICommand.
            ScriptMachine sc = new ScriptMachine();
            try
            {
                sc.MessageEvent += ScriptMachine_MessageEvent;
                sc.DebugEvent += ScriptMachine_DebugEvent;
                sc.GlobalVariableEvent += ScriptMachine_GlobalVariableEvent;
                sc.UICommand += ScriptMachine_UICommand;
                sc.FilenameForm = _workform.Filename;
                // No "#start#" or "#end#" frame is sent around a click script.
                sc.ExecuteScript(script, null);
            }
            catch(Exception ex)
            {
                string msg = "Error in MobileFormProcess.HandleSendClick: " + command;
                Utility.LogError(ex, msg);
                // The wrapped exception propagates to whoever raised the UI command. During
                // ExecuteScript, that means it ends up as "#error#".
                throw new Exception(msg, ex);
            }
            finally
            {
                // Handlers are detached and the machine is disposed even when the script throws.
                sc.MessageEvent -= ScriptMachine_MessageEvent;
                sc.DebugEvent -= ScriptMachine_DebugEvent;
                sc.GlobalVariableEvent -= ScriptMachine_GlobalVariableEvent;
                sc.UICommand -= ScriptMachine_UICommand;
                sc.Dispose();
                sc = null;
            }
            
            return SendClickResult.OK;
        }

        /// <summary>
        /// Requires ExecuteScript to have created the machine, and Dispose not to have run.
        /// </summary>
        internal void CancelScript()
        {
            _scriptMachine.CancelScript();
        }

        void SendError(string Message, int LineNumber, Exception ex, Utility.EventIdEnum EventId)
        {
            // The file name part of the form's path is reported as the project name.
            string projectName = Path.GetFileName(_workform.Filename);
            MessageEventArgs e = new MessageEventArgs(Message, LineNumber, MessageTypeEnum.Error, 
                EventId, projectName, null, ex);
            DebugEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Always reports no timeout, with an empty message.
        /// </summary>
        internal bool IsExecutionTimeout(out string message)
        {
            message = string.Empty;
            return false;
        }

        internal string GetDebugInfo()
        {
            return string.Empty;
        }

        string _controlName;
        string _clientName;

        /// <summary>
        /// "SendClick" commands are matched case-insensitively. OK and None results stop here, so
        /// only SendToDevice clicks and all other commands reach UICommand.
        /// </summary>
        private void ScriptMachine_UICommand(object sender, WorkFormUICommandEventArgs e)
        {
            if (e.Command.StartsWithIgnoreCase("SendClick"))
            {
                if(HandleSendClick(e.Command) != SendClickResult.SendToDevice) {
                    return;
                }
            }
            e.MobileFormClient = _clientName;
            UICommand?.Invoke(sender, e);
        }

        /// <summary>
        /// Lowercases the name on the passed object itself, then stores that object, replacing any
        /// existing entry. The constructor guarantees the bucket exists.
        /// </summary>
        public void GlobalVariableAdd(Variable variable)
        {
            variable.Name = variable.Name.ToLower();
            lock (_globalVariableStore)
            {
                Dictionary<string, Variable> store = _globalVariableStore[_globalVariableStoreName];
                if (store.ContainsKey(variable.Name))
                {
                    store[variable.Name] = variable;
                }
                else
                {
                    store.Add(variable.Name, variable);
                }
            }
        }

        /// <summary>
        /// Answers the script's global variable requests from the client's bucket, matching names
        /// case-insensitively by lowercasing the key.
        /// </summary>
        private void ScriptMachine_GlobalVariableEvent(object sender, GlobalVariableEventArgs e)
        {
            string key = e.Variable.Name.ToLower();
            lock (_globalVariableStore)
            {
                Dictionary<string, Variable> store = _globalVariableStore[_globalVariableStoreName];

                switch (e.Action)
                {
                    case GlobalVariableEventArgs.VariableActionEnum.Declare:
                        // Declare never overwrites: an existing variable keeps its value.
                        if (store.ContainsKey(key) == false)
                        {
                            store.Add(key, e.Variable);
                        }
                        break;

                    case GlobalVariableEventArgs.VariableActionEnum.Set:
                        if (store.ContainsKey(key))
                        {
                            // Set changes Value on the stored object instead of replacing it.
                            // Variables handed out earlier by Get are the same object, so they see
                            // the change.
                            store[key].Value = e.Variable.Value;
                        }
                        else
                        {
                            store.Add(key, e.Variable);
                        }
                        break;

                    case GlobalVariableEventArgs.VariableActionEnum.Get:
                        if (store.ContainsKey(key))
                        {
                            // Get hands back the stored object itself, not a copy.
                            e.Variable = store[key];
                        }
                        else
                        {
                            // A missing variable comes back with a null Value rather than an
                            // error.
                            e.Variable.Value = null;
                        }
                        break;

                    case GlobalVariableEventArgs.VariableActionEnum.CheckIfExists:
                        // The answer is put into Value as a bool.
                        e.Variable.Value = store.ContainsKey(key);
                        break;
                }
            }
        }
    #region Messages

        /// <summary>
        /// Stamps the client name and refreshes DebugInfoLogTime before relaying, so the timestamp
        /// tracks the last output from any machine.
        /// </summary>
        private void ScriptMachine_DebugEvent(object sender, MessageEventArgs e)
        {
            e.ClientName = _clientName;
            DebugInfoLogTime = DateTime.Now;
            DebugEvent?.Invoke(sender, e);
        }

        private void ScriptMachine_MessageEvent(object sender, MessageEventArgs e)
        {
            e.ClientName = _clientName;
            DebugInfoLogTime = DateTime.Now;
            DebugEvent?.Invoke(sender, e);
        }
    #endregion

        public string Filename { get; set; }

        public bool IsRunning { get; set; }

        public DateTime? DateAbord { get; set; }

        public bool IsScriptExecuting { get; set; }

        private WorkForm _workform;

        /// <summary>
        /// Time of the last relayed debug or message event; it starts at construction time.
        /// </summary>
        public DateTime DebugInfoLogTime { get; set; }

        /// <summary>
        /// Read by ExecuteScript in the name=value&amp;name=value form; an empty string means no
        /// parameters.
        /// </summary>
        public string Parameter { get; set; }

        /// <summary>
        /// Releases only the long-lived machine. The client's bucket in the static store is not
        /// cleared, so its globals remain for later instances with the same client name.
        /// </summary>
        public void Dispose()
        {
            if(_scriptMachine != null) {
                _scriptMachine.MessageEvent -= ScriptMachine_MessageEvent;
                _scriptMachine.DebugEvent -= ScriptMachine_DebugEvent;
                _scriptMachine.GlobalVariableEvent -= ScriptMachine_GlobalVariableEvent;
                _scriptMachine.UICommand -= ScriptMachine_UICommand;
                _scriptMachine.Dispose();
                _scriptMachine = null;
            }
        }
    }
}
