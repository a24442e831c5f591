/*
 * Workflow function that returns the day-of-month part of a date (1 to 31) as an integer.
 */
using System;

namespace WorkflowEngineNS.Functions.DateTimeFunctions
{
    public class Day : BaseFunction, IWorkflowFunction
    {

        public string Description
        { get { return "Gibt den Tag eines Datums als Integer zurück"; } }

        public string FunctionName
        { get { return "Day"; } }

        public string[] Overloads
        {
            get
            {
                return new string[] 
		    {
                    "Day(DateTime)"
                    };
            }
        }

        public VarType ReturnType
        { get { return VarType.Integer; } }

        public DateTime ValidDate
        { get { return DateTime.MinValue; } }

        public Day()
            : base()
        {
            AddPossibleParameterCount(1);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // GetDateTime converts the parameter; only the Day property is read, so the month,
            // year and time are ignored.
            return GetDateTime(Parameter[0]).Day;
        }
    }
}
