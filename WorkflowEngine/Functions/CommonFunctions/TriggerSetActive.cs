/*
 * Turns a workflow trigger on or off from a script and then calls SaveWorkflow on the workflow
 * that owns it. With only the flag, it changes the trigger and workflow that are currently
 * running. With a trigger name, it looks up the trigger by title in the current workflow, or in
 * the workflow file named by the third parameter. Every failed lookup is logged and returns false.
 */
using System;
using System.Text;
using System.IO;
using BraroTro;
using System.Linq;
using WorkflowData;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    class TriggerSetActive : BaseFunction, IWorkflowFunction
    {
        #region Properties

        public string FunctionName { get { return "TriggerSetActive"; } }
        public VarType ReturnType { get { return VarType.Boolean; } }

        public string[] Overloads
        {
            get
            {
                return new string[]
                {
                    "TriggerSetActive(true/false)",
                    "TriggerSetActive(true/false, \"TriggerName\")",
                    "TriggerSetActive(true/false, \"TriggerName\", \"WorkflowName\")"
                };
            }
        }

        public string Description
        {
            get
            {
                return "Aktiviert oder deaktiviert einen Trigger";
            }
        }

        public DateTime ValidDate
        {
            get
            {
                return this.dateV0180;
            }
        }
        #endregion

        #region Constructors

        public TriggerSetActive()
        {
            SetMinMaxParameterCount(1, 3);
        }

        #endregion

        #region Methods

        public object Execute(object[] Parameter)
        {
            
            bool active = this.GetBoolean(Parameter[0]);
            string triggerName = Parameter.Length > 1 ? this.GetString(Parameter[1]) : string.Empty;
            string workflowName = Parameter.Length > 2 ? this.GetString(Parameter[2]) : string.Empty;

            Trigger trigger = this.GetActTrigger();
            Workflow workflow = this.GetActWorkflow();



            // Without a trigger name, both the current trigger and the current workflow must
            // exist. If either is missing, this is logged and false is returned.
            if (triggerName == string.Empty)
            {
                if (workflow == null || trigger == null)
                {
                    Utility.LogMessage(null, "Trigger oder Workflow nicht vorhanden");
                    return false;
                }

                trigger.Active = active;
                workflow.SaveWorkflow();

                return true;

            }
            else
            {
                if (workflowName != string.Empty)
                {
                    string filename = workflowName;
                    // A relative workflow name is resolved against Settings.WorkingDirectory: in a
                    // working directory D:\Wf, the name A becomes D:\Wf\A. A rooted path is used
                    // as given.
                    if (!Path.IsPathRooted(workflowName))
                    {
                        filename = Path.Combine(Settings.WorkingDirectory, workflowName);
                    }

                    workflow = Workflow.LoadWorkflow(filename);
                    if (workflow == null)
                    {
                        Utility.LogMessage(null, string.Format( "Workflow '{0}' nicht vorhanden", workflowName));
                        return false;
                    }
                }

                // When no workflow name was given, this check applies to the current workflow.
                if (workflow == null)
                {
                    Utility.LogMessage(null, "Trigger oder Workflow nicht vorhanden");
                    return false;
                }
                             
                if (triggerName != null)
                {
                    // Titles are compared case-insensitively through ToLower. When titles repeat,
                    // the first matching trigger is changed.
                    trigger = workflow.Triggers.FirstOrDefault(x => (x.Title.ToLower() == triggerName.ToLower()));
                    if (trigger == null)
                    {
                        Utility.LogMessage(null, string.Format("Trigger '{0}' nicht vorhanden", triggerName));
                        return false;
                    }

                    trigger.Active = active;
                    // The whole workflow is saved, not just the trigger, which is why each branch
                    // needs the workflow object.
                    workflow.SaveWorkflow();

                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
