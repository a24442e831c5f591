/*
 * Registers the workflow function DateTimeAddMonths, which adds a whole number of months to a
 * date. It passes AddPartEnum.Month to the shared ExecuteBase, where the parameters are checked
 * and converted.
 */
namespace WorkflowEngineNS.Functions.DateTimeFunctions
{
    public class DateTimeAddMonths : DateTimeAddBase, IWorkflowFunction
    {
        public string FunctionName
        { get { return "DateTimeAddMonths"; } }

        public string[] Overloads
        {
            get
            {
                return new string[] 
		    {
                "DateTimeAddMonths(DateTime, Value)"
                    };
            }
        }

        public object Execute(object[] Parameter)
        {
            return ExecuteBase(Parameter, AddPartEnum.Month);
        }
    }
}
