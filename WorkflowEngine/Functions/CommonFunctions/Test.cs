/*
 * Defines a script function named Test. Its Execute ignores its parameters and returns whatever
 * BpApplication.BPApplication.PrintVorgangProcess gives back when called with three empty strings.
 */
using System;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    public class Test : BaseFunction
    {

        #region Properties

        public string FunctionName { get { return "Test"; } }
        public VarType ReturnType { get { return VarType.Integer; } }

        public string[] Overloads
        {
            get
            {
                return new string[]
                {
                    "Test()"
                };
            }
        }

        public string Description
        {
            get
            {
                return "Test statische Variablen";
            }
        }

        public DateTime ValidDate
        {
            get
            {
                return this.dateV0162;
            }
        }
        #endregion

        #region Methods

        static int _counter = 0;

        public object Execute(object[] Parameter)
        {
            return BpApplication.BPApplication.PrintVorgangProcess("", "", "");
        }
        #endregion
    }
}
