/*
 * Workflow function DateDiff. It converts the first two parameters to DateTime values, subtracts
 * the start from the end, and returns the span as a decimal. The unit comes from the third
 * parameter and can be days, hours, minutes, seconds or milliseconds. The unit is checked before
 * the subtraction, so an unknown unit raises an exception instead of producing a value.
 */
using System;
using System.Linq;

namespace WorkflowEngineNS.Functions.DateTimeFunctions
{
    public class DateDiff : BaseFunction, IWorkflowFunction
    {
        public string Description
        { get { return "Berechnet die Zeitdifferenz zwischen zwei Daten in der gewünschten Einheit"; } }

        public string FunctionName
        { get { return "DateDiff"; } }

        public string[] Overloads
        {
            get
            {
                return new string[] 
		    {
                "DateDiff(DateStart, DateEnd, Unit)"
                    };
            }
        }

        public VarType ReturnType
        { get { return VarType.Decimal; } }

        public DateTime ValidDate
        { get { return dateV0137; } }

        public DateDiff()
            : base()
        {
            AddPossibleParameterCount(3);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            DateTime start = GetDateTime(Parameter[0]);
            DateTime end = GetDateTime(Parameter[1]);
            string unit = Parameter[2].ToString();

            // The check compares the unit exactly as ToString gives it, so upper-case forms such
            // as "D" or "MS" are rejected.
            if (!(new string[] { "d", "h", "m", "s", "ms" }).Contains(unit))
                throw new Exception("Dritter Parameter kann folgenden Inhalt haben: d (Tage), h (Stunden), m (Minuten),  s (Sekunden), ms (Millisekunden)");

            // End minus start, so the result is negative when the end lies before the start: 36
            // hours backwards gives -1.5 for "d".
            TimeSpan diff = end - start;

            switch (unit)
            {
                // The Total* properties are fractional doubles cast to decimal, so 36 hours in
                // unit "d" yields 1.5, not 1.
                case "d": return (Decimal)diff.TotalDays;
                case "h": return (Decimal)diff.TotalHours;
                case "m": return (Decimal)diff.TotalMinutes;
                case "s": return (Decimal)diff.TotalSeconds;
                case "ms": return (Decimal)diff.TotalMilliseconds;
            }

            // Reached only if the switch and the list of allowed units above were to disagree.
            throw new Exception("Unbekannter Fehler in DateDiff Funktion");
        }
    }
}
