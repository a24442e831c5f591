/*
 * Creates a user message through WorkflowEngine.BpApplicationInstance.BenutzerNachricht from a
 * text, a priority number and an all-clients flag, optionally on a named connection. Execute reads
 * the three required arguments through the BaseFunction converters and adds a freshly requested
 * command id. It returns true once the call comes back; an exception from the call goes straight
 * to the caller.
 */
using BraroTro;
using System;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
    public class Benutzernachricht : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string FunctionName
        {
            get { return "Benutzernachricht"; }
        }


        public VarType ReturnType
        {
            get { return VarType.Boolean; }
        }


        public string[] Overloads
        {
            get
            {
                return new string[] { "Benutzernachricht(\"Meldung\", Priorität:0=Normal/1=Niedrig/2=Hoch, AlleMandanten [, \"Verbindung\"])" };
            }
        }


        public string Description
        {
            get { return ("Mit dieser Funktion wird für alle Benutzer mit der Zuordnung der Benutzernachrichten auf \"COM - Schnittstelle\" eine Nachricht erstellt."); }
        }


        public DateTime ValidDate
        {
            get { return (dateV0140); }
        }

        #endregion


        #region Konstruktoren

        public Benutzernachricht()
        {
            // Three or four arguments; the fourth selects the connection.
            SetMinMaxParameterCount(3, 4);
        }

        #endregion


        #region IWorkflowFunction Members

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            string meldung = GetString(Parameter[0]);
            int prioritaet = GetInteger(Parameter[1]);
            bool alleMandanten = GetBoolean(Parameter[2]);
            // Stays empty in the three-argument form and is handed to the call unchanged.
            string bplConn = string.Empty;

            if (Parameter.Length >= 4)
                bplConn = GetString(Parameter[3]);

            // A new id is requested from Utility.GetUniqueString on each call and passed along
            // with the message.
            string cmdId = Utility.GetUniqueString();
            WorkflowEngine.BpApplicationInstance.BenutzerNachricht(bplConn, meldung, cmdId, prioritaet, alleMandanten, false);

            return true;
        }

        #endregion

    }
}
