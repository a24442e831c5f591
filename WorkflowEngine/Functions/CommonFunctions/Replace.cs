/*
 * Replaces occurrences of a search text with a replacement text through
 * BraroTro.Extensions.ReplaceIgnoreCaseAll. Null arguments are turned into empty strings first, so
 * the helper always receives three non-null strings.
 */
using System;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    public class Replace : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string Description
        {
            get { return "Ersetzt alle Vorkommnisse von 'Search' durch 'Replace' in einem String"; }
        }


        public string FunctionName
        {
            get { return "Replace"; }
        }


        public string[] Overloads
        {
            get
            {
                return new string[] { "Replace(Text, Search, Replace)" };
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

        public Replace()
        {
            // Exactly three arguments.
            AddPossibleParameterCount(3);
        }

        #endregion


        #region IWorkflowFunction Members


        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            // Only a null reference is mapped here. DBNull.Value is not null, but its ToString
            // also yields an empty string.
            string text = Parameter[0] != null ? Parameter[0].ToString() : string.Empty;
            string search = Parameter[1] != null ? Parameter[1].ToString() : string.Empty;
            string rep = Parameter[2] != null ? Parameter[2].ToString() : string.Empty;

            return BraroTro.Extensions.ReplaceIgnoreCaseAll(text, search, rep);
        }

        #endregion
    }
}
