/*
 * Shared implementation for the DateTimeAdd* functions. Each subclass supplies its function name
 * and overload text and calls ExecuteBase with one AddPartEnum value. ExecuteBase reads a date and
 * an integer amount and applies the matching DateTime.Add* method. Description, ReturnType,
 * ValidDate and the fixed count of two parameters are defined here once for all of them.
 */
using System;

namespace WorkflowEngineNS.Functions.DateTimeFunctions
{
    public abstract class DateTimeAddBase : BaseFunction
    {
        protected enum AddPartEnum { Year, Month, Day, Hour, Minute, Second }


        public string Description
        { get { return "Addiert den angegebenen Wert zum Datum hinzu"; } }

        public VarType ReturnType
        { get { return VarType.Date; } }

        public DateTime ValidDate
        { get { return DateTime.MinValue; } }

        public DateTimeAddBase()
            : base()
        {
            AddPossibleParameterCount(2);
        }

        protected DateTime ExecuteBase(object[] Parameter, AddPartEnum Part)
        {
            CheckParameterCount(Parameter);

            DateTime result = GetDateTime(Parameter[0]);
            // The amount goes through GetInteger, so only whole units can be added; a negative
            // amount subtracts.
            int val = GetInteger(Parameter[1]);

            switch (Part)
            {
                case AddPartEnum.Year: return result.AddYears(val);
                // AddMonths keeps the day of month where it can and otherwise clamps to the
                // month's last day, so 31 January plus one month gives the last day of February.
                case AddPartEnum.Month: return result.AddMonths(val);
                case AddPartEnum.Day: return result.AddDays(val);
                case AddPartEnum.Hour: return result.AddHours(val);
                case AddPartEnum.Minute: return result.AddMinutes(val);
                case AddPartEnum.Second: return result.AddSeconds(val);
            }

            throw new Exception("Invalid Call in DateTimeAdd Function");
        }
    }
}
