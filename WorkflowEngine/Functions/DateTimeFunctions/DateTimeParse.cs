/*
 * Workflow function that converts a string into a date using an explicit format string.
 */
using System;
using System.Globalization;

namespace WorkflowEngineNS.Functions.DateTimeFunctions
{
    public class DateTimeParse : BaseFunction, IWorkflowFunction
    {

        public string Description
        { get { return "Wandelt ein Datum von einem String in ein DateTime Datentyp um"; } }

        public string FunctionName
        { get { return "DateTimeParse"; } }

        public string[] Overloads
        {
            get
            {
                return new string[] 
		    {
                "DateTimeParse(StringDate, FormatString)"
                    };
            }
        }

        public VarType ReturnType
        { get { return VarType.Date; } }

        public DateTime ValidDate
        { get { return DateTime.MinValue; } }

        public DateTimeParse()
            : base()
        {
            AddPossibleParameterCount(2);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            string datestring = GetString(Parameter[0]);
            string format = GetString(Parameter[1]);
            DateTime result;

            // TryParseExact requires the whole string to match the format under the invariant
            // culture with DateTimeStyles.None, so surrounding whitespace makes it fail. Any
            // mismatch returns null instead of throwing, and callers must handle that.
            if (DateTime.TryParseExact(datestring, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                return result;
            else
                return null;
        }
    }
}
