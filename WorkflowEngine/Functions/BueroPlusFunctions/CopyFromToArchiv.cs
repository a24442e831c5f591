/*
 * Copies the current record of a table into its history, or back, through
 * WorkflowEngine.BpApplicationInstance.CopyFromToArchiv; the record is selected by an index name,
 * field and value. The table argument may carry a connection prefix separated by a colon. A
 * failure reported through errMsg and an exception thrown by the copy call are both turned into an
 * error message via SendMessage and a false result, so neither reaches the workflow as an
 * exception.
 */
using BpApplication;
using BraroTro;
using System;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
    public class CopyFromToArchiv : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string FunctionName
        {
            get { return "CopyFromToArchiv"; }
        }


        public VarType ReturnType
        {
            get { return VarType.Boolean; }
        }


        public string[] Overloads
        {
            get
            {
                return (new string[] { "CopyFromToArchiv(\"Tabelle\", \"IndexName\", \"IndexFeld\", IndexWert)" });
            }
        }


        public string Description
        {
            get { return ("Diese Funktion kopiert den aktuellen Datensatz in die History beziehungsweise aus der History zurück"); }
        }


        public DateTime ValidDate
        {
            get { return (dateV0160); }
        }

        #endregion


        #region Konstruktoren

        public CopyFromToArchiv()
        {
            // Exactly four arguments.
            SetMinMaxParameterCount(4, 4);
        }

        #endregion

        #region IWorkflowFunction Members


        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            string tabelle = Parameter[0].ToString();
            string indexName = Parameter[1].ToString();
            string indexFeld = Parameter[2].ToString();
            string indexWert = Parameter[3].ToString();
            string cc = string.Empty;

            // A prefixed table such as "X:Adressen" becomes cc = "X" and tabelle = "Adressen".
            // Without a colon, cc stays empty.
            if (tabelle.Contains(":"))
            {
                string[] ccTable = tabelle.Split(new char[] { ':' });
                cc = ccTable[0];
                tabelle = ccTable[1];
            }

            bool success;
            try
            {
                string errMsg;

                success = WorkflowEngine.BpApplicationInstance.CopyFromToArchiv(cc, tabelle, indexName, indexFeld, indexWert, out errMsg);

                // errMsg is only used when the call reports failure.
                if (! success)
                    SendMessage(errMsg, 0, MessageTypeEnum.Error, Utility.EventIdEnum.UserError);
            }
            catch (Exception ex)
            {
                // An exception is reported the same way as an unsuccessful result.
                SendMessage(ex.Message, 0, MessageTypeEnum.Error, Utility.EventIdEnum.UserError);
                success = false;
            }

            return success;
        }

        #endregion
    }
}
