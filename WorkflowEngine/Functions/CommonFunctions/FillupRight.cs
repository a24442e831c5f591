/*
 * Exposes the FillupRight extension on string as a workflow function that takes a text, a fill
 * value and a target length. Execute converts the three arguments and returns whatever the
 * extension produces.
 */
using BraroTro;
using System;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    public class FillupRight : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string Description
        {
            get { return "Füllt einen String auf der rechten Seite mit dem gleichen Zeichen auf, bis die angegebenen Länge erreicht ist."; }
        }


        public string FunctionName
        {
            get { return "FillupRight"; }
        }


        public string[] Overloads
        {
            get
            {
                return new string[] { "FillupRight(Text, C, Length)" };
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

        public FillupRight()
        {
            // Exactly three arguments.
            AddPossibleParameterCount(3);
        }

        #endregion


        #region IWorkflowFunction Members


        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            string text = Parameter[0].ToString();
            // The fill value is passed as a whole string, converted with ToString.
            string c = Parameter[1].ToString();
            // Converted with BaseFunction.GetInteger, unlike FillupLeft, which uses
            // Convert.ToInt32 for the same argument.
            int length = GetInteger(Parameter[2]);

            return (text.FillupRight(c, length));
        }

        #endregion
    }
}
