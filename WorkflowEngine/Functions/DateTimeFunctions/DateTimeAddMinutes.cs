/*
 * Registers the workflow function DateTimeAddMinutes, which adds a whole number of minutes to a
 * date. It passes AddPartEnum.Minute to the shared ExecuteBase, where the parameters are checked
 * and converted.
 */
namespace WorkflowEngineNS.Functions.DateTimeFunctions
{
    public class DateTimeAddMinutes : DateTimeAddBase, IWorkflowFunction
    {
        public string FunctionName
        { get { return "DateTimeAddMinutes"; } }

        public string[] Overloads
        {
            get
            {
                return new string[] 
		    {
                "DateTimeAddMinutes(DateTime, Value)"
                    };
            }
        }

        public object Execute(object[] Parameter)
        {
            return ExecuteBase(Parameter, AddPartEnum.Minute);
        }
    }
}
