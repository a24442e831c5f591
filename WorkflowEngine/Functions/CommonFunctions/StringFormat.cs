/*
 * Brings string.Format to scripts. The first parameter is the composite format text, and the
 * parameters after it are meant to fill its numbered placeholders.
 */
using System;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    using BraroTro;

    public class StringFormat : BaseFunction, IWorkflowFunction
    {
        #region Properties

        public string Description
        {
            get
            {
                return "Formatiert einen String analog der string.Format Methode in C#";
            }
        }

        public string FunctionName
        {
            get
            {
                return "StringFormat";
            }
        }

        public string[] Overloads
        {
            get
            {
                return new string[]
                {
                    "StringFormat(Text, Value)",
                    "StringFormat(Text, Value1, Value2, ValueX)"
                };
            }
        }

        public VarType ReturnType
        {
            get
            {
                return VarType.String;
            }
        }

        public DateTime ValidDate
        {
            get
            {
                return this.dateV0161;
            }
        }

        #endregion

        #region Constructors

        public StringFormat()
        {
            // The format text plus up to ninety-nine values are accepted, with at least one value
            // required.
            this.SetMinMaxParameterCount(2, 100);
        }
        #endregion

        #region Methods

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            string format = GetString(Parameter[0]);
            object[] args = null;
            if (Parameter.Length > 1)
            {
                args = Parameter.GetRange(1);
            }

            // Example: StringFormat("{0}/{1}", 3, 10) gives 3/10. A placeholder index with no
            // matching value makes string.Format throw a FormatException, which is not caught
            // here.
            return string.Format(format, args);
        }
        #endregion
    }
}
