/*
 * Returns the first characters of a text, up to a given count.
 */
using System;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    public class Left : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string Description
        {
            get { return "Gibt den linken Teil in der Länge von Length einer Zeichenkette zurück"; }
        }


        public string FunctionName
        {
            get { return "Left"; }
        }


        public string[] Overloads
        {
            get
            {
                return new string[] { "Left(Text, Length)" };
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

        public Left()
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
            // Convert.ToInt32 also accepts numeric strings such as "3".
            int count = Convert.ToInt32(Parameter[1]);

            // A count at or above the length returns the whole text: Left("abc", 5) gives "abc".
            // Left("abcdef", 2) reaches Substring(0, 2) and gives "ab".
            if (count >= s.Length)
                return (s);

            return (s.Substring(0, count));
        }

        #endregion
    }
}
