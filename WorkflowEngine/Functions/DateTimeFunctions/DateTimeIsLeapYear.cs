/*
 * Workflow function that reports whether the year of a given date is a leap year.
 */
using System;

namespace WorkflowEngineNS.Functions.DateTimeFunctions
{
    public class DateTimeIsLeapYear : BaseFunction, IWorkflowFunction
    {

        public string Description
        { get { return "Gibt true zurück, falls es sich bei dem Datum um ein Schaltjahr handelt, sonst false"; } }

        public string FunctionName
        { get { return "DateTimeIsLeapYear"; } }

        public string[] Overloads
        {
            get
            {
                return new string[] 
		    {
                "DateTimeIsLeapYear(DateTime)"
                    };
            }
        }

        public VarType ReturnType
        { get { return VarType.Boolean; } }

        public DateTime ValidDate
        { get { return DateTime.MinValue; } }

        public DateTimeIsLeapYear()
            : base()
        {
            AddPossibleParameterCount(1);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            DateTime date = GetDateTime(Parameter[0]);
            // Only the year is used. DateTime.IsLeapYear applies the Gregorian rule: years
            // divisible by 4 are leap years, except years divisible by 100, unless they are also
            // divisible by 400.
            return DateTime.IsLeapYear(date.Year);
        }
    }
}
