using BraroTro;
using System;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    /// <summary>
    /// Contains
    /// </summary>
    public class Contains : BaseFunction, IWorkflowFunction
    {
        /// <summary>
        /// Represents the description
        /// </summary>
        public string Description => "Prüft, ob ein bestimmter Text in einem String enthalten ist oder nicht. Gibt true zurück, wenn ja.";

        /// <summary>
        /// Represents the Functionname
        /// </summary>
        public string FunctionName => "Contains";

        /// <summary>
        /// Represents the Overloads for this function
        /// </summary>
        public string[] Overloads => new string[] { "Contains(Text, Search)" };

        /// <summary>
        /// Represents the Returntype of the function
        /// </summary>
        public VarType ReturnType => VarType.Boolean;

        /// <summary>
        /// Return the last date of change
        /// </summary>
        public DateTime ValidDate => DateTime.MinValue;

        /// <summary>
        /// Constructor
        /// </summary>
        public Contains() : base()
        {
            AddPossibleParameterCount(2);
        }

        /// <summary>
        /// Executes the Function
        /// </summary>
        /// <param name="Parameter"></param>
        /// <returns></returns>
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // Both arguments are compared as text, so numbers match on their string form. A null
            // argument throws here before any search is done.
            string txt = Parameter[0].ToString();
            string search = Parameter[1].ToString();
            // ContainsIgnoreCase comes from BraroTro. The description promises a case-insensitive
            // match that returns true when Search occurs in Text.
            return txt.ContainsIgnoreCase(search);
        }
    }
}
