/*
 * Returns the name of the running workflow, trigger or script by reading one of three internal
 * variables through GetVariableValue, selected by a keyword passed from the script.
 */
using System;
using WorkflowData;
using BraroTro;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    public class GetWorkflowInfo : BaseFunction, IWorkflowFunction
    {
        #region Properties

        public string FunctionName { get { return "GetWorkflowInfo"; } }
        public VarType ReturnType { get { return VarType.String; } }

        public string[] Overloads
        {
            get
            {
                return new string[]
                {
                    "GetWorkflowInfo(\"Workflow|Trigger|Skript\")"
                };
            }
        }

        public string Description
        {
            get
            {
                return "Gibt den Filename des Workflows, des Triggers oder des aktuellen SKripts zurück.";
            }
        }

        public DateTime ValidDate
        {
            get
            {
                return this.dateV0154;
            }
        }
        #endregion

        #region Constructors

        public GetWorkflowInfo()
        {
            // Exactly one parameter, the keyword, is allowed.
            this.SetMinMaxParameterCount( 1, 1);
        }

        #endregion

        #region Methods

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            object res = string.Empty;
            // The keyword is lower-cased first, so Workflow, WORKFLOW and workflow all match. Any
            // other keyword matches no case, and the initial empty string is returned.
            switch (Parameter[0].ToString().ToLower())
            {
                case "workflow":
                    // The ###-prefixed names are variables read through GetVariableValue rather
                    // than taken from the parameters.
                    res = GetVariableValue("###workflow");
                    break;
                case "trigger":
                    res = GetVariableValue("###triggername");
                    break;
                case "skript":
                    res = GetVariableValue("###scriptname");
                    break;
            }

            return res;
        }
        #endregion
    }
}
