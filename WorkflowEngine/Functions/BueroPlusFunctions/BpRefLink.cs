/*
 * Starts whatever the given reference string names, using it as a process's FileName, and reports
 * whether a process was started. Any exception while starting is logged through Utility.LogError
 * with the UserError event id and becomes a false result. The workflow can therefore branch on the
 * outcome instead of stopping on an error.
 */
using System;
using System.Diagnostics;
using WorkflowEngineNS.Functions;
using BraroTro;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
    class BpRefLink : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string FunctionName
        {
            get { return "BpRefLink"; }
        }


        public VarType ReturnType
        {
            get { return VarType.Boolean; }
        }


        public string[] Overloads
        {
            get
            {
                return new string[] { "BpRefLink(\"BpRef\")" };
            }
        }


        public string Description
        {
            get { return ("Ruft einen BpRef Link auf"); }
        }


        public DateTime ValidDate
        {
            get { return (dateV0172); }
        }

        #endregion


        #region Constructor

        public BpRefLink()
        {
            // Exactly one argument is accepted.
            SetMinMaxParameterCount(1, 1);
        }

        #endregion


        #region IWorkflowFunction Members


        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            string bpRef = GetString(Parameter[0]);

            try
            {
                ProcessStartInfo psi = new ProcessStartInfo();
                psi.FileName = bpRef;

                Process p = new Process();
                p.StartInfo = psi;
                // Process.Start returns false when no new process resource was started, for
                // example when an existing one is reused. That value is passed straight back.
                return p.Start();
            }
            catch (Exception ex)
            {
                Utility.LogError(ex, "Fehler beim Ausführen von BpRefLink: " + bpRef, Utility.EventIdEnum.UserError);
                return (false);
            }
        }


        #endregion
    }
}
