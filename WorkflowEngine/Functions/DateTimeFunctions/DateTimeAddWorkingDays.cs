/*
 * Workflow function that moves a date by a number of working days. It steps one calendar day at a
 * time and skips Saturdays and Sundays; a negative count walks backwards.
 */
using System;

namespace WorkflowEngineNS.Functions.DateTimeFunctions
{
    public class DateTimeAddWorkingDays : BaseFunction, IWorkflowFunction
    {
        public string FunctionName
        { get { return "DateTimeAddWorkingDays"; } }

        public string[] Overloads
        {
            get
            {
                return new string[] 
		    {
		    "DateTimeAddWorkingDays(DateTime, Value)"
                    };
            }
        }

        public DateTime ValidDate
        { get { return dateV0169; } }

        public VarType ReturnType
        { get { return VarType.Date; } }

        public string Description
        { get { return "Addiert die Anzahl Arbeitstage (Mo. bis Fr.) zu einen Datum hinzu. Sa. und So. wird übersprungen."; } }

        public DateTimeAddWorkingDays()
            : base()
        {
            SetMinMaxParameterCount(2, 2);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            DateTime result = GetDateTime(Parameter[0]);
            int val = GetInteger(Parameter[1]);

            // The step direction is -1 for a negative count and +1 otherwise; val is then made
            // positive so it can serve as the number of steps.
            int i = val < 0 ? -1 : 1;

            if (val < 0)
                val *= -1;

            // A start on a weekend is first moved to the nearest working day in the walking
            // direction. With a count of 0, a Saturday start therefore yields Monday, and Saturday
            // plus 1 yields Tuesday.
            while (result.DayOfWeek == DayOfWeek.Saturday || result.DayOfWeek == DayOfWeek.Sunday)
                result = result.AddDays(i);

            for (int x = 0; x < val; x++)
            {
                result = result.AddDays(i);

                // A step that lands on a weekend keeps going until it reaches a weekday, so Friday
                // plus 1 gives Monday and Monday minus 1 gives Friday. The time of day is kept
                // throughout.
                while (result.DayOfWeek == DayOfWeek.Saturday || result.DayOfWeek == DayOfWeek.Sunday)
                    result = result.AddDays(i);
            }

            return result;
        }
    }
}
