using System;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    /// <summary>
    /// Returns a tab character
    /// </summary>
    public class cTab : BaseFunction, IWorkflowFunction
    {
        /// <summary>
        /// Represents the Functionname
        /// </summary>
        public string Description => "Gibt ein Tabulator zurück.";

        /// <summary>
        /// Represents the Functionname
        /// </summary>
        public string FunctionName => "cTab";

        /// <summary>
        /// Represents the Overloads for this function
        /// </summary>
        public string[] Overloads => new string[] { "cTab" };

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
        public cTab() : base()
        {
            // Zero arguments is the only count registered in the constructor.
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
            // This returns a single horizontal tab character, not spaces, so the width it produces
            // depends on whatever displays the text.
            return "\t";
        }
    }
}
