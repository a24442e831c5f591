/*
 * Registers the workflow function DateTimeAddSeconds, which adds a whole number of seconds to a
 * date. It passes AddPartEnum.Second to the shared ExecuteBase, where the parameters are checked
 * and converted.
 */
namespace WorkflowEngineNS.Functions.DateTimeFunctions
{
    public class DateTimeAddSeconds : DateTimeAddBase, IWorkflowFunction
    {
        public string FunctionName
        { get { return "DateTimeAddSeconds"; } }

        public string[] Overloads
        {
            get
            {
                return new string[] 
		    {
                "DateTimeAddSeconds(DateTime, Value)"
                    };
            }
        }

        public object Execute(object[] Parameter)
        {
            return ExecuteBase(Parameter, AddPartEnum.Second);
        }
    }
}
