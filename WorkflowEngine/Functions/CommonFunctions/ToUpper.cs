/*
 * Returns the uppercase form of a value's text. Non-string values are converted with ToString
 * first.
 */
using System;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    public class ToUpper : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string Description
        {
            get { return "Gibt eine in Grossbuchstaben konvertierte Kopie dieser Zeichenfolge zurück"; }
        }


        public string FunctionName
        {
            get { return "ToUpper"; }
        }


        public string[] Overloads
        {
            get
            {
                return new string[] { "ToUpper(Text)" };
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

        public ToUpper()
        {
            // Exactly one argument.
            AddPossibleParameterCount(1);
        }

        #endregion


        #region IWorkflowFunction Members


        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // ToUpper without a culture argument uses the current culture, so the result depends
            // on the thread's culture. The bool true becomes "TRUE", from "True".
            return (Parameter[0].ToString().ToUpper());
        }

        #endregion
    }
}
