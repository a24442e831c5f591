/*
 * Reports whether a workflow value is present, treating both a null reference and DBNull.Value as
 * missing.
 */
using System;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    public class HasValue : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string Description
        {
            get { return "Gibt true zurück, wenn das angegebenen Feld einen Wert enthält (ungleich NULL ist)"; }
        }


        public string FunctionName
        {
            get { return "HasValue"; }
        }


        public string[] Overloads
        {
            get
            {
                return new string[] { "HasValue(Wert)" };
            }
        }


        public VarType ReturnType
        {
            get { return VarType.Boolean; }
        }


        public DateTime ValidDate
        {
            get { return DateTime.MinValue; }
        }

        #endregion


        #region Constructor

        public HasValue()
        {
            // Exactly one argument.
            AddPossibleParameterCount(1);
        }

        #endregion


        #region IWorkflowFunction Members


        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // Only null and DBNull count as missing; an empty string, zero or false all give true.
            // The DBNull check compares references, which works because DBNull.Value is the type's
            // single instance.
            return (Parameter[0] != null && Parameter[0] != DBNull.Value);
        }

        #endregion
    }
}
