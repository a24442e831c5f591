/*
 * Returns the character count of a value's string form.
 */
using System;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    public class Length : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string Description
        {
            get { return "Gibt die Länge einer Zeichenkette zurück"; }
        }


        public string FunctionName
        {
            get { return "Length"; }
        }


        public string[] Overloads
        {
            get
            {
                return new string[] { "Length(Text)" };
            }
        }


        public VarType ReturnType
        {
            get { return VarType.Integer; }
        }


        public DateTime ValidDate
        {
            get { return DateTime.MinValue; }
        }

        #endregion


        #region Constructor

        public Length()
        {
            // Exactly one argument.
            AddPossibleParameterCount(1);
        }

        #endregion


        #region IWorkflowFunction Members


        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // Non-string values are measured after ToString: the number 1234 gives 4, and true
            // gives 4 from "True". Length counts UTF-16 code units, so a character outside the
            // basic plane counts as 2.
            return (Parameter[0].ToString().Length);
        }

        #endregion
    }
}
