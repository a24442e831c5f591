/*
 * Registers the workflow function DateTimeAddDays, which adds a whole number of days to a date. It
 * passes AddPartEnum.Day to the shared ExecuteBase, where the parameters are checked and
 * converted.
 */
namespace WorkflowEngineNS.Functions.DateTimeFunctions
{
    public class DateTimeAddDays : DateTimeAddBase, IWorkflowFunction
    {
        public string FunctionName
        { get { return "DateTimeAddDays"; } }

        public string[] Overloads
        {
            get
            {
                return new string[] 
		    {
                "DateTimeAddDays(DateTime, Value)"
                    };
            }
        }

        public object Execute(object[] Parameter)
        {
            return ExecuteBase(Parameter, AddPartEnum.Day);
        }
    }
}
