/*
 * Workflow function that returns the weekday of a date as an integer from 0 for Monday to 6 for
 * Sunday.
 */
using System;

namespace WorkflowEngineNS.Functions.DateTimeFunctions
{
    public class DateTimeGetWeekDay : BaseFunction, IWorkflowFunction
    {
        public string Description
        { get { return "Gibt eine Zahl (Integer) zurück, die den Wochentag des mitgegebenen Datums angibt: 0=Montag bis 6=Sonntag"; } }

        public string FunctionName
        { get { return "DateTimeGetWeekDay"; } }

        public string[] Overloads
        {
            get
            {
                return new string[] 
		    {
            "DateTimeGetWeekDay(DateTime)"
                    };
            }
        }

        public VarType ReturnType
        { get { return VarType.Integer; } }

        public DateTime ValidDate
        { get { return DateTime.MinValue; } }

        public DateTimeGetWeekDay()
            : base()
        {
            AddPossibleParameterCount(1);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            DateTime value = GetDateTime(Parameter[0]);

            // .NET's DayOfWeek numbers Sunday as 0, so the value cannot simply be cast. The switch
            // remaps it: Sunday (0) becomes 6 and Monday (1) becomes 0.
            switch (value.DayOfWeek)
            {
                case DayOfWeek.Monday: return 0;
                case DayOfWeek.Tuesday: return 1;
                case DayOfWeek.Wednesday: return 2;
                case DayOfWeek.Thursday: return 3;
                case DayOfWeek.Friday: return 4;
                case DayOfWeek.Saturday: return 5;
                case DayOfWeek.Sunday: return 6;
            }

            // Reached only for a DayOfWeek value outside the seven named days.
            throw new Exception("Invalid Weekday Value in DateTimeGetWeekDay Function");
        }
    }
}
