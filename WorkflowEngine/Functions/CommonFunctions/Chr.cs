using System;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    /// <summary>
    /// Chr(int)
    /// </summary>
    public class Chr : BaseFunction, IWorkflowFunction
    {
        /// <summary>
        /// Represents the Functionname
        /// </summary>
        public string Description => "Gibt ein Zeichen aufgrund seines ASCII Wertes zurück.";

        /// <summary>
        /// Represents the Functionname
        /// </summary>
        public string FunctionName => "Chr";

        /// <summary>
        /// Represents the Overloads for this function
        /// </summary>
        public string[] Overloads => new string[] { "CHR(Integer)" };

        /// <summary>
        /// Represents the Returntype of the function
        /// </summary>
        public VarType ReturnType => VarType.String;

        /// <summary>
        /// Returns the date when the function was last changed
        /// </summary>
        public DateTime ValidDate => DateTime.MinValue;

        /// <summary>
        /// Constructor
        /// </summary>
        public Chr() : base()
        {
            AddPossibleParameterCount(1);
        }

        /// <summary>
        /// Runs the function and return the value
        /// </summary>
        /// <param name="Parameter"></param>
        /// <returns></returns>
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // This cast unboxes, so the argument must arrive as a boxed int. A long, double or
            // numeric string throws InvalidCastException. Chr(65) returns "A".
            return ((char)((int)Parameter[0])).ToString();
        }
    }
}
