using System;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    /// <summary>
    /// Asc(char)
    /// </summary>
    public class Asc : BaseFunction, IWorkflowFunction
    {
        /// <summary>
        /// Represents the Functionname
        /// </summary>
        public string Description => "Gibt den ASCII Wert des ersten Zeichens aus einem String zurück.";

        /// <summary>
        /// Represents the Functionname
        /// </summary>
        public string FunctionName => "Asc";

        /// <summary>
        /// Represents the Overloads for this function
        /// </summary>
        public string[] Overloads => new string[] { "ASC(String)" };

        /// <summary>
        /// Represents the Returntype of the function
        /// </summary>
        public VarType ReturnType => VarType.Integer;

        /// <summary>
        /// Returns the date when the function was last changed
        /// </summary>
        public DateTime ValidDate => DateTime.MinValue;

        /// <summary>
        /// Constructor
        /// </summary>
        public Asc() : base()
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
            // An empty string throws here, because Substring(0, 1) needs at least one character.
            var txt = Parameter[0].ToString().Substring(0, 1);
            // This returns the UTF-16 code of the first character, so "A" and "ABC" both return
            // 65. Characters beyond 127 return values outside ASCII.
            return Convert.ToInt32(Convert.ToChar(txt));
        }
    }
}
