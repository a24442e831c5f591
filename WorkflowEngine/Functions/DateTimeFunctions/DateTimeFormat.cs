/*
 * Workflow function that turns a date into a string using a .NET format string supplied by the
 * caller.
 */
using System;
using System.Globalization;

namespace WorkflowEngineNS.Functions.DateTimeFunctions
{
    public class DateTimeFormat : BaseFunction, IWorkflowFunction
    {
        public string Description
        { get { return "Formatiert ein Datum in einem beliebigen Format und gibt dieses als String zurück"; } }

        public string FunctionName
        { get { return "DateTimeFormat"; } }

        public string[] Overloads
        {
            get
            {
                return new string[] 
		    {
                "DateTimeFormat(DateTime, FormatString)"
                    };
            }
        }

        public VarType ReturnType
        { get { return VarType.String; } }

        public DateTime ValidDate
        { get { return DateTime.MinValue; } }

        public DateTimeFormat()
            : base()
        {
            AddPossibleParameterCount(2);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            DateTime datetime = GetDateTime(Parameter[0]);
            string format = GetString(Parameter[1]);

            // A one-character string is a standard format such as "d" and follows the current
            // culture's patterns. Longer custom patterns use the invariant culture, so
            // "dd/MM/yyyy" always prints slashes whatever the machine's settings. An invalid
            // format throws FormatException from ToString.
            if (format.Length == 1)
                return datetime.ToString(format);
            else
                return datetime.ToString(format, System.Globalization.CultureInfo.InvariantCulture);

        }
    }
}
