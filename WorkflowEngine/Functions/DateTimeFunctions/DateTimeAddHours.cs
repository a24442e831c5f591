/*
 * Registers the workflow function DateTimeAddHours, which adds a whole number of hours to a date.
 * It passes AddPartEnum.Hour to the shared ExecuteBase, where the parameters are checked and
 * converted.
 */
namespace WorkflowEngineNS.Functions.DateTimeFunctions
{
    public class DateTimeAddHours : DateTimeAddBase, IWorkflowFunction
    {
        public string FunctionName
        { get { return "DateTimeAddHours"; } }

        public string[] Overloads
        {
            get
            {
                return new string[] 
		    {
                "DateTimeAddHours(DateTime, Value)"
                    };
            }
        }

        public object Execute(object[] Parameter)
        {
            return ExecuteBase(Parameter, AddPartEnum.Hour);
        }
    }
}
