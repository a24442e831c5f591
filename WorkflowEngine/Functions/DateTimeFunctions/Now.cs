/*
 * Workflow function without parameters that returns the current local date and time, including the
 * time of day.
 */
using System;

namespace WorkflowEngineNS.Functions.DateTimeFunctions
{
    public class Now : BaseFunction, IWorkflowFunction
    {
        public string Description
        { get { return "Gibt das aktuelle Datum und die Zeit zurück."; } }

        public string FunctionName
        { get { return "Now"; } }

        public string[] Overloads
        {
            get
            {
                return new string[] 
		    {
                    "Now"
                    };
            }
        }

        public VarType ReturnType
        { get { return VarType.Date; } }

        public DateTime ValidDate
        { get { return DateTime.MinValue; } }

        public Now()
            : base()
        {
            AddPossibleParameterCount(0);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            // DateTime.Now reads the local clock with Kind Local on every call, so two calls
            // within one workflow can return different values.
            return DateTime.Now;
        }
    }
}
