/*
 * Picks one of the value arguments by a zero-based index, given as the first argument, and returns
 * it as a string. The index is shifted by one to skip itself in the parameter array, and an
 * out-of-range index yields an empty string.
 */
using System;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    public class Select : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string Description
        {
            get { return "Wählt einen Wert von der Auflistung aufgrund des Index aus und gibt diesen zurück."; }
        }


        public string FunctionName
        {
            get { return "Select"; }
        }


        public string[] Overloads
        {
            get
            {
                return new string[] { "Select(Index, Value0, Value1, Value2, ValueX)" };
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

        public Select()
        {
            // At least two arguments with no upper limit: the index plus one or more values.
            SetMinMaxParameterCount(2, Int32.MaxValue);
        }

        #endregion


        #region IWorkflowFunction Members


        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // The +1 skips the index argument itself: Select(1, "a", "b", "c") gives idx 2 and
            // returns "b".
            int idx = Convert.ToInt32(Parameter[0]) + 1;

            // An index past the last value returns an empty string instead of throwing. Select(3,
            // "a", "b", "c") gives idx 4, equal to Parameter.Length, and so "".
            if ((idx < 0) || (idx >= Parameter.Length))
                return (string.Empty);

            string strValue = Parameter[idx].ToString();

            return (strValue);
        }

        #endregion
    }
}
