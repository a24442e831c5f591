/*
 * Workflow function that returns the last calendar day of the month of a given date.
 */
using System;

namespace WorkflowEngineNS.Functions.DateTimeFunctions
{
    public class DateTimeGetLastDayOfMonth : BaseFunction, IWorkflowFunction
    {
        public string Description
        { get { return "Gibt den letzten Tag des Monats des angegebenen Datums zurück"; } }

        public string FunctionName
        { get { return "DateTimeGetLastDayOfMonth"; } }

        public string[] Overloads
        {
            get
            {
                return new string[] 
		    {
            "DateTimeGetLastDayOfMonth(DateTime)"
                    };
            }
        }

        public VarType ReturnType
        { get { return VarType.Date; } }

        public DateTime ValidDate
        { get { return DateTime.MinValue; } }

        public DateTimeGetLastDayOfMonth()
            : base()
        {
            AddPossibleParameterCount(1);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            DateTime value = GetDateTime(Parameter[0]);
            // DaysInMonth accounts for leap years, giving 29 for February of a leap year. The
            // result is midnight of that day, so a timestamp later on the same day compares as
            // later than the returned value.
            int days = DateTime.DaysInMonth(value.Year, value.Month);
            return new DateTime(value.Year, value.Month, days);
        }
    }
}
