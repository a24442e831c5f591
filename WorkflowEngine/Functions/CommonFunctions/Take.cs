/*
 * Splits a text at a delimiter and returns the part at a zero-based index, or an empty string if
 * there is no such part.
 */
using BraroTro;
using System;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    public class Take : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string Description
        {
            get { return "Splittet einen String mittels einem Delimiter auf und gibt den Wert, der unter Index vorhanden ist, zurück."; }
        }


        public string FunctionName
        {
            get { return "Take"; }
        }


        public string[] Overloads
        {
            get
            {
                return new string[] { "Take(Text, Delimiter, Index)" };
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

        public Take()
        {
            // Exactly three arguments: the text, the delimiter and the index.
            AddPossibleParameterCount(3);
        }

        #endregion


        #region IWorkflowFunction Members


        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            string text = Parameter[0].ToString();
            string delimiter = Parameter[1].ToString();
            int index = Convert.ToInt32(Parameter[2]);

            string[] text2 = text.Split(delimiter);

            // Take("a;b;c", ";", 1) gives "b". An index of 3 or -1 gives "" instead of throwing.
            if ((index < 0) || (index >= text2.Length))
                return (string.Empty);

            return (text2[index]);
        }

        #endregion
    }
}
