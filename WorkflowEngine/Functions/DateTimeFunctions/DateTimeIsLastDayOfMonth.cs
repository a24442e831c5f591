/*
 * Workflow function that reports whether a date falls on the last day of its month.
 */
using System;

namespace WorkflowEngineNS.Functions.DateTimeFunctions
{
    public class DateTimeIsLastDayOfMonth : BaseFunction, IWorkflowFunction
    {
        public string Description
        { get { return "Gibt true zurück, wenn das Datum den letzten Tag eines Monats enthält"; } }

        public string FunctionName
        { get { return "DateTimeIsLastDayOfMonth"; } }

        public string[] Overloads
        {
            get
            {
                return new string[] 
		    {
                    "DateTimeIsLastDayOfMonth(DateTime)"
                    };
            }
        }

        public VarType ReturnType
        { get { return VarType.Boolean; } }

        public DateTime ValidDate
        { get { return DateTime.MinValue; } }

        public DateTimeIsLastDayOfMonth()
            : base()
        {
            AddPossibleParameterCount(1);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            DateTime value = GetDateTime(Parameter[0]);

            // Only on a month's last day does the next day belong to another month, so 28 February
            // in a non-leap year returns true and 28 February in a leap year returns false. For
            // DateTime.MaxValue, AddDays throws ArgumentOutOfRangeException.
            return value.Month != value.AddDays(1).Month;
        }
    }
}
