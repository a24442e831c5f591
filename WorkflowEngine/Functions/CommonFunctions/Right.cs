/*
 * Returns the last characters of a text, up to a given count.
 */
using System;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    public class Right : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string Description
        {
            get { return "Gibt den rechten Teil in der Länge von Length einer Zeichenkette zurück"; }
        }


        public string FunctionName
        {
            get { return "Right"; }
        }


        public string[] Overloads
        {
            get
            {
                return new string[] { "Right(Text, Length)" };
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

        public Right()
        {
            // Exactly two arguments.
            AddPossibleParameterCount(2);
        }

        #endregion


        #region IWorkflowFunction Members


        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            string s = Parameter[0].ToString();
            // Convert.ToInt32 also accepts numeric strings such as "2".
            int count = Convert.ToInt32(Parameter[1]);

            // A count at or above the length returns the whole text. Right("abcdef", 2) takes
            // Substring(4, 2) and gives "ef".
            if (count >= s.Length)
                return (s);

            return (s.Substring(s.Length - count, count));
        }

        #endregion
    }
}
