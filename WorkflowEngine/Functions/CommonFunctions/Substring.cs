/*
 * Returns part of a text from a zero-based start, either to the end or for a given length. A
 * length that reaches past the end is clamped to the text.
 */
using System;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    public class Substring : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string Description
        {
            get { return "Gibt eine Teilzeichenfolge ab der angegebenen Position zurück"; }
        }


        public string FunctionName
        {
            get { return "Substring"; }
        }


        public string[] Overloads
        {
            get
            {
                return new string[] { "Substring(Text, Start)", "Substring(Text, Start, Length)" };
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

        public Substring()
        {
            AddPossibleParameterCount(2);
            // Two or three arguments; the third is the length.
            AddPossibleParameterCount(3);
        }

        #endregion


        #region IWorkflowFunction Members


        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            string s = Parameter[0].ToString();
            int start = Convert.ToInt32(Parameter[1]);

            // A start at or past the end gives an empty string instead of an exception.
            if (start >= s.Length)
                return (string.Empty);

            if (Parameter.Length == 2)
            {
                return (s.Substring(start));
            }

            int length = Convert.ToInt32(Parameter[2]);

            // For "abcdef" with start 2, length 3 gives 5 < 6 and returns "cde". Length 10 goes
            // past the end and returns "cdef".
            if ((start + length) < s.Length)
                return (s.Substring(start, length));
            else
                return (s.Substring(start));
        }

        #endregion
    }
}
