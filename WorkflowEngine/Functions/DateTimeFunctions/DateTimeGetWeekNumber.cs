/*
 * Workflow function that returns the calendar week number of a date. Weeks start on Monday, and
 * week 1 is the first week that has at least four days in the new year.
 */
using System;
using System.Globalization;

namespace WorkflowEngineNS.Functions.DateTimeFunctions
{
    public class DateTimeGetWeekNumber : BaseFunction, IWorkflowFunction
    {
        public string FunctionName
        { get { return "DateTimeGetWeekNumber"; } }

        public VarType ReturnType
        { get { return VarType.Integer; } }

        public string[] Overloads
        {
            get
            {
                return new string[] 
		    {
		    "DateTimeGetWeekNumber(Date)"
                    };
            }
        }

        public string Description
        { get { return "Gibt die Wochennummer des angegebenen Datums zurück."; } }

        public DateTime ValidDate
        { get { return dateV0155; } }

        public DateTimeGetWeekNumber()
            : base()
        {
            SetMinMaxParameterCount(1, 1);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            DateTime result = GetDateTime(Parameter[0]);

            DayOfWeek day = CultureInfo.CurrentCulture.Calendar.GetDayOfWeek(result);
            // At a year boundary, GetWeekOfYear with FirstFourDayWeek can number Monday to
            // Wednesday by the year they fall in rather than by their week's Thursday. Shifting
            // them three days onto Thursday to Saturday of the same week lets the Thursday decide,
            // so a Monday 31 December is counted as week 1.
            if (day >= DayOfWeek.Monday && day <= DayOfWeek.Wednesday)
                result = result.AddDays(3);

            return CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(result, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
        }
    }
}
