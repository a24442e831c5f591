/*
 * Returns the lowercase form of a value's text. Non-string values are converted with ToString
 * first.
 */
using System;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    public class ToLower : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string Description
        {
            get { return "Gibt eine in Kleinbuchstaben konvertierte Kopie dieser Zeichenfolge zurück"; }
        }


        public string FunctionName
        {
            get { return "ToLower"; }
        }


        public string[] Overloads
        {
            get
            {
                return new string[] { "ToLower(Text)" };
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

        public ToLower()
        {
            // Exactly one argument.
            AddPossibleParameterCount(1);
        }

        #endregion


        #region IWorkflowFunction Members


        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // ToLower without a culture argument uses the current culture, so the result depends
            // on the thread's culture. The bool true becomes "true", from "True".
            return (Parameter[0].ToString().ToLower());
        }

        #endregion
    }
}
