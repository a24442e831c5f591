/*
 * Forwards a named function, a table and an id value to
 * WorkflowEngine.BpApplicationInstance.FunctionCall and returns its result unchanged. Only the
 * function name is required. Table, value and connection each fall back to an empty string when
 * not supplied, so FunctionCall always receives four strings.
 */
using BpApplication;
using BraroTro;
using System;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
    public class BueroPlusFunctionCall : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string FunctionName
        {
            get { return "BueroPlusFunctionCall"; }
        }


        public VarType ReturnType
        {
            get { return VarType.String; }
        }


        public string[] Overloads
        {
            get
            {
                return new string[] { "BueroPlusFunctionCall(\"Funktion\", \"Tabelle\", IdWert [, \"Verbindung\"])" };
            }
        }


        public string Description
        {
            get { return ("Mit diesem Befehl können verschiedene Funktionen von Büro+ aufgerufen werden (siehe Hilfe)."); }
        }


        public DateTime ValidDate
        {
            get { return (dateV0141); }
        }

        #endregion


        #region Konstruktoren

        public BueroPlusFunctionCall()
        {
            // Accepts 1 to 4 arguments, read by position. A later argument can only be given if
            // all earlier ones are given too.
            SetMinMaxParameterCount(1, 4);
        }

        #endregion

        #region IWorkflowFunction Members

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            string func = GetString(Parameter[0]);

            string table = string.Empty;
            if (Parameter.Length > 1)
                table = GetString(Parameter[1]);

            string val = string.Empty;
            // The id value is passed on as a string, whatever type it had in the workflow.
            if (Parameter.Length > 2)
                val = GetString(Parameter[2]);

            string bplConn = string.Empty ;

            if (Parameter.Length > 3)
                bplConn = GetString(Parameter[3]);

            return WorkflowEngine.BpApplicationInstance.FunctionCall(bplConn, func, table, val);
        }

        #endregion
    }
}
