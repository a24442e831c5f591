/*
 * Workflow function that counts the working days between two dates. Execute collects the optional
 * weekday abbreviations that are not working days and defaults to Saturday and Sunday.
 * CalcWorkdays turns them into a Monday-first flag array. It multiplies the full weeks by the
 * number of working weekdays and then walks the leftover days one by one.
 */
using System;
using BraroTro;

namespace WorkflowEngineNS.Functions.DateTimeFunctions
{
    public class GetWorkdays : BaseFunction, IWorkflowFunction
    {

        public string Description
        { get { return "Gibt die Anzahl Arbeitstagen zwischen zwei Daten zurück. Als Parameter müssen das Start- und Enddatum angegeben werden. Optional können die Wochentage angegeben werden, die nicht als Arbeitstag gelten. Per Default gelten Samstag und Sonntag nicht als Arbeitstag. Angabe Wochentage: \"Mo\", \"Di\", \"Mi\", \"Do\", \"Fr\", \"Sa\", \"So\"."; } }

        public string FunctionName
        { get { return "GetWorkdays"; } }

        public string[] Overloads
        {
            get
            {
                return new string[] 
		    {
                    "GetWorkdays(DateFrom, DateTo)",
                    "GetWorkdays(DateFrom, DateTo, \"Mo\", \"Di\", \"Mi\", \"Do\", \"Fr\", \"Sa\", \"So\")"
                    };
            }
        }

        public VarType ReturnType
        { get { return VarType.Integer; } }

        public DateTime ValidDate
        { get { return dateV0132; } }

        public GetWorkdays()
            : base()
        {
            SetMinMaxParameterCount(2, 9);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            DateTime fromDate = GetDateTime(Parameter[0]);
            DateTime toDate = GetDateTime(Parameter[1]);

            string[] excludingDays = null;

            // Every parameter after the two dates is taken as an excluded weekday; the maximum of
            // nine parameters allows all seven.
            if (Parameter.Length > 2)
            {
                excludingDays = new string[Parameter.Length - 2];
                for (int i = 0; i < excludingDays.Length; i++)
                    excludingDays[i] = Parameter[i + 2].ToString();
            }
            else
                excludingDays = new string[] { "Sa", "So" };

            return CalcWorkdays(fromDate, toDate, excludingDays);
        }

        private int CalcWorkdays(DateTime DateStart, DateTime DateEnd, string[] ExcludingDays)
        {
            // Indexed Monday = 0 to Sunday = 6; true means the weekday counts as a working day.
            bool[] dayStatus = new bool[] { true, true, true, true, true, true, true };

            foreach (string day in ExcludingDays) 
            {
                // Matching ignores case. Unrecognised tokens match no case and are ignored, and a
                // duplicate token just clears the same flag again.
                switch (day.ToLower())
                {
                    case "mo": dayStatus[0] = false; break;
                    case "di": dayStatus[1] = false; break;
                    case "mi": dayStatus[2] = false; break;
                    case "do": dayStatus[3] = false; break;
                    case "fr": dayStatus[4] = false; break;
                    case "sa": dayStatus[5] = false; break;
                    case "so": dayStatus[6] = false; break;
                }
            }

            // dayCount is the number of working days per week, 5 with the default exclusions.
            int dayCount = 0;
            
            foreach (bool b in dayStatus)
                if (b) dayCount++;

            // When every weekday is excluded there is nothing to count, so the result is 0.
            if (dayCount == 0)
                return 0;

            // Using .Date drops the time of day. totalDays is the whole-day distance and is
            // negative when the end comes before the start.
            TimeSpan span = DateEnd.Date - DateStart.Date;
            int totalDays = (int)span.TotalDays;

            Double totalWeeks = totalDays / 7.0;
            // Full weeks are counted through Extensions.RoundOff, and each one contributes
            // dayCount working days; totalDayOffCount accumulates working days.
            int totalWeekCount = (int)Extensions.RoundOff(totalWeeks);
            int totalDayOffCount = dayCount * totalWeekCount;

            // Leftover days are walked only when the rounded week count is below the exact
            // quotient. They begin one day after DateStart plus the covered weeks and run up to
            // and including DateEnd.
            if (totalWeeks > totalWeekCount)
            {
                // Example with the default exclusions: from a Monday to the Thursday ten days
                // later, assuming RoundOff yields 1. The full week gives 5, and the leftover
                // Tuesday, Wednesday and Thursday add 3, for a total of 8.
                DateTime tryDateStart = DateStart.Date.AddDays((totalWeekCount * 7) + 1);

                span = DateEnd.Date - tryDateStart.Date;
                totalDays = (int)span.TotalDays + 1;

                for (int i = 0; i < totalDays; i++)
                {
                    // DayOfWeek has Sunday as 0, so subtracting 1 maps Monday to 0 and Sunday to
                    // -1. The -1 is moved to 6 to fit the Monday-first array.
                    int pos = (int)tryDateStart.AddDays(i).DayOfWeek -1;
                    if (pos < 0)
                        pos = 6;
                    if (dayStatus[pos])
                        totalDayOffCount++;
                }
            }

            return totalDayOffCount;
        }
    }
}
