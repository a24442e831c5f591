/*
 * Registers the workflow function DateTimeAddYears, which adds a whole number of years to a date.
 * It passes AddPartEnum.Year to the shared ExecuteBase, where the parameters are checked and
 * converted.
 */
namespace WorkflowEngineNS.Functions.DateTimeFunctions
{
    public class DateTimeAddYears : DateTimeAddBase, IWorkflowFunction
    {
        public string FunctionName
        { get { return "DateTimeAddYears"; } }

        public string[] Overloads
        {
            get
            {
                return new string[] 
		    {
                "DateTimeAddYears(DateTime, Value)"
                    };
            }
        }

        public object Execute(object[] Parameter)
        {
            return ExecuteBase(Parameter, AddPartEnum.Year);
        }
    }
}
