/*
 * Workflow function that returns the first day of the month that follows a given date.
 */
using System;

namespace WorkflowEngineNS.Functions.DateTimeFunctions
{
    public class DateTimeGetFirstDayOfNextMonth : BaseFunction, IWorkflowFunction
    {
        public string Description
        { get { return "Gibt den ersten Tag des nächsten Monats des angegebenen Datums zurück"; } }

        public string FunctionName
        { get { return "DateTimeGetFirstDayOfNextMonth"; } }

        public string[] Overloads
        {
            get
            {
                return new string[] 
		    {
                    "DateTimeGetFirstDayOfNextMonth(DateTime)"
                    };
            }
        }

        public VarType ReturnType
        { get { return VarType.Date; } }

        public DateTime ValidDate
        { get { return DateTime.MinValue; } }

        public DateTimeGetFirstDayOfNextMonth()
            : base()
        {
            AddPossibleParameterCount(1);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            DateTime value = GetDateTime(Parameter[0]);
            // Adding a month before setting the day to 1 carries December over to January of the
            // next year. AddMonths may clamp the day, but the day is replaced by 1 anyway. The
            // result is midnight.
            value = value.AddMonths(1);
            return new DateTime(value.Year, value.Month, 1);
        }
    }
}
