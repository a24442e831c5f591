/*
 * Returns a value's text with leading and trailing whitespace removed. Non-string values are
 * converted with ToString first.
 */
using System;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    public class Trim : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string Description
        {
            get { return "Entfernt die Leerzeichen am Anfang und am Ende einer Zeichenkette"; }
        }


        public string FunctionName
        {
            get { return "Trim"; }
        }


        public string[] Overloads
        {
            get
            {
                return new string[] { "Trim(Text)" };
            }
        }


        public VarType ReturnType
        {
            get { return VarType.String; }
        }


        public DateTime ValidDate
        {
            get { return DateTime.MinValue; }
        }

        #endregion


        #region Constructor

        public Trim()
        {
            // Exactly one argument.
            AddPossibleParameterCount(1);
        }

        #endregion


        #region IWorkflowFunction Members


        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // String.Trim removes all Unicode whitespace at both ends, including tabs and line
            // breaks, not only spaces. Whitespace inside the text is kept.
            return (Parameter[0].ToString().Trim());
        }

        #endregion
    }
}
