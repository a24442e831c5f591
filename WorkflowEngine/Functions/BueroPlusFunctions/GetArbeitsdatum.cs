/*
 * Returns the working date for a connection. It calls the static
 * BpApplication.BPApplication.GetArbeitsdatum, not the shared WorkflowEngine.BpApplicationInstance
 * used by several other functions here. With no argument, an empty connection name is passed.
 */
using BpApplication;
using System;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
    public class GetArbeitsdatum : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string FunctionName
        {
            get { return "GetArbeitsdatum"; }
        }


        public VarType ReturnType
        {
            get { return VarType.Date; }
        }


        public string[] Overloads
        {
            get
            {
                return new string[] { "GetArbeitsdatum()", "GetArbeitsdatum(\"Verbindung\")" };
            }
        }


        public string Description
        {
            get
            {
                return "Gibt das Arbeitsdatum des angegebenen Mandanten zurück.";
            }
        }


        public DateTime ValidDate
        {
            get { return (dateV0178); }
        }

        #endregion


        #region Konstruktoren

        public GetArbeitsdatum()
        {
            // Zero or one argument.
            SetMinMaxParameterCount(0, 1);
        }

        #endregion


        #region IWorkflowFunction Members

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            // The connection name is used as given, without the lowercasing that
            // GetNextAddressNumber applies to its connection name.
            string bp = (Parameter.Length > 0) ? Parameter[0].ToString() : string.Empty;
            return BpApplication.BPApplication.GetArbeitsdatum(bp);
        }

        #endregion
    }
}
