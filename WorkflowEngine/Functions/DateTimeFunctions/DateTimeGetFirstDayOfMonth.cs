/*
 * Workflow function that returns the first day of the month of a given date.
 */
using System;

namespace WorkflowEngineNS.Functions.DateTimeFunctions
{
    public class DateTimeGetFirstDayOfMonth : BaseFunction, IWorkflowFunction
    {
        public string Description
        { get { return "Gibt den ersten Tag des Monats des angegebenen Datums zurück"; } }

        public string FunctionName
        { get { return "DateTimeGetFirstDayOfMonth"; } }

        public string[] Overloads
        {
            get
            {
                return new string[] 
		    {
                    "DateTimeGetFirstDayOfMonth(DateTime)"
                    };
            }
        }

        public VarType ReturnType
        { get { return VarType.Date; } }

        public DateTime ValidDate
        { get { return DateTime.MinValue; } }

        public DateTimeGetFirstDayOfMonth()
            : base()
        {
            AddPossibleParameterCount(1);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            DateTime value = GetDateTime(Parameter[0]);
            // The result is built from the year and month alone, so the time of day becomes
            // midnight and the DateTimeKind becomes Unspecified.
            return new DateTime(value.Year, value.Month, 1);
        }
    }
}
