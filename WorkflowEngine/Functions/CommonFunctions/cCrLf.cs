using System;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    /// <summary>
    /// Returns CrLf caracter combination
    /// </summary>
    public class cCrLf : BaseFunction, IWorkflowFunction
    {
        /// <summary>
        /// Represents the Functionname
        /// </summary>
        public string Description => "Gibt einen Zeilenumbruch (carriage return + line feed) zurück.";

        /// <summary>
        /// Represents the Functionname
        /// </summary>
        public string FunctionName => "cCrLf";

        /// <summary>
        /// Represents the Overloads for this function
        /// </summary>
        public string[] Overloads => new string[] { "cCrLf" };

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
        public cCrLf() : base()
        {
            // Zero arguments is the only count registered in the constructor, so the function is
            // used without any values.
            AddPossibleParameterCount(0);
        }

        /// <summary>
        /// Runs the function and return the value
        /// </summary>
        /// <param name="Parameter"></param>
        /// <returns></returns>
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // This is always the fixed two-character sequence carriage return plus line feed,
            // whatever Environment.NewLine is on the running platform.
            return "\r\n";
        }
    }
}
