/*
 * Workflow function that returns the Monday that starts a given calendar week of a year. It
 * anchors on the Thursday of the week containing 1 January and counts whole weeks from there.
 */
using System;
using System.Globalization;

namespace WorkflowEngineNS.Functions.DateTimeFunctions
{
    public class DateTimeGetFirstDayOfWeek : BaseFunction, IWorkflowFunction
    {
        public string FunctionName
        { get { return "DateTimeGetFirstDayOfWeek"; } }

        public VarType ReturnType
        { get { return VarType.Date; } }

        public string[] Overloads
        {
            get
            {
                return new string[] 
		    {
		    "DateTimeGetFirstDayOfWeek(Year, WeekNo)"
                    };
            }
        }

        public string Description
        { get { return "Gibt das Datum des ersten Tages (Montag) der KW zurück."; } }

        public DateTime ValidDate
        { get { return dateV0161; } }

        public DateTimeGetFirstDayOfWeek()
            : base()
        {
            SetMinMaxParameterCount(2, 2);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            int year = GetInteger(Parameter[0]);
            int week = GetInteger(Parameter[1]);

            DateTime jan1 = new DateTime(year, 1, 1);

            // DayOfWeek numbers Sunday as 0 and Thursday as 4, so the offset runs from -2 (1
            // January is a Saturday) to 4 (a Sunday). A negative offset reaches back into the
            // previous December.
            int daysOffset = DayOfWeek.Thursday - jan1.DayOfWeek;

            DateTime firstThursday = jan1.AddDays(daysOffset);
            var cal = CultureInfo.CurrentCulture.Calendar;
            // Week 1 is the week that contains the first Thursday. When the anchor Thursday falls
            // in the previous December, GetWeekOfYear reports that year's last week instead of 1.
            int firstWeek = cal.GetWeekOfYear(firstThursday, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);

            var weekNum = week;
            // When 1 January is a Sunday, the anchor is Thursday 5 January in week 1, so week 1
            // adds nothing and gives Monday 2 January. When 1 January is a Friday, the anchor is
            // Thursday 31 December, so week 1 adds 7 days to Thursday 7 January and gives Monday 4
            // January.
            if (firstWeek == 1)
            {
                weekNum -= 1;
            }
            var result = firstThursday.AddDays(weekNum * 7);

            // Three days before the Thursday is the Monday of the same week.
            return result.AddDays(-3);
        }
    }
}
