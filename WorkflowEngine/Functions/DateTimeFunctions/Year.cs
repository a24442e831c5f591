/*
 * Returns the year of the single argument as an integer, after the inherited GetDateTime helper
 * converts it.
 */
using System;
using WorkflowData;
using WorkflowPlugin;


namespace WorkflowEngineNS.Functions.DateTimeFunctions
{
    public class Year : BaseFunction, IWorkflowFunction
    {
        public string Description => "Gibt das Jahr eines Datums als Integer zurück";

        public string FunctionName => "Year";

        public string[] Overloads => new string[] { "Year(DateTime)" };

        public VarType ReturnType => VarType.Integer;

        public DateTime ValidDate => DateTime.MinValue;

        public Year()
            : base()
        {
            AddPossibleParameterCount(1);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            var dateTime = GetDateTime(Parameter[0]);

            // DateTime.Year ranges from 1 to 9999, so the result always fits in an integer.
            return dateTime.Year;
        }
    }
}
