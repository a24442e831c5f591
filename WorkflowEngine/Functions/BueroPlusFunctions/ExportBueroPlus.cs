/*
 * Runs a data export through WorkflowEngine.BpApplicationInstance.Export, using a module, a group
 * and a layout file, optionally on a named connection, and returns that call's result. All three
 * export settings are converted with GetString at the point of the call.
 */
using BpApplication;
using System;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
    public class ExportBueroPlus : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string FunctionName
        {
            get { return ("ExportBueroPlus"); }
        }


        public VarType ReturnType
        {
            get { return VarType.Boolean; }
        }


        public string[] Overloads
        {
            get
            {
                return (new string[] { "ExportBueroPlus(\"Modul\", \"Gruppe\", \"LayoutFile\" [, \"Verbindung\"])" });
            }
        }


        public string Description
        {
            get { return ("Mit dieser Funktion können Daten über die in Büro+ definierten Export Layouts exportiert werden"); }
        }


        public DateTime ValidDate
        {
            get { return (dateV0132); }
        }

        #endregion


        #region Konstruktoren

        public ExportBueroPlus()
        {
            // Three or four arguments; the fourth selects the connection.
            SetMinMaxParameterCount(3, 4);
        }

        #endregion


        #region IWorkflowFunction Members

        public object Execute(object[] Parameter)
        {
            // Stays empty in the three-argument form. It is passed last, after the three export
            // settings, whereas the other back-end calls in this folder take the connection first.
            string bplConn = string.Empty;

            if (Parameter.Length >= 4)
                bplConn = GetString(Parameter[3]);

            return WorkflowEngine.BpApplicationInstance.Export(GetString(Parameter[0]), GetString(Parameter[1]), GetString(Parameter[2]), bplConn);
        }

        #endregion
    }
}
