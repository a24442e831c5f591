/*
 * Returns the month number, from 1 to 12, of the single argument after the inherited GetDateTime
 * helper converts it.
 */
using System;
using WorkflowData;
using WorkflowPlugin;

namespace WorkflowEngineNS.Functions.DateTimeFunctions
{
    public class Month : BaseFunction, IWorkflowFunction
    {
        public string Description => "Gibt den Monat eines Datums als Integer zurück";

        public string FunctionName => "Month";

        public string[] Overloads => new string[] { "Month(DateTime)" };

        public VarType ReturnType => VarType.Integer;

        public DateTime ValidDate => DateTime.MinValue;

        public Month()
            : base()
        {
            AddPossibleParameterCount(1);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            var dateTime = GetDateTime(Parameter[0]);

            // Only the month is returned; year and day are dropped, so dates in the same month of
            // different years give the same number.
            return dateTime.Month;
        }
    }
}
