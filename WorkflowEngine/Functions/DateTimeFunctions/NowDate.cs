/*
 * Workflow function without parameters that returns today's local date at midnight.
 */
using System;

namespace WorkflowEngineNS.Functions.DateTimeFunctions
{
    public class NowDate : BaseFunction, IWorkflowFunction
    {
        public string Description
        { get { return "Gibt das aktuelle Datum zurück."; } }

        public string FunctionName
        { get { return "NowDate"; } }

        public string[] Overloads
        {
            get
            {
                return new string[] 
		    {
                "NowDate"
                    };
            }
        }

        public VarType ReturnType
        { get { return VarType.Date; } }

        public DateTime ValidDate
        { get { return DateTime.MinValue; } }

        public NowDate()
            : base()
        {
            AddPossibleParameterCount(0);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            // Date strips the time of day, so unlike Now the result equals any other date-only
            // value for the same day.
            return DateTime.Now.Date;
        }
    }
}
