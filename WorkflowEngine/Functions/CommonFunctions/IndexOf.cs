/*
 * Returns the zero-based position of a search text within a text using String.IndexOf, optionally
 * starting at a given index.
 */
using System;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    public class IndexOf : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string Description
        {
            get { return "Sucht das erste Vorkommen von 'Suche' in einem String und gibt dessen Index zurück"; }
        }


        public string FunctionName
        {
            get { return "IndexOf"; }
        }


        public string[] Overloads
        {
            get
            {
                return new string[] { "IndexOf(Text, Search [, StartIndex])" };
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

        public IndexOf()
        {
            // Two or three arguments; the third is the start index.
            SetMinMaxParameterCount(2, 3);
        }

        #endregion


        #region IWorkflowFunction Members

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            string text = Parameter[0].ToString();
            string search = Parameter[1].ToString();

            // The default start of 0 searches the whole string.
            int startIdx = 0;

            if (Parameter.Length > 2)
                startIdx = GetInteger(Parameter[2]);

            // Gives -1 when the text is not found; IndexOf("abcabc", "c", 3) gives 5. A start
            // index beyond the text length throws ArgumentOutOfRangeException. This overload
            // compares using the current culture.
            return (text.IndexOf(search, startIdx));
        }

        #endregion
    }
}
